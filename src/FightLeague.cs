using System.Xml.Serialization;
using UnityEngine;

public class FightLeague
{
	[XmlAttribute] public int m_ID;
	[XmlAttribute] public string m_Name;
	[XmlAttribute] public string m_ShortName;
	[XmlAttribute] public int m_Tier;
	/// <summary>Fighters in each weight class; 0 marks the local league, which has no ranked fighters.</summary>
	[XmlAttribute] public int m_NumFighters;
	[XmlAttribute] public int m_MinMonthsToNextFight = 1;
	[XmlAttribute] public int m_MaxMonthsToNextFight = 2;
	[XmlAttribute] public int m_MonthsToNextOffer = 1;
	[XmlAttribute] public float m_MinPopularity;
	[XmlAttribute] public string m_Location;

	public int NumFighters { get { return m_NumFighters; } }
	public int Tier { get { return m_Tier; } }

	/// <summary>
	/// The local league takes anyone. Another league wants a fighter who has unlocked its tier, is
	/// popular enough, and whose level reaches the tier, or one below it when ranked in the top ten.
	/// </summary>
	public bool WouldOfferThisFighterAContract(PlayerFighterInfo fighter, int leagueID)
	{
		if (m_NumFighters == 0)
		{
			return true;
		}
		int levelTier = BalanceDatabase.FightLeagues.GetTierForFighterLevel(fighter.Fighter.Level);
		bool topTen = fighter.Rank != -1 && fighter.Rank < 10;
		return fighter.HasUnlockedTier(m_Tier) && fighter.Popularity >= m_MinPopularity && (levelTier >= m_Tier || (topTen && levelTier + 1 >= m_Tier));
	}

	public int GetMonthsToNextFight()
	{
		return Random.Range(m_MinMonthsToNextFight, m_MaxMonthsToNextFight + 1);
	}

	public int GetMonthsToNextOffer()
	{
		return m_MonthsToNextOffer;
	}
}

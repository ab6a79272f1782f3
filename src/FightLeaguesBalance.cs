/*
 * Holds the leagues read from XML and maps their IDs to them lazily. Looking up an unknown ID
 * gives a null league, or tier 0 when asking for a tier.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class FightLeaguesBalance
{
	[XmlElement("League")] public List<FightLeague> m_Leagues = new List<FightLeague>();
	private Dictionary<int, FightLeague> m_ByID;

	[XmlIgnore]
	public Dictionary<int, FightLeague> Leagues
	{
		get
		{
			// The map is built once, on first access, from m_Leagues, so later list changes don't
			// show in it. When an ID repeats, the last league with that ID wins.
			if (m_ByID == null)
			{
				m_ByID = new Dictionary<int, FightLeague>();
				m_Leagues.ForEach(league => m_ByID[league.m_ID] = league);
			}
			return m_ByID;
		}
	}

	public FightLeague GetLeague(int leagueID)
	{
		FightLeague league;
		return Leagues.TryGetValue(leagueID, out league) ? league : null;
	}

	public int GetTierForLeague(int leagueID)
	{
		FightLeague league = GetLeague(leagueID);
		return league != null ? league.Tier : 0;
	}

	/// <summary>The highest tier whose minimum level the fighter reaches.</summary>
	public int GetTierForFighterLevel(int level)
	{
		// Starting at 0 means a level below every tier's minimum gives tier 0. The highest
		// qualifying tier wins, whatever the order of the entries.
		int tier = 0;
		foreach (TierBalanceData data in BalanceDatabase.TierBalance.m_Tiers)
		{
			if (level >= data.m_MinFighterLevel && data.m_Tier > tier)
			{
				tier = data.m_Tier;
			}
		}
		return tier;
	}
}

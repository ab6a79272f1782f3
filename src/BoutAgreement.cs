/*
 * Holds one booked fight: who, when, where, its card slot and its costs, plus display names built
 * through PlayerData and the localisation helpers. Whether the player's fighter misses weight is
 * decided lazily once. Both the decision flag and the result are saved, so a reloaded bout keeps
 * the same answer. Save and Load use the same fixed field order and must change together.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>A booked fight for one of the player's fighters.</summary>
public class BoutAgreement
{
	private uint m_PlayersFighterID;
	private uint m_OpponentID;
	private int m_LeagueID;
	private int m_DateMonth;
	private int m_DateYear;
	private int m_Region;
	/// <summary>
	/// Starts empty so that a default-constructed bout can be saved, because BinaryWriter.Write
	/// throws on a null string.
	/// </summary>
	private string m_Location = string.Empty;
	private ECardPlacement m_CardPlacement;
	private int m_TravelCost;
	private int m_AccomodationCost;
	private int m_CoachesCost;
	private bool m_MissWeightDecided;
	private bool m_PlayerFighterMissesWeight;

	/// <summary>
	/// Used before Load fills the fields from a save.
	/// </summary>
	public BoutAgreement()
	{
	}

	public BoutAgreement(uint playersFighterID, uint opponentID, int leagueID, int month, int year, ECardPlacement cardPlacement, int region, string location, int travelCost, int accomodationCost, int coachesCost)
	{
		m_PlayersFighterID = playersFighterID;
		m_OpponentID = opponentID;
		m_LeagueID = leagueID;
		m_DateMonth = month;
		m_DateYear = year;
		m_CardPlacement = cardPlacement;
		m_Region = region;
		m_Location = location;
		m_TravelCost = travelCost;
		m_AccomodationCost = accomodationCost;
		m_CoachesCost = coachesCost;
	}

	public int LeagueID { get { return m_LeagueID; } }
	public uint PlayersFighterID { get { return m_PlayersFighterID; } }
	public uint OpponentID { get { return m_OpponentID; } }
	public int DateMonth { get { return m_DateMonth; } }
	public int DateYear { get { return m_DateYear; } }
	public int Region { get { return m_Region; } }
	public string Location { get { return m_Location; } }
	public ECardPlacement CardPlacement { get { return m_CardPlacement; } }
	public int TravelCost { get { return m_TravelCost; } }
	public int AccomodationCost { get { return m_AccomodationCost; } }
	public int CoachesCost { get { return m_CoachesCost; } }
	public bool IsTitleFight { get; set; }
	public bool OppFighterMissesWeight { get; set; }

	/// <summary>The fighter is asked once whether he misses weight; the answer stays with the bout.</summary>
	public bool PlayerFighterMissesWeight
	{
		get
		{
			if (!m_MissWeightDecided)
			{
				PlayerFighterInfo fighter = PlayerData.GetFighter(m_PlayersFighterID);
				// A fighter who cannot be found counts as not missing weight, and that answer is
				// kept too.
				m_PlayerFighterMissesWeight = fighter != null && fighter.WillMissWeight();
				m_MissWeightDecided = true;
			}
			return m_PlayerFighterMissesWeight;
		}
	}

	/// <summary>By date, then the bigger card placement first.</summary>
	public static int CompareBoutAgreements(BoutAgreement a, BoutAgreement b)
	{
		// Counts months from year zero: March 2020 is 24243 and December 2019 is 24240, so the
		// 2020 bout sorts later.
		int byDate = (a.m_DateYear * 12 + a.m_DateMonth).CompareTo(b.m_DateYear * 12 + b.m_DateMonth);
		// b is compared against a, so on the same month the higher placement value sorts first.
		return byDate != 0 ? byDate : b.m_CardPlacement.CompareTo(a.m_CardPlacement);
	}

	public string GetEventName()
	{
		League league = PlayerData.Raw.GetLeague(m_LeagueID);
		// Uses the league's event number when the save holds that league, and the bout's date
		// string otherwise.
		string number = league != null ? league.EventNumber.ToString() : PlayerData.DateString(m_DateMonth, m_DateYear);
		return I2.Loc.LocUtils.GetTermTranslationWithUntranslatedParameters("EventNameFormat", new List<string>() { BalanceDatabase.GetLeagueNameShort(m_LeagueID), number }, false);
	}

	public string GetOpponentName()
	{
		PlayerFighterInfo fighter = PlayerData.GetFighter(m_PlayersFighterID);
		// The opponent is looked up in the player fighter's weight class, so a missing fighter
		// also gives the to-be-confirmed text.
		Fighter opponent = fighter != null ? PlayerData.GetNonPlayerFighter(m_OpponentID, m_LeagueID, fighter.Fighter.WeightClass) : null;
		if (opponent == null)
		{
			return I2.Loc.LocUtils.GetTranslationWithDefault("OpponentToBeConfirmed");
		}
		return I2.Loc.LocUtils.GetTermTranslationWithUntranslatedParameters("CoachNameFormat", new List<string>() { opponent.Forename, opponent.Surname }, false);
	}

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_PlayersFighterID);
		bw.Write(m_OpponentID);
		bw.Write(m_LeagueID);
		bw.Write(m_DateMonth);
		bw.Write(m_DateYear);
		bw.Write(m_Region);
		bw.Write(m_Location);
		bw.Write((int)m_CardPlacement);
		bw.Write(m_TravelCost);
		bw.Write(m_AccomodationCost);
		bw.Write(m_CoachesCost);
		bw.Write(IsTitleFight);
		// Saving the decided flag stops a reload from asking the fighter again.
		bw.Write(m_MissWeightDecided);
		bw.Write(m_PlayerFighterMissesWeight);
		bw.Write(OppFighterMissesWeight);
	}

	public void Load(ref BinaryReader br)
	{
		m_PlayersFighterID = br.ReadUInt32();
		m_OpponentID = br.ReadUInt32();
		m_LeagueID = br.ReadInt32();
		m_DateMonth = br.ReadInt32();
		m_DateYear = br.ReadInt32();
		m_Region = br.ReadInt32();
		m_Location = br.ReadString();
		m_CardPlacement = (ECardPlacement)br.ReadInt32();
		m_TravelCost = br.ReadInt32();
		m_AccomodationCost = br.ReadInt32();
		m_CoachesCost = br.ReadInt32();
		IsTitleFight = br.ReadBoolean();
		m_MissWeightDecided = br.ReadBoolean();
		m_PlayerFighterMissesWeight = br.ReadBoolean();
		OppFighterMissesWeight = br.ReadBoolean();
	}
}

/*
 * Holds the player's gym and performs its monthly upkeep. Costs and income come from balance
 * values scaled by roster size, coach salaries, equipment level and reputation. The monthly steps
 * (ageing and retiring fighters, training, contract and sponsor countdowns, prospect churn) each
 * act on the lists here and report through PlayerData. Removing a fighter also clears its bookings
 * and moves it to the local league through PlayerData.Raw. Save writes fighters, prospects,
 * coaches, the scalar fields and then the team record, and Load reads them in the same order,
 * checking each list count against MAX_ENTRIES.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>The player's gym: roster, coaches, prospects, reputation, corporate sponsor, equipment and record.</summary>
public class PlayerGymSettings
{
	/// <summary>
	/// Upper bound on any list count read from a save. Larger or negative counts are treated as
	/// misaligned data.
	/// </summary>
	private const int MAX_ENTRIES = 200;
	private List<PlayerFighterInfo> m_Fighters = new List<PlayerFighterInfo>();
	private List<Coach> m_Coaches = new List<Coach>();
	private List<PlayerFighterInfo> m_Prospects = new List<PlayerFighterInfo>();
	/// <summary>
	/// The Reputation setter keeps this within 0–1. Load assigns the field directly without that
	/// clamp.
	/// </summary>
	private float m_Reputation = 0.1f;
	/// <summary>
	/// 0 means no sponsor, which gives no sponsorship income and no countdown.
	/// </summary>
	private int m_CorporateSponsorID;
	private int m_CorporateSponsorMonthsRemaining;
	private int m_EquipmentLevel;
	private TeamRecord m_TeamRecord = new TeamRecord();

	public List<PlayerFighterInfo> Fighters { get { return m_Fighters; } }
	public List<Coach> Coaches { get { return m_Coaches; } }
	public List<PlayerFighterInfo> Prospects { get { return m_Prospects; } }
	public float Reputation { get { return m_Reputation; } set { m_Reputation = Mathf.Clamp(value, 0.0f, 1.0f); } }
	public int CorporateSponsorID { get { return m_CorporateSponsorID; } }
	public int EquipmentLevel { get { return m_EquipmentLevel; } }
	public TeamRecord TeamRecord { get { return m_TeamRecord; } }

	public int GetMonthlyCostForGym()
	{
		// With equipment level 2, two EquipmentMonthlyCost amounts are added to the base
		// GymMonthlyCost.
		return BalanceDatabase.GetMiscBalanceInt("GymMonthlyCost", 1000) + m_EquipmentLevel * BalanceDatabase.GetMiscBalanceInt("EquipmentMonthlyCost", 250);
	}

	public int GetMonthlyCostForDorms()
	{
		// Scales only with the roster, so prospects and coaches add no dorm cost.
		return m_Fighters.Count * BalanceDatabase.GetMiscBalanceInt("DormCostPerFighter", 250);
	}

	public int GetMonthlyCostForCoaches()
	{
		int total = 0;
		// Sums the salaries through the closure. An empty coach list costs 0.
		m_Coaches.ForEach(coach => total += coach.Salary);
		return total;
	}

	/// <summary>Nothing in the game signs a fighter up for cross training, so it costs nothing.</summary>
	public int GetMonthlyCostForCrossTraining()
	{
		return 0;
	}

	public int GetTotalMonthlyCost()
	{
		return GetMonthlyCostForGym() + GetMonthlyCostForDorms() + GetMonthlyCostForCoaches() + GetMonthlyCostForCrossTraining();
	}

	public int GetMonthlyCorporateSponsorship()
	{
		// Pays the same monthly amount for any non-zero sponsor ID.
		return m_CorporateSponsorID != 0 ? BalanceDatabase.GetMiscBalanceInt("CorporateSponsorPay", 500) : 0;
	}

	/// <summary>Members of the public train at the gym in proportion to its reputation.</summary>
	public int GetMonthlyGymTrainingIncome()
	{
		// A reputation of 0.25 with a GymTrainingIncome value of 2000 gives 500.
		return Mathf.RoundToInt(m_Reputation * BalanceDatabase.GetMiscBalanceInt("GymTrainingIncome", 2000));
	}

	public int GetTotalMonthlyIncome()
	{
		return GetMonthlyCorporateSponsorship() + GetMonthlyGymTrainingIncome();
	}

	/// <summary>Every other month the prospects move on and new ones turn up.</summary>
	public void ProspectChurn(bool evenMonth)
	{
		// Odd months change nothing. The caller decides which months count as even.
		if (evenMonth)
		{
			GenerateProspects(true);
		}
	}

	/// <summary>Fills the prospect list up to the balance data's size, first emptying it when asked.</summary>
	public void GenerateProspects(bool replaceAll)
	{
		// Without replaceAll only the shortfall is generated, so existing prospects stay.
		if (replaceAll)
		{
			m_Prospects.Clear();
		}
		WeightClassSet weightClasses = PlayerData.Raw.WeightClasses;
		int wanted = BalanceDatabase.GetMiscBalanceInt("NumProspects", 3);
		// If the list already holds NumProspects or more, nothing is added or removed.
		while (m_Prospects.Count < wanted)
		{
			// The int overload of Random.Range excludes its upper bound, so the index picks one of
			// the career's weight classes.
			Fighter fighter = FighterGeneration.GenerateNonPlayerFighter(0, weightClasses[UnityEngine.Random.Range(0, weightClasses.Count)], 0.0f, 0.0f);
			fighter.GenerateID();
			m_Prospects.Add(new PlayerFighterInfo(fighter, BalanceDatabase.GetMiscBalanceInt("ProspectContractPercentage", 10)));
		}
	}

	public void RemoveProspectsForWeightClass(WeightClassEnums weight_class)
	{
		// Removes every prospect of that class. A later GenerateProspects(false) tops the list
		// back up.
		m_Prospects.RemoveAll(prospect => prospect.Fighter.WeightClass == weight_class);
	}

	/// <summary>Takes a fighter off the roster: bookings go and any league place is given up.</summary>
	public void RemoveFighter(PlayerFighterInfo fighter)
	{
		// The booking and the league place are handled while the fighter is still listed. Removal
		// from the roster comes last.
		PlayerData.Raw.RemoveBookedFightFor(fighter.Fighter.ID);
		PlayerData.Raw.MovePlayerFighterToLeague(fighter, BalanceDatabase.GetLocalLeagueID(), fighter.CurrentLeague);
		m_Fighters.Remove(fighter);
	}

	/// <summary>Fighters age in their birth month; those who should retire leave, checking their retiral goal.</summary>
	public void UpdateFighterAges(int month)
	{
		// Iterates over a copy because RemoveFighter changes m_Fighters inside the loop, which
		// would invalidate an enumerator over the list itself.
		foreach (PlayerFighterInfo fighter in m_Fighters.ToArray())
		{
			fighter.Fighter.UpdateAge(month);
			if (fighter.ShouldRetire())
			{
				// The retiral goal and the tweet both run before the fighter is removed.
				fighter.CheckRetiralCareerGoal();
				TweetHelpers.FighterTweet("FighterTweetRetired", fighter, string.Empty);
				RemoveFighter(fighter);
			}
		}
	}

	public void UpdateCoachContracts()
	{
		m_Coaches.ForEach(coach => coach.UpdateContract());
	}

	public void ReduceSponsorMonthsRemaining()
	{
		// The countdown runs only while there is a sponsor. With 1 month left, this call reaches 0
		// and clears the ID, which also stops the sponsorship income.
		if (m_CorporateSponsorID != 0 && --m_CorporateSponsorMonthsRemaining <= 0)
		{
			m_CorporateSponsorID = 0;
		}
	}

	/// <summary>
	/// Injured and banned fighters count their time down; a fighter back from injury is fit again
	/// after a month; the others train, more with each coach. A stat at its top can't improve.
	/// </summary>
	public void TrainFighters()
	{
		// Gain per stat for the month: a base amount plus an amount for each coach. If the balance
		// gives 0.01 and 0.005, two coaches make 0.02.
		float gain = BalanceDatabase.GetMiscBalanceFloat("MonthlyTrainingGain", 0.01f) + m_Coaches.Count * BalanceDatabase.GetMiscBalanceFloat("CoachTrainingGain", 0.005f);
		foreach (PlayerFighterInfo fighter in m_Fighters)
		{
			// Only one branch runs for each fighter. An injured fighter neither serves ban time
			// nor trains, and a fighter just back clears the flag instead of training.
			if (fighter.MonthsOfInjuryRemaining > 0)
			{
				fighter.UpdateInjuryTimeRemaining();
			}
			else if (fighter.DrugBanned)
			{
				fighter.UpdateDrugBanRemaining();
			}
			else if (fighter.ReturningFromInjury)
			{
				fighter.ReturningFromInjury = false;
			}
			else
			{
				for (int i = 0; i < FighterStats.NUM_FIGHTING_STATS; ++i)
				{
					EFighterStats stat = (EFighterStats)i;
					int before = fighter.Fighter.GetStatForUI(stat);
					// A stat at 1.0 or above is reported as unable to improve and skipped.
					if (fighter.Fighter.Stats.GetStat(stat) >= 1.0f)
					{
						PlayerData.AddCantImproveReport(fighter.Fighter.ID, stat);
						continue;
					}
					// The last argument is 1 minus this month's reduction, so a reduction of 0.25
					// passes 0.75.
					fighter.Fighter.Stats.ImproveStat(stat, gain, 1.0f - fighter.PercentReductionInTrainingEffectivenessThisMonth);
					int after = fighter.Fighter.GetStatForUI(stat);
					// Only gains that change the UI figure produce a report.
					if (after != before)
					{
						PlayerData.AddFighterReport(fighter.Fighter.ID, new FRStatChange(stat, before, after));
					}
				}
			}
		}
	}

	public void DecrementMonthsToNextFightOffer()
	{
		foreach (PlayerFighterInfo fighter in m_Fighters)
		{
			// Counts down to 0 and stops there. A fighter at 0 passes the offer check in
			// PlayerData.GetFighterWithNoFightThatNeedsBooking.
			if (fighter.MonthsToNextFightOffer > 0)
			{
				fighter.MonthsToNextFightOffer--;
			}
		}
	}

	public void ResetTrainingAdjustments()
	{
		m_Fighters.ForEach(fighter => fighter.PercentReductionInTrainingEffectivenessThisMonth = 0.0f);
	}

	public void TrackPlayerFighterRankings()
	{
		m_Fighters.ForEach(fighter => fighter.UpdateRankForTracking());
	}

	public bool IsPlayerFighter(uint fighterID)
	{
		return m_Fighters.Exists(fighter => fighter.Fighter.ID == fighterID);
	}

	public bool IsRetiredFighterReferenced(uint fighterID)
	{
		// True when any current fighter's history includes a fight against that ID.
		return m_Fighters.Exists(fighter => fighter.History.HasFought(fighterID));
	}

	private static void SaveFighters(ref BinaryWriter bw, List<PlayerFighterInfo> fighters)
	{
		bw.Write(fighters.Count);
		foreach (PlayerFighterInfo fighter in fighters)
		{
			fighter.Save(ref bw);
		}
	}

	private static int ReadCount(ref BinaryReader br)
	{
		int count = br.ReadInt32();
		// Shared by every list Load reads: fighters, prospects and coaches.
		if (count > MAX_ENTRIES || count < 0)
		{
			throw new ArgumentException("Num entries in gym is too large or negative, save data is misaligned!");
		}
		return count;
	}

	private static void LoadFighters(ref BinaryReader br, List<PlayerFighterInfo> fighters)
	{
		// Clearing first makes loading replace the list rather than append to it. A bad count
		// throws after the clear.
		fighters.Clear();
		for (int i = ReadCount(ref br); i > 0; --i)
		{
			PlayerFighterInfo fighter = new PlayerFighterInfo();
			fighter.Load(ref br);
			fighters.Add(fighter);
		}
	}

	public void Save(ref BinaryWriter bw)
	{
		SaveFighters(ref bw, m_Fighters);
		SaveFighters(ref bw, m_Prospects);
		bw.Write(m_Coaches.Count);
		foreach (Coach coach in m_Coaches)
		{
			coach.Save(ref bw);
		}
		bw.Write(m_Reputation);
		bw.Write(m_CorporateSponsorID);
		bw.Write(m_CorporateSponsorMonthsRemaining);
		bw.Write(m_EquipmentLevel);
		m_TeamRecord.Save(ref bw);
	}

	public void Load(ref BinaryReader br)
	{
		LoadFighters(ref br, m_Fighters);
		LoadFighters(ref br, m_Prospects);
		m_Coaches.Clear();
		for (int i = ReadCount(ref br); i > 0; --i)
		{
			Coach coach = new Coach();
			coach.Load(ref br);
			m_Coaches.Add(coach);
		}
		// Must follow Save's order: reputation, sponsor ID, sponsor months, equipment level, then
		// team record.
		m_Reputation = br.ReadSingle();
		m_CorporateSponsorID = br.ReadInt32();
		m_CorporateSponsorMonthsRemaining = br.ReadInt32();
		m_EquipmentLevel = br.ReadInt32();
		m_TeamRecord.Load(ref br);
	}
}

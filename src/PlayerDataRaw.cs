/*
 * Keeps the gym's saved state: name, location and region, bank balance, the calendar, booked
 * bouts, the generated leagues of computer-controlled fighters, an archive of retired ones, an
 * optional loan and tutorial flags. EndOfMonth drives each turn. It advances the date, runs upkeep
 * through PlayerGymSettings, charges costs and any loan, simulates league fights and retirements,
 * then decides on game over or a warning from the balance. Spend and Earn change the balance and
 * keep a running total per reason in the monthly outgoings and income lists. m_Leagues must be
 * filled by GenerateFightersForOtherLeagues or Load before EndOfMonth or the methods that index it
 * directly are used. Save and Load write and read the same fields in the same order, and
 * PostLoadFixup repairs older saves afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using System.IO;

[Serializable()]
public class PlayerDataRaw{
	/// <summary>
	/// Upper bounds that Load checks each stored count against; a count beyond them is taken as
	/// misaligned save data, and Load throws ArgumentException.
	/// </summary>
	private const int MAX_BOOKED_FIGHTS = 20;
	private const int MAX_OUTGOINGS_THIS_MONTH = 1000;
	private const int MAX_LEAGUES = 20;
	private const int MAX_RETIRED_NPF_FIGHTERS = 10000;
	private const int MAX_SCREEN_TUTORIAL_HASHES = 200;
	
	private int m_LogoIndex = 0;
	private int m_BankBalance;
	private int m_SaveVersion;
	private string m_GymName = "BUG: No Name defined";
	private string m_GymLocation = "GBR";
	/// <summary>
	/// Regions are held as int keys; PostLoadFixup treats 0 as unset and rebuilds it from
	/// m_GymLocation.
	/// </summary>
	private int m_GymRegion = "GL_WE".GetHashCode();
	private int m_Month = 1;
	private int m_Year = 2015;
	private uint m_GeneratedFighterID;
	private bool m_GameOver = false;
	private bool m_EasyMode = false;
	private bool m_MetricMeasurement = false;
	private bool m_ScoutedThisMonth = false;
	private bool m_GameOverWarnedThisMonth = false;
	private bool m_SeenWeightClassesChangeQuery = false;
	/// <summary>
	/// Drops by one in each EndOfMonth while above 0; CanNudge is true only at 0, so the default
	/// allows nudging from the start.
	/// </summary>
	private int m_MonthsUntilCanNudge;
	
	/// <summary>
	/// Compared with PlayerData.GetSaveVersion() by NeedsToShowUpdateNotes; read only from saves of
	/// version 29 or later, and reset by PostLoadFixup while the tutorial is unfinished.
	/// </summary>
	private int m_LastUpdateNotesSaw = 30;
	
	// These need to be initialized before anything else
	private 	WeightClassSet m_WeightClasses = new WeightClassSet();
	private 	PlayerGymSettings m_GymSettings = new PlayerGymSettings();
	private		List<OutgoingsInfo> m_MonthlyOutgoings = new List<OutgoingsInfo>();
	private		List<IncomeInfo> m_MonthlyIncome = new List<IncomeInfo>();
	private		List<RetiredNonPlayerFighter> m_RetiredNonPlayerFighters = new List<RetiredNonPlayerFighter>();
	private List<BoutAgreement> m_BookedFights = new List<BoutAgreement>();
	private EventManager m_EventManager = new EventManager();
	private Objectives m_Objectives = new Objectives();
	/// <summary>
	/// Null until GenerateFightersForOtherLeagues or Load fills it; GetLeague checks for null, but
	/// EndOfMonth, GetIndexForLeague, ReplaceWeightClassWith and Save index it directly and need it
	/// set first.
	/// </summary>
	private League[] m_Leagues = null;
	/// <summary>
	/// Null while no loan is outstanding; TakeOutLoan sets it and MakeLoanPayment clears it once
	/// PaymentMade reports the loan settled.
	/// </summary>
	private Loan m_Loan = null;
	
	/// <summary>
	/// Keys of screen tutorials already shown; SaveScreenTutorialViewed adds each key at most once.
	/// </summary>
	private List<int> m_ViewedScreenTutorialHashes = new List<int>();
	
	public string GymName{get{return m_GymName;}set{m_GymName = value;}}
	public string GymLocation
	{
		get
		{
			return m_GymLocation;
		}
		set
		{
			// The region is recomputed only when the location really changes; m_GymLocation is
			// passed by ref, so the region lookup may also rewrite the stored location.
			if (m_GymLocation != value)
			{	
				m_GymLocation = value;
				GymRegion = BalanceDatabase.Regions.GetRegionForLocation(ref m_GymLocation);
			}
		}
	}
	
	public int GymRegion
	{
		get
		{
			return m_GymRegion;
		}
		set
		{
			m_GymRegion = value;
		}
	}
	
	public int LogoIndex{get{return m_LogoIndex;}set{m_LogoIndex = value;}}
	public WeightClassSet WeightClasses { get { return m_WeightClasses; } set { m_WeightClasses = value; } }
	/// <summary>
	/// XmlIgnore marks the computed members that XmlSerializer skips; Logo is resolved from
	/// m_LogoIndex on every read.
	/// </summary>
	[XmlIgnore]
	public LogoData Logo {get { return LogosManager.GetLogoFromIndex(m_LogoIndex); } }
	
	public int BankBalance { get { return m_BankBalance; } set { m_BankBalance = value; } }
	[XmlIgnore]
	public int MonthlyCosts
	{
		get
		{
			// A net figure rather than a pure cost: income 5000, costs 7000 and a loan payment of
			// 500 give -2500. It only reads these values and changes no balance.
			int income = m_GymSettings.GetTotalMonthlyIncome();
			int cost = m_GymSettings.GetTotalMonthlyCost();
			int total_income = income - cost;
			if (m_Loan != null)
			{
				total_income -= m_Loan.MonthlyPayment;
			}
			return total_income;
		}
	}
	[XmlIgnore]
	public int MonthlyGymCost
	{
		get
		{
			return m_GymSettings.GetMonthlyCostForGym();
		}
	}
	[XmlIgnore]
	public int MonthlyCrossTraining
	{
		get
		{
			return m_GymSettings.GetMonthlyCostForCrossTraining();
		}
	}
	[XmlIgnore]
	public int MonthlyCoachingCost
	{
		get
		{
			return m_GymSettings.GetMonthlyCostForCoaches();
		}
	}
	[XmlIgnore]
	public int MonthlyDormCost
	{
		get
		{
			return m_GymSettings.GetMonthlyCostForDorms();
		}
	}
	

	public int Month { get { return m_Month; } set { m_Month = value; } }
	public int Year { get { return m_Year; } set { m_Year = value; } }

	public PlayerGymSettings GymSettings { get { return m_GymSettings; } set { m_GymSettings = value; } }
	
	public uint GeneratedFighterID{get{return m_GeneratedFighterID;}set{m_GeneratedFighterID = value;}}
	public League[] Leagues { get { return m_Leagues; } }
	public List<BoutAgreement> BookedFights {get {return m_BookedFights;} set { m_BookedFights = value; } }
	public int SaveVersion{get{return m_SaveVersion;}set{m_SaveVersion = value;}}	
	public List<OutgoingsInfo> MonthlyOutgoings {get{return m_MonthlyOutgoings;}set{m_MonthlyOutgoings = value;}}
	public List<IncomeInfo> MonthlyIncome {get{return m_MonthlyIncome;}set{m_MonthlyIncome = value;}}
	public EventManager EventManager {get{return m_EventManager;}set{m_EventManager = value;}}
	public List<RetiredNonPlayerFighter> RetiredNonPlayerFighters {get{return m_RetiredNonPlayerFighters;} set{m_RetiredNonPlayerFighters = value;}}
	public Objectives Objectives { get { return m_Objectives; } set { m_Objectives = value; } }
	public bool GameOver { get { return m_GameOver; } set { m_GameOver = value; } }
	public bool EasyMode { get { return m_EasyMode; } set { m_EasyMode = value; } }
	public bool MetricMeasurement { get { return m_MetricMeasurement; } set { m_MetricMeasurement = value; } }
	public bool ScoutedThisMonth { get { return m_ScoutedThisMonth; } set { m_ScoutedThisMonth = value; } }
	/// <summary>
	/// True only once the countdown set by SetMonthsCantNudgeFor has reached exactly 0.
	/// </summary>
	public bool CanNudge { get { return m_MonthsUntilCanNudge == 0; } }
	public int LastUpdateNotesSaw { get { return m_LastUpdateNotesSaw; } set { m_LastUpdateNotesSaw = value; } }
	public bool NeedsToShowUpdateNotes { get { return (m_LastUpdateNotesSaw < PlayerData.GetSaveVersion()); } }
	public bool SeenWeightClassesChangeQuery { get{return m_SeenWeightClassesChangeQuery; } set { m_SeenWeightClassesChangeQuery = value; } }
	public Loan Loan { get { return m_Loan; } }
	
	public void SetMonthsCantNudgeFor(int months)
	{
		Utils.Log("Setting can't nudge for "+months.ToString() ,ELogType.ELT_STANDARD);
		m_MonthsUntilCanNudge = months;
	}
	
	/// <summary>
	/// Lowers the balance and adds the cost to the single OutgoingsInfo kept per reason, creating
	/// it on first use; two calls with the same reason for 100 and 50 leave one entry of 150.
	/// </summary>
	public void Spend(EOutgoingsReason reason, int cost)
	{
		m_BankBalance -= cost;
		
		OutgoingsInfo oi = m_MonthlyOutgoings.Find(item => item.m_Reason == reason);
		if (oi == null)
		{
			m_MonthlyOutgoings.Add(new OutgoingsInfo(reason,cost));
		}
		else
		{
			oi.m_Cost += cost;
		}
		
	}
	
	/// <summary>
	/// Mirror of Spend: the balance rises and the per-reason IncomeInfo total grows by the same
	/// amount. TakeOutLoan uses it, so a loan appears as income.
	/// </summary>
	public void Earn(EIncomeReason reason, int cost)
	{
		m_BankBalance += cost;
		
		IncomeInfo ii = m_MonthlyIncome.Find(item => item.m_Reason == reason);
		if (ii == null)
		{
			m_MonthlyIncome.Add(new IncomeInfo(reason,cost));
		}
		else
		{
			ii.m_Cost += cost;
		}
	}
	
	/// <summary>
	/// Searches only the generated league's own fighters; returns null when the league id is
	/// unknown or the league reports no such fighter.
	/// </summary>
	public Fighter GetNonPlayerFighter(uint fighter_id, int league, WeightClassEnums weight_class)
	{
		Fighter f = null;
		
		League l = GetLeague(league);
		if (l != null)
		{
			f = l.GetFighter(fighter_id, weight_class);
		}
		
		return f;
	}
	
	/// <summary>
	/// The date moves first, so prospect churn, ageing and the game-over test all see the new
	/// month. Costs and income are applied to the balance directly, so only the loan payment, made
	/// through Spend, is recorded in the monthly outgoings.
	/// </summary>
	public void EndOfMonth()
	{
		// Game time
		m_Month ++;
		// Month wraps from 12 to 1 and the year advances, so month 12 of 2015 becomes month 1 of
		// 2016.
		if (m_Month == 13)
		{
			m_Year++;
			m_Month = 1;
		}
		
		m_ScoutedThisMonth = false;
		
		Analytics.CustomEvent("EndMonth:Month", Date.MonthsBetween(m_Month, 1, m_Year, 2015));
		
		// Reset prospects if required
		m_GymSettings.ProspectChurn(m_Month % 2 == 0);	// Govern by even or odd months
		
		// Update ages of player and fighters
		m_GymSettings.UpdateFighterAges(m_Month);
		
		// Update the time until a coach wants more money and consider a move to another gym
		m_GymSettings.UpdateCoachContracts();
		
		m_BankBalance -= m_GymSettings.GetTotalMonthlyCost();
		
		m_BankBalance += m_GymSettings.GetTotalMonthlyIncome();
		
		MakeLoanPayment();
		
		Analytics.CustomEvent("EndMonth:Money", m_BankBalance);
		
		// More end of month bookkeeping
		m_GymSettings.ReduceSponsorMonthsRemaining();
		
		m_GymSettings.TrainFighters();
		
		m_GymSettings.DecrementMonthsToNextFightOffer();
		
		m_GymSettings.ResetTrainingAdjustments();
		
		// Simulate league fights
		for (int i = 0; i < m_Leagues.Length; ++i)
		{
			// Each league plays its month, moves to its next event number and ages its fighters
			// before retirals are checked, so the retiral test sees the new ages.
			m_Leagues[i].SimulateEndOfMonthFights();
			
			m_Leagues[i].EventNumber++;
		
			m_Leagues[i].GetOlder(m_Month);
		
			// Retiral age bounds come from the league's tier; if that tier has no balance data, no
			// retirals are checked for the league this month.
			TierBalanceData cur_tier = BalanceDatabase.TierBalance.GetTierBalanceData(BalanceDatabase.FightLeagues.GetTierForLeague(m_Leagues[i].FightLeagueID));
			if (cur_tier != null)
			{
				int min_retiral_age = cur_tier.MinRetiralAge;
				int max_retiral_age = cur_tier.MaxRetiralAge;
				
				// Walks the first eight WeightClassEnums values by cast; each time
				// CheckForFighterRetirals reports a retiral, one newly generated fighter refills
				// that class.
				for (int w = 0; w < 8; ++w)
				{
					if (m_Leagues[i].CheckForFighterRetirals((WeightClassEnums)w, min_retiral_age, max_retiral_age))
					{
						GenerateNonPlayerFighterForLeague(m_Leagues[i], (WeightClassEnums)w);
					}
				}
			}
		}
		
		// Player rankings are tracked only after every league has settled, and then the
		// retired-fighter archive is pruned.
		m_GymSettings.TrackPlayerFighterRankings();
		
		ValidateStoredRetiredNonPlayerFighters();
		
		m_EventManager.EndOfMonth();
		m_EventManager.PossiblyPickADilemma(false);
		
		// The game-over test runs only in the month that has just wrapped to 1: a balance at or
		// below the minimum from BalanceDatabase sets m_GameOver and shows the end screen.
		int minimum_bank_balance = BalanceDatabase.GetMiscBalanceInt(-14777480, -10000);
		if (m_Month == 1)
		{
			if (BankBalance <= minimum_bank_balance)
			{
				Analytics.CustomEvent("GameOver:Year", m_Year - 2015);
				Analytics.CustomEvent("GameOver:Money", m_BankBalance);
				
				m_GameOver = true;
				ScreenFlowManager.Instance.ShowEndGameMessage();
			}
		}
		else if (!m_GameOverWarnedThisMonth && ShouldWarnAboutImpendingGameOver())
		{
			// Months left are counted from the new month, so a warning raised when the month has
			// become 10 reports 2 months left.
			int months_to_end_of_year = 12 - m_Month;
			Analytics.CustomEvent("GameOverWarning:Year", m_Year - 2015);
			Analytics.CustomEvent("GameOverWarning:Money", m_BankBalance);
			ScreenFlowManager.Instance.ShowEndGameWarning(months_to_end_of_year, minimum_bank_balance, BankBalance);
			// With this flag the warning comes at most every other month: a month that warns sets
			// it, the next month only clears it, and the month after may warn again.
			m_GameOverWarnedThisMonth = true;
		}
		else if (m_GameOverWarnedThisMonth)
		{
			m_GameOverWarnedThisMonth = false;
		}
		
		// Counts the nudge lock down by one per month; SetMonthsCantNudgeFor logs each new value.
		if (m_MonthsUntilCanNudge > 0)
		{
			SetMonthsCantNudgeFor(m_MonthsUntilCanNudge - 1);
		}
	}
	
	/// <summary>
	/// Tests only near year end, when 12 - Month is no more than the warning window from
	/// BalanceDatabase; with a window of 1, only months 11 and 12 qualify. It warns when the
	/// balance plus the minimum bout profit still falls at or below the minimum, or would after one
	/// more month's net result.
	/// </summary>
	public bool ShouldWarnAboutImpendingGameOver()
	{
		int minimum_bank_balance = BalanceDatabase.GetMiscBalanceInt(-14777480, -10000);
		int warning_months_to_end_of_year = BalanceDatabase.GetMiscBalanceInt(309207580, 1);
		int months_to_end_of_year = 12 - Month;
		if (warning_months_to_end_of_year >= months_to_end_of_year)
		{
			// All bouts arranged for this year
			// Check bank balance again, if bookings are taken off
			int vacancy_bout_profit_minimum = CalculateMinimumBoutProfitsUntilYearEnd();
			if (BankBalance + vacancy_bout_profit_minimum <= minimum_bank_balance)
			{
				return true;
			}
			// Also check plus the costs next month, to help seed bankruptcy sooner; MonthlyCosts is
			// the month's net result, negative when the gym loses money
			int first_month_backup = BankBalance + MonthlyCosts;
			if (first_month_backup + vacancy_bout_profit_minimum <= minimum_bank_balance)
			{
				return true;
			}
		}
		
		return false;
	}
	
	// Find the minimum amount of bookings we could book to reduce/remove losses this year
	public int CalculateMinimumBoutProfitsUntilYearEnd()
	{
		// Sums over bookings dated in the current year whose player fighter still exists. When the
		// show fee beats the overheads, the overheads plus the contract share of the rest are
		// counted: fee 1000, overheads 300 and contract 20 give 300 + floor(700 * 0.2) = 440.
		// Otherwise half the fee counts, so fee 200 with overheads 300 adds 100.
		int bout_profit_amount = 0;
		for (int i = 0; i < m_BookedFights.Count; ++i)
		{
			BoutAgreement agreement = m_BookedFights[i];
			if (agreement != null && agreement.DateYear == Year)
			{
				PlayerFighterInfo fighter = PlayerData.GetFighter(agreement.PlayersFighterID);
				if (fighter != null)
				{
					int bout_fee = fighter.GetShowFee(agreement.CardPlacement);
					int overheads = agreement.TravelCost + agreement.AccomodationCost + agreement.CoachesCost;
					if (bout_fee > overheads)
					{
						bout_fee -= overheads;
						int cut_for_fighter = Mathf.FloorToInt(bout_fee * (fighter.ContractPercentage * 0.01f));
						bout_profit_amount += overheads + cut_for_fighter;
					}
					else
					{
						bout_fee = bout_fee / 2;
						bout_profit_amount += bout_fee;
					}
				}
			}
		}
		
		return bout_profit_amount;
	}
	
	/// <summary>
	/// Returns the array position for a league id, or -1 when none matches; unlike GetLeague it
	/// needs m_Leagues already set.
	/// </summary>
	private int GetIndexForLeague(int league)
	{
		for (int i = 0; i < m_Leagues.Length; ++i)
		{
			if (m_Leagues[i].FightLeagueID == league)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	// Get League and related back office methods
	public League GetLeague(int league)
	{
		// Linear search by FightLeagueID that returns null when the leagues are not yet built or
		// the id is absent; the wrappers below turn that null into a no-op or a default result.
		if (m_Leagues != null)
		{
			for (int i = 0; i < m_Leagues.Length; ++i)
			{
				if (league == m_Leagues[i].FightLeagueID)
				{
					return m_Leagues[i];
				}
			}
		}

		return null;
	}
	
	public uint GetIDForGeneratedFighter()
	{
		// Pre-increment, so a fresh counter of 0 hands out 1 first, and the field always holds the
		// last id issued; it is saved, so ids keep rising across loads.
		return ++m_GeneratedFighterID;
	}
	
	public void GenerateFightersForOtherLeagues()
	{
		// Builds a League for each balance-table entry with a positive NumFighters, filling every
		// weight class with that many fighters generated for the league's tier before
		// SetUpLeagueWithFighters ranks them.
		Dictionary<int, FightLeague> fight_leagues = BalanceDatabase.FightLeagues.Leagues;
		
		Dictionary<int, FightLeague>.Enumerator enumerator = fight_leagues.GetEnumerator();
		// Sized one below the table count, so every slot is filled only when exactly one entry has
		// no fighters; the local league is handled by id in GetFightOffers and
		// MovePlayerFighterToLeague.
		m_Leagues = new League[fight_leagues.Count - 1];	// Allow room for local league that is initialised later
		int league_index = 0;
		
		float retired_percentage_threshold = BalanceDatabase.GetMiscBalanceFloat(1675576553, 0.05f);
		float retiring_percentage_threshold = BalanceDatabase.GetMiscBalanceFloat(-1875597194, 0.02f);
		// Generate fighters for each league that is playable
		while (enumerator.MoveNext())
		{
			int num_fighters = enumerator.Current.Value.NumFighters;
			if (num_fighters > 0)
			{
				League league = new League(enumerator.Current.Key);
				league.SetUpWeightClassess(m_WeightClasses);
				
				// Generate Fighters / ranking
				for (int wc = 0; wc < m_WeightClasses.Count; wc++)
				{
					List<Fighter> created_fighters = new List<Fighter>();
					
					for (int i = 0; i < num_fighters; ++i)
					{
						Fighter f = FighterGeneration.GenerateNonPlayerFighter(enumerator.Current.Value.Tier, m_WeightClasses[wc], retired_percentage_threshold, retiring_percentage_threshold);
						f.GenerateID();
						created_fighters.Add(f);
					}
					
					league.SetUpLeagueWithFighters(ref created_fighters, m_WeightClasses[wc]);
				}
						
				m_Leagues[league_index] = league;
				league.DebugLog();
				league_index++;
			}
		}
	}
	
	/// <summary>
	/// Overload by league id: generates a fighter for the league's tier and adds it to the weight
	/// class. If the id matches no generated league, the fighter is created and then dropped.
	/// </summary>
	private void GenerateNonPlayerFighterForLeague(int league, WeightClassEnums weight_class)
	{
		int tier = BalanceDatabase.FightLeagues.GetTierForLeague(league);
		float retired_percentage_threshold = BalanceDatabase.GetMiscBalanceFloat(1675576553, 0.05f);
		float retiring_percentage_threshold = BalanceDatabase.GetMiscBalanceFloat(-1875597194, 0.02f);
		Fighter fighter = FighterGeneration.GenerateNonPlayerFighter(tier, weight_class, retired_percentage_threshold, retiring_percentage_threshold);
		fighter.GenerateID();
		League foundleague = GetLeague(league);
		if (foundleague != null)
		{
			foundleague.AddFighter(fighter, weight_class);
		}
	}

	/// <summary>
	/// Overload for a League the caller already holds; does nothing for null.
	/// </summary>
	private void GenerateNonPlayerFighterForLeague(League league, WeightClassEnums weight_class)
	{
		if (league != null)
		{
			int tier = BalanceDatabase.FightLeagues.GetTierForLeague(league.FightLeagueID);
			float retired_percentage_threshold = BalanceDatabase.GetMiscBalanceFloat(1675576553, 0.05f);
			float retiring_percentage_threshold = BalanceDatabase.GetMiscBalanceFloat(-1875597194, 0.02f);
			Fighter fighter = FighterGeneration.GenerateNonPlayerFighter(tier, weight_class, retired_percentage_threshold, retiring_percentage_threshold);
			fighter.GenerateID();
			league.AddFighter(fighter, weight_class);
		}
	}
	
	public void MovePlayerFighterToLeague(PlayerFighterInfo fighter, int new_league, int old_league)
	{
		// Moves a player's fighter between leagues while keeping each weight class at its size.
		// Local to local does nothing. Into a generated league, the lowest computer fighter is
		// pushed out to the archive. Out to the local league, the vacated place is refilled with a
		// new fighter.
		if (fighter != null)
		{
			bool first_is_local_league = (old_league == BalanceDatabase.GetLocalLeagueID());
			bool second_is_local_league = (new_league == BalanceDatabase.GetLocalLeagueID());
			
			if (first_is_local_league && second_is_local_league)
			{
				return;
			}
			
			uint fighter_id = fighter.Fighter.ID;
			WeightClassEnums wc = fighter.Fighter.WeightClass;
			
			if (first_is_local_league)
			{
				// Add into new game league
				int index = GetIndexForLeague(new_league);
				if (index != -1)
				{
					// The fighter is added first; removing the lowest computer fighter afterwards
					// returns the weight class to its previous size.
					m_Leagues[index].AddFighter(fighter_id, wc);
					
					// Removed lowest AI, clear reference, remove from all rankings
					Fighter removed = m_Leagues[index].RemoveLowestRankedNonPlayerFighter(wc);
					if (removed != null)
					{
						StoreRetiredNonPlayerFighter(removed);
						removed = null;
					}
				}
			}
			else if (second_is_local_league)
			{
				// Remove from local league
				int index = GetIndexForLeague(old_league);
				if (index != -1)
				{
					m_Leagues[index].RemoveFighter(fighter_id, wc);
					// Plug gap
					GenerateNonPlayerFighterForLeague(old_league, wc);
				}
			}
			else
			{
				// Mock up one league to another, but test for promotion/relegation
				int current_league_index = GetIndexForLeague(old_league);
				int new_league_index = GetIndexForLeague(new_league);
				int current_league_tier = BalanceDatabase.FightLeagues.GetTierForLeague(old_league);
				int new_league_tier = BalanceDatabase.FightLeagues.GetTierForLeague(new_league);
				
				if (current_league_index != -1 && new_league_index != -1)
				{
					// Ranks are zero-based, with rank 0 read as champion by GetChampion; the rank
					// is taken before removal because it is lost once the fighter leaves the old
					// league.
					int current_rank = m_Leagues[current_league_index].GetRank(fighter_id, wc);
					// Remove from old league
					m_Leagues[current_league_index].RemoveFighter(fighter_id, wc);
					
					// Promotion
					if (new_league_tier > current_league_tier)
					{
						// A move to a higher tier number caps the entry slot at 9 or 19: rank 3
						// enters at slot 9, rank 15 at slot 19, and rank 20 or more is placed by
						// the plain AddFighter.
						if(current_rank < 10)
						{
							// Give the fighter a top 10 placing instead
							m_Leagues[new_league_index].AddFighter(fighter_id, 9, wc);
						}
						else if (current_rank < 20)
						{
							// Give the fighter a top 20 placing instead
							m_Leagues[new_league_index].AddFighter(fighter_id, 19, wc);
						}
						else
						{
							// No promotion for you
							m_Leagues[new_league_index].AddFighter(fighter_id, wc);
						}
					}
					else
					{
						// Other moves also allow a top-5 entry: rank 3 enters at slot 4 and rank 7
						// at slot 9, with the same slot 19 and default cases as above.
						if(current_rank < 5)
						{
							// Give the fighter a top 5 placing instead
							m_Leagues[new_league_index].AddFighter(fighter_id, 4, wc);
						}
						else if(current_rank < 10)
						{
							// Give the fighter a top 10 placing instead
							m_Leagues[new_league_index].AddFighter(fighter_id, 9, wc);
						}
						else if (current_rank < 20)
						{
							// Give the fighter a top 20 placing instead
							m_Leagues[new_league_index].AddFighter(fighter_id, 19, wc);
						}
						else
						{
							// No promotion for you
							m_Leagues[new_league_index].AddFighter(fighter_id, wc);
						}
					}
					
					
					
					// Use bottom ranker to make up numbers in new league
					Fighter removed = m_Leagues[new_league_index].RemoveLowestRankedNonPlayerFighter(wc);
					
					// Attempt reverse promotion into old league
					if (removed != null && UnityEngine.Random.value < 0.6f)
					{
						// With 60% chance the bumped computer fighter fills the old league's freed
						// place; otherwise it is archived and a new fighter fills it. When nothing
						// was bumped, the else branch still generates one, since
						// StoreRetiredNonPlayerFighter ignores null.
						m_Leagues[current_league_index].AddFighter(removed, wc);
					}
					else // Generate new fighter for that league in its place
					{
						StoreRetiredNonPlayerFighter(removed);
						GenerateNonPlayerFighterForLeague(old_league, wc);
						removed = null;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns -1 for an unknown league; otherwise whatever League.GetRank reports.
	/// </summary>
	public int GetRank(uint fighter_id, int league, WeightClassEnums weight_class)
	{
		int rank = -1;
		
		League l = GetLeague(league);
		if (l != null)
		{
			rank = l.GetRank(fighter_id, weight_class);
		}
		
		return rank;
	}
	
	public bool DoesLeagueHaveInterimChampion(int league, WeightClassEnums weight_class)
	{
		League l = GetLeague(league);
		if (l != null)
		{
			return l.HasInterimChamp(weight_class);
		}
		
		return false;
	}

	public void ClearLeagueHasInterimChampion(int league, WeightClassEnums weight_class)
	{
		League l = GetLeague(league);
		if (l != null)
		{
			l.ClearHasInterimChamp(weight_class);
		}
	}

	public bool StripTitleIfChamp(uint fighter_id, int league, WeightClassEnums weight_class)
	{
		League l = GetLeague(league);
		if (l != null)
		{
			return l.StripTitleIfChamp(fighter_id, weight_class);
		}
		
		return false;
	}

	public void ReinstateChamp(uint fighter_id, int league, WeightClassEnums weight_class)
	{
		League l = GetLeague(league);
		if (l != null)
		{
			l.ReinstateChamp(fighter_id, weight_class);
		}
	}
	
	public Fighter GetChampion(int league, WeightClassEnums weight_class)
	{
		Fighter f = null;
		
		League l = GetLeague(league);
		if (l != null)
		{
			// A player's champion is looked up in the gym roster, since player fighters are added
			// to leagues by id rather than as Fighter objects; a computer champion comes from the
			// league itself.
			uint id = l.GetFighterIDForRank(0, weight_class);
			
			if (m_GymSettings.IsPlayerFighter(id))
			{
				// Player, find fighter
				PlayerFighterInfo pf = m_GymSettings.Fighters.Find(item => item.Fighter.ID == id);
				
				if (pf != null)
				{
					f = pf.Fighter;
				}
			}
			else
			{
				f = l.GetFighter(id, weight_class);
			}
		}
		
		return f;
	}
	
	public void ReplaceWeightClassWith(WeightClassEnums old_wc, WeightClassEnums new_wc)
	{
		// Avoid pointless calculation overhead
		if (old_wc == new_wc)
		{
			return;
		}
		
		// After the set is updated, each generated league receives as many new fighters for the
		// new class as it held in the old one, so class sizes stay the same.
		m_WeightClasses.ReplaceWeightClass(old_wc, new_wc);
		
		float retired_percentage_threshold = BalanceDatabase.GetMiscBalanceFloat(1675576553, 0.05f);
		float retiring_percentage_threshold = BalanceDatabase.GetMiscBalanceFloat(-1875597194, 0.02f);
		
		for (int l = 0; l < m_Leagues.Length; ++l)
		{
			// Generate a new set of fighters for the new WC (local league won't see this, original fighters just sorcerized into a new weight class)
			List<Fighter> new_wc_fighters = new List<Fighter>();
			int num_fighters_in_wc = m_Leagues[l].GetNumberOfFightersInLeague(old_wc);
			int tier = BalanceDatabase.FightLeagues.GetTierForLeague(m_Leagues[l].FightLeagueID);
			for (int i = 0; i < num_fighters_in_wc; ++i)
			{
				Fighter f = FighterGeneration.GenerateNonPlayerFighter(tier, new_wc, retired_percentage_threshold, retiring_percentage_threshold);
				f.GenerateID();
				new_wc_fighters.Add(f);
			}
			
			m_Leagues[l].ReplaceWeightClassWith(old_wc, new_wc, ref new_wc_fighters);
		}
		
		// Clear down the prospect generator and repopulate prospects
		m_GymSettings.RemoveProspectsForWeightClass(old_wc);
		// Prospects of the old class are removed before regeneration so that none remain in the
		// replaced class.
		m_GymSettings.GenerateProspects(false);

		// Save game immediately, no rewards from reloading
		PlayerData.Save();

		// Refresh the main screen
		ScreenFlowManager.Instance.RefreshMainScreen();
	}
	
	public List<FightOffer> GetFightOffers(PlayerFighterInfo playerFighter, int num_fights)
	{
		// Returns null for a null fighter or a league that cannot be found. Local-league offers
		// are built here; other leagues make their own through League.GetFightOffers.
		if (playerFighter != null)
		{
			int league_id = playerFighter.CurrentLeague;
			if (league_id == BalanceDatabase.GetLocalLeagueID())
			{
				FightLeague local_league = BalanceDatabase.FightLeagues.GetLeague(league_id);
				if (local_league != null)
				{
					List<FightOffer> local_offers = new List<FightOffer>();
					
					// Tutorial offers two fights next month
					if (TutorialManager.Stage == TutorialStage.FightOffers)
					{
						// At the FightOffers tutorial stage exactly two offers are made, one main
						// event and one main card, both one month ahead; num_fights is ignored.
						int tempMonth = 0;
						int tempYear = 0;
						Date.AddMonths(m_Month, m_Year, 1, ref tempMonth, ref tempYear);
						local_offers.Add(new FightOffer(tempMonth, tempYear, ECardPlacement.MainEvent, ref m_GymLocation, m_GymRegion));
						local_offers.Add(new FightOffer(tempMonth, tempYear, ECardPlacement.MainCard, ref m_GymLocation, m_GymRegion));
					}
					else
					{
						for (int i = 0; i < num_fights; ++i)
						{
							int month = 0;
							int year = 0;
							Date.AddMonths(m_Month, m_Year, local_league.GetMonthsToNextFight(), ref month, ref year);
							// About 30% of offers start as main events, when Random.value exceeds
							// 0.7; one is demoted to the main card if a booked main event already
							// falls in that same month and year.
							ECardPlacement card_position = (UnityEngine.Random.value > 0.7f) ? ECardPlacement.MainEvent : ECardPlacement.MainCard;
							if (card_position == ECardPlacement.MainEvent)
							{
								for (int b = 0; b < m_BookedFights.Count; ++b)
								{
									if (m_BookedFights[b].CardPlacement == ECardPlacement.MainEvent && m_BookedFights[b].DateYear == year && m_BookedFights[b].DateMonth == month)
									{
										card_position = ECardPlacement.MainCard;
									}
								}
							}
							local_offers.Add(new FightOffer(month, year, card_position, ref m_GymLocation, m_GymRegion));
						}
					}
					
					// Sorted with FightOffer.CompareFightOffersLocal before being returned.
					local_offers.Sort(new System.Comparison<FightOffer>(FightOffer.CompareFightOffersLocal));
					return local_offers;
				}
			}
			else
			{
				int index = GetIndexForLeague(league_id);
				if (index >= 0 && index < m_Leagues.Length)
				{
					League fight_league = m_Leagues[index];
					if (fight_league != null)
					{
						return fight_league.GetFightOffers(playerFighter.Fighter.ID, playerFighter.Fighter.WeightClass, num_fights);
					}
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Matches the id on either side of a booking, so a computer opponent counts as booked too.
	/// </summary>
	public bool DoesFighterHaveFightBooked(uint fighter_id)
	{
		for (int i = 0; i < m_BookedFights.Count; ++i)
		{
			if (m_BookedFights[i].OpponentID == fighter_id || m_BookedFights[i].PlayersFighterID == fighter_id)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Only the first booking found for the player's fighter is upgraded.
	/// </summary>
	public void UpgradeAnyBookedFightForFighterToTitleFight(uint fighter_id)
	{
		for (int i = 0; i < m_BookedFights.Count; ++i)
		{
			if (m_BookedFights[i].PlayersFighterID == fighter_id)
			{
				m_BookedFights[i].IsTitleFight = true;
				return;
			}
		}
	}
	
	/// <summary>
	/// Appends to the caller's list instead of replacing it, adding one entry per booking in that
	/// league, flagged when it is a main event.
	/// </summary>
	public void GetEventDataForLeague(int league, ref List<EventDateAndLocation> event_data)
	{
		for (int i = 0; i < m_BookedFights.Count; ++i)
		{
			if (m_BookedFights[i].LeagueID == league)
			{
				event_data.Add(new EventDateAndLocation(m_BookedFights[i].DateMonth, m_BookedFights[i].DateYear, m_BookedFights[i].Region, m_BookedFights[i].Location, m_BookedFights[i].CardPlacement == ECardPlacement.MainEvent));
			}
		}
	}
	
	public void AddBoutAgreement(BoutAgreement bout_agreement)
	{
		// The list is re-sorted with BoutAgreement.CompareBoutAgreements on every add;
		// GetNextFight, HasFightThisMonth and PopBookedFight all take index 0 as the next bout.
		m_BookedFights.Add(bout_agreement);
		if (m_BookedFights.Count > 0)
		{
			m_BookedFights.Sort(new System.Comparison<BoutAgreement>(BoutAgreement.CompareBoutAgreements));
		}
	}
	
	public void RemoveBookedFightFor(uint fighter_id)
	{
		int i = 0;
		// The index advances only when nothing is removed, so adjacent matching bookings are all
		// dropped.
		while (i < m_BookedFights.Count)
		{
			if (m_BookedFights[i].PlayersFighterID == fighter_id || m_BookedFights[i].OpponentID == fighter_id)
			{
				m_BookedFights.RemoveAt(i);
			}
			else
			{
				i++;
			}
		}
	}
	
	public bool HasFightThisMonth()
	{
		// Looks only at the first booking in sorted order; an empty list gives false.
		if (m_BookedFights.Count > 0)
		{
			return ((m_BookedFights[0].DateYear <= m_Year) && (m_BookedFights[0].DateMonth <= m_Month));
		}
		return false;
	}
	
	public BoutAgreement GetNextFight()
	{
		if (m_BookedFights.Count > 0)
		{
			return m_BookedFights[0];
		}
		return null;
	}
	
	/// <summary>
	/// Removes the booking GetNextFight returns; does nothing on an empty list.
	/// </summary>
	public void PopBookedFight()
	{
		if (m_BookedFights.Count > 0)
		{
			m_BookedFights.RemoveAt(0);
		}
	}
	
	// Rank determining base from MMA ranking scheme, should be called after fights are resolved
	public void AdjustRankingsPostFight(uint winner_id, uint loser_id, int league, WeightClassEnums weight_class)
	{
		// Player rankings are re-tracked even when the league id is unknown.
		League l = GetLeague(league);
		if (l != null)
		{
			l.AdjustRankingsPostFight(winner_id, loser_id, weight_class);
		}
		
		// cribbed in for a message in the main gym screen
		m_GymSettings.TrackPlayerFighterRankings();
	}
	
	public List<BoutAgreement> GetBookedFightsForMonth()
	{
		// Returns null rather than an empty list when nothing is booked; otherwise a new list,
		// which may be empty.
		if (m_BookedFights.Count > 0)
		{
			List<BoutAgreement> fights_this_month = new List<BoutAgreement>();
			for (int i = 0; i < m_BookedFights.Count; ++i)
			{
				if (m_BookedFights[i].DateMonth <= m_Month && m_BookedFights[i].DateYear <= m_Year)
				{
					fights_this_month.Add (m_BookedFights[i]);
				}
			}
			return fights_this_month;
		}
		return null;
	}
	
	/// <summary>
	/// Matches only the player's side of a booking, unlike DoesFighterHaveFightBooked.
	/// </summary>
	public BoutAgreement GetBookedFightForFighter(uint fighterID)
	{
		if (m_BookedFights.Count > 0)
		{
			for (int i = 0; i < m_BookedFights.Count; ++i)
			{
				if (m_BookedFights[i].PlayersFighterID == fighterID)
				{
					return m_BookedFights[i];
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Unknown leagues report 0 reputation, and AdjustLeagueReputation ignores them.
	/// </summary>
	public float GetLeagueReputation(int league)
	{
		League fight_league = GetLeague(league);
		if (fight_league != null)
		{
			return fight_league.Reputation;
		}
		return 0.0f;
	}

	public void AdjustLeagueReputation(int league, float rep_delta)
	{
		League fight_league = GetLeague(league);
		if (fight_league != null)
		{
			fight_league.Reputation += rep_delta;
		}
	}
	
	/// <summary>
	/// Null is ignored, so callers can pass lookup results straight through.
	/// </summary>
	public void StoreRetiredNonPlayerFighter(Fighter fighter)
	{
		if (fighter != null)
		{
			m_RetiredNonPlayerFighters.Add(new RetiredNonPlayerFighter(fighter));
		}
	}
	
	private void ValidateStoredRetiredNonPlayerFighters()
	{
		// Keeps only archived fighters the gym settings still reference; the index moves on only
		// for kept entries, so a removal does not skip the next one.
		int npf = 0;
		while(npf < m_RetiredNonPlayerFighters.Count)
		{
			if (m_GymSettings.IsRetiredFighterReferenced(m_RetiredNonPlayerFighters[npf].ID))
			{
				npf++;
				continue;
			}
			
			m_RetiredNonPlayerFighters.RemoveAt(npf);
		}
	}
	
	public RetiredNonPlayerFighter GetRetiredNonPlayerFighter(uint fighter_id)
	{
		for (int npf = 0; npf < m_RetiredNonPlayerFighters.Count; ++npf)
		{
			if (m_RetiredNonPlayerFighters[npf].ID == fighter_id)
			{
				return m_RetiredNonPlayerFighters[npf];
			}
		}
		
		return null;
	}
	
	public void BanNonPlayerFighter(uint fighter_id, int league, WeightClassEnums weight_class)
	{
		// The fighter is archived before RemoveFighter, while the league can still return it, and
		// a new fighter then refills the weight class.
		int index = GetIndexForLeague(league);
		if (index != -1)
		{
			StoreRetiredNonPlayerFighter(GetNonPlayerFighter(fighter_id, league, weight_class));
			m_Leagues[index].RemoveFighter(fighter_id, weight_class);
			GenerateNonPlayerFighterForLeague(m_Leagues[index], weight_class);
		}
	}
	
	public void RecordEventFight(int league_id, Fighter winner, Fighter loser, ECardPlacement card_placement, WeightClassEnums weight_class, int winnerInitRank, int loserInitRank, EFightResult result)
	{
		League l = GetLeague(league_id);
		if (l != null)
		{
			// Initial ranks come from the caller, while the stored ranks are read at call time, so
			// the record holds both the starting ranks and whatever the league reports now.
			LeagueEventFight lef = new LeagueEventFight(winner, loser, winnerInitRank, loserInitRank, card_placement, weight_class);
			lef.WinnerRank = PlayerData.GetRank(winner.ID, league_id, weight_class);
			lef.LoserRank = PlayerData.GetRank(loser.ID, league_id, weight_class);
			lef.ResultType = result;
			l.EventPlayerFights.Add(lef);
		}
	}
	
	/// <summary>
	/// Replaces any existing loan object; the full amount is credited at once through Earn and
	/// recorded as loan income.
	/// </summary>
	public void TakeOutLoan(int loan_amount, int monthly_payment)
	{
		m_Loan = new Loan(loan_amount, monthly_payment);
		
		// Cash on the spot
		Earn(EIncomeReason.Loan, loan_amount);
	}
	
	public void MakeLoanPayment()
	{
		// Each call charges one monthly payment through Spend, so it shows in the outgoings;
		// EndOfMonth makes one call per month.
		if (m_Loan != null) 
		{
			Spend(EOutgoingsReason.LoanPayment, m_Loan.MonthlyPayment);
			
			// Paid
			if (m_Loan.PaymentMade())
			{
				m_Loan = null;
			}
		}
	}

	/// <summary>
	/// Skips keys already present, so each tutorial key is stored and saved once.
	/// </summary>
	public void SaveScreenTutorialViewed(int termKey)
	{
		if(m_ViewedScreenTutorialHashes.Contains(termKey) == false)
		{
			m_ViewedScreenTutorialHashes.Add(termKey);
		}
	}
	
	public bool HasSeenScreenTutorial(int termKey)
	{
		return m_ViewedScreenTutorialHashes.Contains(termKey);
	}
	
	
	public void Save(ref BinaryWriter bw)
	{
		// Fields are written in a fixed order that Load reads back exactly; adding, removing or
		// moving a write needs the same change in Load, with a save-version check for fields older
		// saves lack.
		bw.Write(m_GymName);
		bw.Write(m_GymLocation);
		bw.Write(m_GymRegion);
		bw.Write(m_BankBalance);
		bw.Write(m_Month);
		bw.Write(m_Year);
		bw.Write(m_GeneratedFighterID);
		bw.Write(m_GameOver);
		bw.Write(m_ScoutedThisMonth);
		bw.Write(m_GameOverWarnedThisMonth);
		
		// Ok that should be everything except the generation and objects
		// Save weight classes + their structures 
		m_WeightClasses.Save(ref bw);
		
		// Gym settings
		m_GymSettings.Save(ref bw);
 
		// Outgoings (which contain fighter references)
		bw.Write(m_MonthlyOutgoings.Count);
		// Each list is written as a count followed by its entries, the shape Load checks against
		// the MAX_ bounds.
		for (int i = 0; i < m_MonthlyOutgoings.Count; ++i)
		{
			bw.Write((int)m_MonthlyOutgoings[i].m_Reason);
			bw.Write(m_MonthlyOutgoings[i].m_Cost);
		}
		
		bw.Write(m_MonthlyIncome.Count);
		for (int i = 0; i < m_MonthlyIncome.Count; ++i)
		{
			bw.Write((int)m_MonthlyIncome[i].m_Reason);
			bw.Write(m_MonthlyIncome[i].m_Cost);
		}
		
		// Leagues
		bw.Write(m_Leagues.Length);
		for (int i = 0; i < m_Leagues.Length; ++i)
		{
			m_Leagues[i].Save(ref bw);
		}
		
		// Non Player Fighter archive
		bw.Write(m_RetiredNonPlayerFighters.Count);
		for (int i = 0; i < m_RetiredNonPlayerFighters.Count; ++i)
		{
			m_RetiredNonPlayerFighters[i].Save(ref bw);
		}
		
		bw.Write(m_BookedFights.Count);
		for (int i = 0; i < m_BookedFights.Count; ++i)
		{
			m_BookedFights[i].Save(ref bw);
		} 
		
		m_EventManager.Save(ref bw);

		m_Objectives.Save(ref bw);
		
		// Loan save
		if (m_Loan == null)
		{
			// A flag comes first so that Load knows whether loan data follows.
			bw.Write(false);	// not bothered about loan
		}
		else
		{
			bw.Write(true);		// saving loan
			m_Loan.Save(ref bw);
		}
		
		// Save tutorial manager
		TutorialManager.Save(ref bw);
		bw.Write(m_MonthsUntilCanNudge);
		
		bw.Write(m_ViewedScreenTutorialHashes.Count);
		for(int i = 0; i < m_ViewedScreenTutorialHashes.Count; ++i)
		{
			bw.Write(m_ViewedScreenTutorialHashes[i]);
		}

		// These four are always written last; Load reads them only from saves of version 27, 28,
		// 29 and 33 or later respectively.
		bw.Write(m_EasyMode);
		bw.Write(m_MetricMeasurement);
		bw.Write(m_LastUpdateNotesSaw);
		bw.Write(m_SeenWeightClassesChangeQuery);
	}
	
	public void Load(ref BinaryReader br)
	{	
		// Expects a newly built instance: lists are added to, not cleared, and fields absent from
		// older saves keep their initial values.
		m_GymName = br.ReadString();
		m_GymLocation = br.ReadString();
		m_GymRegion = br.ReadInt32();
		m_BankBalance = br.ReadInt32();
		m_Month = br.ReadInt32();
		m_Year = br.ReadInt32();
		m_GeneratedFighterID = br.ReadUInt32();
		m_GameOver = br.ReadBoolean();
		m_ScoutedThisMonth = br.ReadBoolean();
		m_GameOverWarnedThisMonth = br.ReadBoolean();
		
		m_WeightClasses.Load(ref br);
		
		m_GymSettings.Load(ref br);
		
		int size = br.ReadInt32();
		// A count outside 0 to 999 marks the stream as misaligned and stops loading with
		// ArgumentException.
		if (size >= MAX_OUTGOINGS_THIS_MONTH || size < 0)
		{
			throw new System.ArgumentException("Num entries for outgoings is too large or negative, save data is misaligned!");
		}
		for (int i = 0; i < size; ++i)
		{
			OutgoingsInfo oi = new OutgoingsInfo();
			oi.m_Reason = (EOutgoingsReason)(br.ReadInt32());
			oi.m_Cost = br.ReadInt32();
			m_MonthlyOutgoings.Add(oi);
		}
		size = br.ReadInt32();
		if (size >= MAX_OUTGOINGS_THIS_MONTH || size < 0)
		{
			throw new System.ArgumentException("Num entries for income is too large or negative, save data is misaligned!");
		}
		for (int i = 0; i < size; ++i)
		{
			IncomeInfo ii = new IncomeInfo();
			ii.m_Reason = (EIncomeReason)(br.ReadInt32());
			ii.m_Cost = br.ReadInt32();
			m_MonthlyIncome.Add(ii);
		}
		
		size = br.ReadInt32();
		// A league count of zero or below leaves m_Leagues as it was.
		if (size > 0)
		{
			if (size >= MAX_LEAGUES || size < 0)
			{
				throw new System.ArgumentException("Num entries for leagues is too large or negative, save data is misaligned!");
			}
			m_Leagues = new League[size];
			for (int i = 0; i < size; ++i)
			{
				m_Leagues[i] = new League();
				m_Leagues[i].Load(ref br);
			}
		}
		
		size = br.ReadInt32();
		if (size >= MAX_RETIRED_NPF_FIGHTERS || size < 0)
		{
			throw new System.ArgumentException("Num entries for retired npf is too large or negative, save data is misaligned!");
		}
		for (int i = 0; i < size; ++i)
		{
			RetiredNonPlayerFighter retired_fighter = new RetiredNonPlayerFighter();
			retired_fighter.Load(ref br);
			m_RetiredNonPlayerFighters.Add(retired_fighter);
		}
		
		size = br.ReadInt32();
		if (size > 0)
		{
			if (size >= MAX_BOOKED_FIGHTS)
			{
				throw new System.ArgumentException("Num booked fights too large, save data is misaligned!");
			}
			// Capacity is set in advance to the number of bookings about to be added.
			m_BookedFights.Capacity = size;
			for (int i = 0; i < size; ++i)
			{
				BoutAgreement bout = new BoutAgreement();
				bout.Load(ref br);
				m_BookedFights.Add(bout);
			}
		}
		
		m_EventManager.Load(ref br);
		
		m_Objectives.Load(ref br);
		
		bool save_loan = br.ReadBoolean();
		
		if (save_loan)
		{
			m_Loan = new Loan();
			m_Loan.Load(ref br);
		}
		
		TutorialManager.Load(ref br);
		
		m_MonthsUntilCanNudge = br.ReadInt32();

		int tutorialHashesSize = br.ReadInt32();
		if(tutorialHashesSize > MAX_SCREEN_TUTORIAL_HASHES || tutorialHashesSize < 0)
		{
			throw new System.ArgumentException("Num Tutorial Hashes is too large or negative, save data is misaligned!");
		}
		
		Utils.Log("Loading " + tutorialHashesSize + " screenTutorialHashes ", ELogType.ELT_STANDARD);
		m_ViewedScreenTutorialHashes = new List<int>(tutorialHashesSize);
		for(int i = 0; i < tutorialHashesSize; ++i)
		{
			m_ViewedScreenTutorialHashes.Add(br.ReadInt32());
		}
		
		// Each check sits inside the previous one, so each field needs every earlier one present:
		// a version 28 save reads easy mode and metric units, then stops.
		if (PlayerData.LoadingSaveVersion >= 27)
		{
			m_EasyMode = br.ReadBoolean();

			if (PlayerData.LoadingSaveVersion >= 28)
			{
				m_MetricMeasurement = br.ReadBoolean();
				
				if (PlayerData.LoadingSaveVersion >= 29)
				{
					m_LastUpdateNotesSaw = br.ReadInt32();

					if (PlayerData.LoadingSaveVersion >= 33)
					{
						m_SeenWeightClassesChangeQuery = br.ReadBoolean();
					}
				}
			}
		}
		
	}
	
	public void PostLoadFixup()
	{
		// Runs after Load; a region of 0 is taken as unset and rebuilt from the stored location.
		if (m_GymRegion == 0)
		{
			m_GymRegion = BalanceDatabase.Regions.GetRegionForLocation(ref m_GymLocation);
		}
		
		// Tutorial not finished yet, force the update notes key to the latest version
		if (PlayerData.LoadingSaveVersion >= 29 && TutorialManager.Stage != TutorialStage.FINISHED)
		{
			m_LastUpdateNotesSaw = PlayerData.GetSaveVersion();
		}
		
		if (m_Objectives != null)
		{
		    m_Objectives.PostLoadFixup();
		}

#region Save Fixup on Player fighter retiral

        if (PlayerData.LoadingSaveVersion < 34)
        {
            // Saves older than version 34 get a one-off repair: if more than half the roster has a
            // retiral age equal to the current age, every such fighter gains 1 or 2 years. With 5
            // fighters the half is 2, so 3 matches are all adjusted and 2 leave them unchanged.
            int player_fighter_count = m_GymSettings.Fighters.Count;
            int half_fighter_count = player_fighter_count / 2;
            List<PlayerFighterInfo> fighters_at_equal_fighter_age = new List<PlayerFighterInfo>();
            for (int i = 0; i < player_fighter_count; ++i)
            {
                PlayerFighterInfo fighter = m_GymSettings.Fighters[i];
                if (fighter != null && fighter.RetiralAge == fighter.Fighter.Age)
                {
                    fighters_at_equal_fighter_age.Add(fighter);
                }
            }
            if (fighters_at_equal_fighter_age.Count > half_fighter_count)
            {
                for (int i = 0; i < fighters_at_equal_fighter_age.Count; ++i)
                {
                    PlayerFighterInfo fighter = fighters_at_equal_fighter_age[i];
                    if (fighter != null)
                    {
                        fighter.RetiralAge += UnityEngine.Random.Range(1, 3);   // Randomly add 1 or 2 to the retiral age
                    }
                }
            }
        }

#endregion
	}
	
}

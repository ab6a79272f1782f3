/*
 * A singleton front for the current career. Static members forward to the PlayerDataRaw that Raw
 * creates on first use, or to its gym settings, so callers never reach the instance themselves.
 * Load and ClearExistingGame replace that object as a whole, and every forwarding property then
 * reads the new career. The AddFighterReport overloads build one report per fighter ID for the
 * month alongside the simulated fights list.
 */
using System.Collections.Generic;
using I2.Loc;

/// <summary>
/// The current career. Its saved part is a PlayerDataRaw, which the static members forward to; it
/// also holds the month's fighter reports and simulated fights, which are not saved.
/// </summary>
public class PlayerData : Singleton<PlayerData>
{
	/// <summary>
	/// GetSaveVersion returns this value, and it is stored as LastUpdateNotesSaw when the update
	/// notes are marked seen.
	/// </summary>
	private const int SAVE_VERSION = 34;

	public bool m_NewGameEveryRun;

	/// <summary>
	/// Null until Raw creates it, Load installs a loaded career or ClearExistingGame replaces it.
	/// </summary>
	private PlayerDataRaw m_Data;
	/// <summary>
	/// ClearExistingGame empties this list but Load does not.
	/// </summary>
	private List<FighterReport> m_FighterReports = new List<FighterReport>();
	private List<LeagueEventFight> m_SimulatedFights = new List<LeagueEventFight>();

	private void Awake()
	{
		// Tutorial state is reset when the singleton's component wakes, as it also is in
		// ClearExistingGame.
		TutorialManager.Reset();
	}

	/// <summary>The saved career itself.</summary>
	public static PlayerDataRaw Raw
	{
		get
		{
			// Creates an empty career on demand, so the static getters work before any Load or new
			// game. Instance must already exist.
			if (Instance.m_Data == null)
			{
				Instance.m_Data = new PlayerDataRaw();
			}
			return Instance.m_Data;
		}
	}

	/// <summary>
	/// Used by the gym-level forwards. It goes through Raw, so it can also create a career.
	/// </summary>
	private static PlayerGymSettings Gym { get { return Raw.GymSettings; } }

	public static int LoadingSaveVersion { get; internal set; }
	public static EventManager EventManager { get { return Raw.EventManager; } }
	public static int Month { get { return Raw.Month; } }
	public static int Year { get { return Raw.Year; } }
	public static int BankBalance { get { return Raw.BankBalance; } }
	public static bool GameOver { get { return Raw.GameOver; } set { Raw.GameOver = value; } }
	public static bool EasyMode { get { return Raw.EasyMode; } }
	public static bool CanNudge { get { return Raw.CanNudge; } }
	public static bool NeedsToShowUpdateNotes { get { return Raw.NeedsToShowUpdateNotes; } }
	/// <summary>
	/// Computed by the raw career on each read rather than stored.
	/// </summary>
	public static bool ShouldWarnAboutImpendingGameOver { get { return Raw.ShouldWarnAboutImpendingGameOver(); } }
	public static bool SeenWeightClassesChangeQuery { get { return Raw.SeenWeightClassesChangeQuery; } set { Raw.SeenWeightClassesChangeQuery = value; } }
	public static string GymName { get { return Raw.GymName; } }
	public static int CorporateSponsorID { get { return Gym.CorporateSponsorID; } }
	public static List<Coach> Coaches { get { return Gym.Coaches; } }
	public static List<PlayerFighterInfo> Fighters { get { return Gym.Fighters; } }
	public static List<FighterReport> FighterReports { get { return Instance.m_FighterReports; } }
	public static List<LeagueEventFight> SimulatedFights { get { return Instance.m_SimulatedFights; } }
	public static TeamRecord TeamRecord { get { return Gym.TeamRecord; } }
	public static Loan Loan { get { return Raw.Loan; } }
	public static int MonthlyGymCost { get { return Raw.MonthlyGymCost; } }
	public static int MonthlyDormCost { get { return Raw.MonthlyDormCost; } }
	public static int MonthlyCoachingCost { get { return Raw.MonthlyCoachingCost; } }
	public static int MonthlyCrossTraining { get { return Raw.MonthlyCrossTraining; } }
	public static List<OutgoingsInfo> MonthlyOutgoings { get { return Raw.MonthlyOutgoings; } }
	public static List<IncomeInfo> MonthlyIncome { get { return Raw.MonthlyIncome; } }
	/// <summary>
	/// This and the next property are recomputed from the sponsor and reputation on every read.
	/// </summary>
	public static int MonthlyCorporateSponsorship { get { return Gym.GetMonthlyCorporateSponsorship(); } }
	public static int MonthlyGymTrainingIncome { get { return Gym.GetMonthlyGymTrainingIncome(); } }

	public static int GetSaveVersion()
	{
		return SAVE_VERSION;
	}

	public static bool HasExistingGame()
	{
		return SaveLoad.HasSave();
	}

	public static void Save()
	{
		SaveLoad.Save(Raw);
	}

	/// <summary>Loads the saved career and shows MAIN, or the game-over screen for a bankrupt one; a save that can't be read is quarantined and a new career begins.</summary>
	public static void Load()
	{
		PlayerDataRaw loaded = SaveLoad.Load();
		ScreenFlowManager flow = ScreenFlowManager.Instance;
		// When SaveLoad returns null, the start screen is shown and the current career is left in
		// place.
		if (loaded == null)
		{
			flow.ShowPlayerStartScreen();
			return;
		}
		// The loaded career is installed before PostLoadFixup, so anything the fixup reaches
		// through PlayerData.Raw reads the loaded data.
		Instance.m_Data = loaded;
		loaded.PostLoadFixup();
		if (loaded.GameOver)
		{
			flow.ShowEndGameMessage();
		}
		else
		{
			flow.ShowScreen(EScreen.MAIN);
		}
	}

	/// <summary>Drops the career and its save; a new one starts from the beginning of the tutorial.</summary>
	public static void ClearExistingGame()
	{
		// The save is deleted first. The new career, the emptied monthly lists and the tutorial
		// reset then leave nothing of the old game in memory.
		SaveLoad.Delete();
		Instance.m_Data = new PlayerDataRaw();
		Instance.m_FighterReports.Clear();
		Instance.m_SimulatedFights.Clear();
		TutorialManager.Reset();
	}

	public static PlayerFighterInfo GetFighter(uint fighterID)
	{
		// Matches on the wrapped Fighter's ID. Returns null when that fighter is not on the
		// roster.
		return Fighters.Find(fighter => fighter.Fighter.ID == fighterID);
	}

	public static int GetRank(uint fighter_id, int league, WeightClassEnums weight_class)
	{
		return Raw.GetRank(fighter_id, league, weight_class);
	}

	public static bool DoesLeagueHaveInterimChampion(int league, WeightClassEnums weight_class)
	{
		return Raw.DoesLeagueHaveInterimChampion(league, weight_class);
	}

	private static FighterReport GetReport(uint fighterID)
	{
		// Keeps one report per fighter: the first call creates it and later calls add to it.
		FighterReport report = FighterReports.Find(r => r.FighterID == fighterID);
		if (report == null)
		{
			report = new FighterReport(fighterID);
			FighterReports.Add(report);
		}
		return report;
	}

	public static void AddFighterReport(uint fighterID, FRRankChange report)
	{
		// Rank and league changes overwrite, so only the month's last one remains. Stat changes,
		// outcomes and can't-improve entries accumulate.
		GetReport(fighterID).RankChange = report;
	}

	public static void AddFighterReport(uint fighterID, FRLeagueChange report)
	{
		GetReport(fighterID).LeagueChange = report;
	}

	public static void AddFighterReport(uint fighterID, FRStatChange report)
	{
		GetReport(fighterID).StatChanges.Add(report);
	}

	/// <summary>A fight's outcome this month: the report then shows the injury or ban it left.</summary>
	public static void AddFighterReport(uint fighterID, EFightResult outcome)
	{
		GetReport(fighterID).Outcomes.Add(outcome);
	}

	public static void AddCantImproveReport(uint fighterID, EFighterStats stat)
	{
		GetReport(fighterID).CantImprove.Add(stat);
	}

	public static void AddInjuryHealedReport(uint fighterID)
	{
		GetReport(fighterID).ReadyToReturnFromInjury = true;
	}

	public static void TeamRecordLostBelt(PlayerFighterInfo fighter)
	{
		TeamRecord.LostBelt();
	}

	public static void MovePlayerFighterToLeague(PlayerFighterInfo fighter, int new_league, int old_league)
	{
		Raw.MovePlayerFighterToLeague(fighter, new_league, old_league);
	}

	public static void ModifyLeagueReputation(int league, float delta)
	{
		Raw.AdjustLeagueReputation(league, delta);
	}

	public static void ModifyGymReputation(float delta)
	{
		// The gym setter clamps to 0–1, so adding 0.5 to 0.8 stops at 1.0.
		Gym.Reputation += delta;
	}

	public static void ModifyAllPlayerFightersHappiness(float delta)
	{
		Fighters.ForEach(fighter => fighter.ModifyHappiness(delta));
	}

	public static void ObjectivesUnlockedTier(int tier)
	{
		Raw.Objectives.UnlockedTier(tier);
	}

	public static void CompleteObjective(EObjective objective)
	{
		Raw.Objectives.Complete(objective);
	}

	public static BoutAgreement GetNextFight()
	{
		return Raw.GetNextFight();
	}

	public static bool HasFightThisMonth()
	{
		return Raw.HasFightThisMonth();
	}

	/// <summary>A fighter fit to fight, not banned, with league fights left, none booked, and an offer due.</summary>
	public static PlayerFighterInfo GetFighterWithNoFightThatNeedsBooking()
	{
		// Find returns the first qualifying fighter in roster order, or null if none qualify.
		return Fighters.Find(f => f.CanTakeFights && !f.DrugBanned && f.NumLeagueFightsRemaining > 0 && !Raw.DoesFighterHaveFightBooked(f.Fighter.ID) && f.MonthsToNextFightOffer <= 0);
	}

	public static void EndOfMonth()
	{
		Raw.EndOfMonth();
	}

	public static float GetGymReputation()
	{
		return Gym.Reputation;
	}

	public static string CurrentDateString()
	{
		return DateString(Month, Year);
	}

	public static string DateString(int month, int year)
	{
		// DateFormat takes the month's term text as {0} and the year's digits as {1}. Month 3
		// supplies the Month3 term.
		return LocUtils.GetTermTranslationWithUntranslatedParameters("DateFormat", new List<string>() { LocUtils.GetMonthString(month), year.ToString() }, false);
	}

	public static bool HasBookedFights()
	{
		return Raw.BookedFights.Count > 0;
	}

	public static void SetCantNudge()
	{
		// The cooldown length is the MonthsBetweenNudges balance value.
		Raw.SetMonthsCantNudgeFor(BalanceDatabase.GetMiscBalanceInt("MonthsBetweenNudges", 3));
	}

	public static bool HasGymEquipment()
	{
		// Any equipment level above zero counts as having equipment.
		return Gym.EquipmentLevel > 0;
	}

	public static void Spend(EOutgoingsReason reason, int cost)
	{
		Raw.Spend(reason, cost);
	}

	public static void Earn(EIncomeReason reason, int amount)
	{
		Raw.Earn(reason, amount);
	}

	public static void PopBookedFight()
	{
		Raw.PopBookedFight();
	}

	public static void ReleaseFighter(PlayerFighterInfo fighter)
	{
		Gym.RemoveFighter(fighter);
	}

	public static Fighter GetNonPlayerFighter(uint fighter_id, int league, WeightClassEnums weight_class)
	{
		return Raw.GetNonPlayerFighter(fighter_id, league, weight_class);
	}

	public static List<BoutAgreement> GetBookedFightsForMonth()
	{
		return Raw.GetBookedFightsForMonth();
	}

	public static void ClearSimulatedFights()
	{
		SimulatedFights.Clear();
	}

	public static void SetLastUpdateNotesSeenToCurrent()
	{
		// Marks the notes for the current save version as seen.
		Raw.LastUpdateNotesSaw = GetSaveVersion();
	}
}

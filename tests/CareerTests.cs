/*
 * Runs a career's money, month-end, bankruptcy, save and load rules directly through PlayerData
 * and its Raw store, with no clicking. Each test starts a fresh career from the 25,000 starting
 * balance. It then changes state through PlayerData, Raw or EndOfMonth and checks the results. The
 * save tests write career.sav to disk and call StartScene to load it back. They check that fields
 * survive the round trip, that an older version number keeps the defaults, and that a save that
 * fails to load is moved to career.quarantined.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class CareerTests : SceneTest
{
	/// <summary>
	/// Shortcut to the raw career store, which several tests write to directly to set the month or
	/// balance.
	/// </summary>
	private PlayerDataRaw Raw { get { return PlayerData.Raw; } }

	[Fact]
	public void SpendingEarningAndALoanAreItemisedAndTheLoanIsPaidOff()
	{
		// Starting from 25,000: 25,000 - 300 - 200 + 100 = 24,600. The two medical spends share
		// one itemised outgoings line, which adds up to 500 instead of becoming two lines.
		NewCareer();
		PlayerData.Spend(EOutgoingsReason.FighterMedicalSpending, 300);
		PlayerData.Spend(EOutgoingsReason.FighterMedicalSpending, 200);
		PlayerData.Earn(EIncomeReason.WatchedVideo, 100);
		Assert.Equal(24600, PlayerData.BankBalance);
		Assert.Equal(500, PlayerData.MonthlyOutgoings.Find(o => o.m_Reason == EOutgoingsReason.FighterMedicalSpending).m_Cost);

		// A 10,000 loan repaid at 1,000 a month lasts 12 months, so 12,000 is paid back in all.
		// The loan money is listed as a Loan income line.
		Raw.TakeOutLoan(10000, 1000);
		Assert.Equal(10000, PlayerData.MonthlyIncome.Find(i => i.m_Reason == EIncomeReason.Loan).m_Cost);
		Assert.Equal(12, PlayerData.Loan.TotalMonths);
		// The loan's 1,000 monthly payment is kept as its own term in the expected monthly costs.
		Assert.Equal(-800 - 1000, Raw.MonthlyCosts);
		for (int month = 0; month < 11; ++month)
		{
			Raw.MakeLoanPayment();
		}
		// Eleven payments leave one month and 11,000 repaid. The twelfth payment clears the loan
		// entirely, so Loan becomes null rather than a finished record.
		Assert.Equal(1, PlayerData.Loan.MonthsRemaining);
		Assert.Equal(11000, PlayerData.Loan.AmountRepaid);
		Raw.MakeLoanPayment();
		Assert.Null(PlayerData.Loan);
	}

	[Fact]
	public void EndOfMonthMovesTheCareerOn()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter();
		PlayerData.Coaches.Add(new Coach("Coach Carter", 400, 1));
		Raw.TakeOutLoan(10000, 1000);
		// The prospects are copied before the month ends because the gym's list is replaced in
		// place. The copy lets the test show that a new first prospect was drawn.
		List<PlayerFighterInfo> prospects = new List<PlayerFighterInfo>(Raw.GymSettings.Prospects);
		int events = Raw.Leagues[0].EventNumber;
		PlayerData.EndOfMonth();

		Assert.Equal(2, PlayerData.Month);
		// The expected balance is kept as a sum of its parts: the start, the loan received, the
		// costs of the month and the loan payment. The coach is charged the raised 440 salary that
		// the next assertion checks, not the 400 salary he was hired at.
		Assert.Equal(25000 + 10000 - 1000 - 250 - 440 + 200 - 1000, PlayerData.BankBalance);
		Assert.Equal(440, PlayerData.Coaches[0].Salary);
		Assert.NotEqual(prospects[0], Raw.GymSettings.Prospects[0]);
		Assert.Equal(events + 1, Raw.Leagues[0].EventNumber);
		Assert.NotEmpty(PlayerData.SimulatedFights);
		Assert.Equal(6, PlayerData.FighterReports.Find(r => r.FighterID == fighter.Fighter.ID).StatChanges.Count);
		Assert.Contains(new KeyValuePair<string, int>("EndMonth:Money", PlayerData.BankBalance), Analytics.Events);

		// Five more month ends bring the career to month 7, and by then a dilemma must be active.
		for (int month = 0; month < 5; ++month)
		{
			PlayerData.EndOfMonth();
		}
		Assert.NotNull(PlayerData.EventManager.ActiveDilemma);
	}

	[Fact]
	public void TheYearRollsOverAndJanuaryJudgesBankruptcyWhileOtherMonthsWarn()
	{
		NewCareer();
		// Month 10 with a balance far below -10,000. Ending the month moves to November, which is
		// the one month that warns before January decides bankruptcy.
		Raw.Month = 10;
		Raw.BankBalance = -20000;
		PlayerData.EndOfMonth();
		Assert.Equal(EScreen.END_GAME_WARNING, Flow.m_CurrentScreen);
		m_Scene.Settle();
		Assert.Contains("in 1 month if the balance is at or below -$10,000", m_Scene.Describe());
		Assert.False(PlayerData.GameOver);

		Flow.ShowScreen(EScreen.MAIN);
		// Going from November to December shows no warning screen. Going from December to January
		// rolls the year over to 2016, and because the balance is still below the limit the game
		// ends.
		PlayerData.EndOfMonth();
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
		PlayerData.EndOfMonth();
		Assert.Equal(1, PlayerData.Month);
		Assert.Equal(2016, PlayerData.Year);
		Assert.True(PlayerData.GameOver);
		Assert.Equal(EScreen.GAME_OVER, Flow.m_CurrentScreen);
	}

	[Fact]
	public void TheWarningCountsNextMonthsLosses()
	{
		NewCareer();
		// In November the warning looks one month ahead. -9,500 is expected to reach -10,000 after
		// next month's losses, while -9,000 is not, so those losses are at least 500 and under
		// 1,000. In October there is no warning even at -20,000.
		PlayerData.Raw.Month = 11;
		PlayerData.Raw.BankBalance = -9500;
		Assert.True(PlayerData.ShouldWarnAboutImpendingGameOver);
		PlayerData.Raw.BankBalance = -9000;
		Assert.False(PlayerData.ShouldWarnAboutImpendingGameOver);
		PlayerData.Raw.Month = 10;
		PlayerData.Raw.BankBalance = -20000;
		Assert.False(PlayerData.ShouldWarnAboutImpendingGameOver);
	}

	[Fact]
	public void NudgesWaitTheBalanceDatasMonthsAfterOne()
	{
		NewCareer();
		// Nudges are off in month 1 and still off in month 3 after two month ends. They turn on
		// from month 4 and stay on.
		Assert.False(PlayerData.CanNudge);
		PlayerData.EndOfMonth();
		PlayerData.EndOfMonth();
		Assert.False(PlayerData.CanNudge);
		PlayerData.EndOfMonth();
		Assert.True(PlayerData.CanNudge);
		PlayerData.EndOfMonth();
		Assert.True(PlayerData.CanNudge);
	}

	[Fact]
	public void SaveThenLoadGivesTheSameCareer()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter(2);
		fighter.History.RecordFight(7, true, EFightResult.KO);
		fighter.Nickname = "The Test";
		fighter.Perks.Add(2);
		fighter.ModifyHappiness(-1f);
		fighter.MissWeightChance = 0.3f;
		Raw.AddBoutAgreement(new BoutAgreement(fighter.Fighter.ID, 0, 2, 3, 2015, ECardPlacement.MainEvent, 0, "USA", 10, 20, 30));
		Raw.TakeOutLoan(10000, 1000);
		PlayerData.Coaches.Add(new Coach("Coach Carter", 400, 6));
		Raw.GymSettings.TrackPlayerFighterRankings();
		PlayerData.Save();
		// The bytes saved here are compared at the end. Loading and saving again must give an
		// identical file, so any field that is lost or reordered on load would make this test
		// fail.
		byte[] saved = File.ReadAllBytes(Path.Combine(m_DataFolder, "career.sav"));

		StartScene();
		// A career loaded from disk always comes back with the tutorial finished.
		Assert.Equal(TutorialStage.FINISHED, TutorialManager.Stage);
		PlayerFighterInfo loaded = PlayerData.GetFighter(fighter.Fighter.ID);
		Assert.Equal(fighter.NameFull, loaded.NameFull);
		Assert.Equal("The Test", loaded.Nickname);
		Assert.Equal(2, loaded.Perks[0]);
		Assert.Equal(0.3f, loaded.MissWeightChance);
		Assert.Equal(fighter.Happiness, loaded.Happiness);
		Assert.Equal(fighter.RetiralAge, loaded.RetiralAge);
		Assert.Equal(fighter.Fighter.Level, loaded.Fighter.Level);
		Assert.Equal(2, loaded.CurrentLeague);
		Assert.True(loaded.HasUnlockedTier(1));
		// The fighter joined league 2 at rank index 9. The loaded fighter and the raw league
		// rankings must agree on that rank.
		Assert.Equal(9, loaded.Rank);
		Assert.Equal(9, Raw.GetRank(fighter.Fighter.ID, 2, fighter.Fighter.WeightClass));
		Assert.Equal(1, loaded.History.GetNumWinsByType(EFightResult.KO));
		Assert.Equal("USA", PlayerData.GetNextFight().Location);
		PlayerData.Save();
		Assert.Equal(saved, File.ReadAllBytes(Path.Combine(m_DataFolder, "career.sav")));
	}

	[Fact]
	public void AMisalignedSaveThrowsAndIsQuarantinedWhileAnOlderVersionKeepsTheDefaults()
	{
		NewCareer();
		Raw.EasyMode = true;
		Raw.GymSettings.Prospects.Clear();
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		// Writes version 26 before the raw data. The loader then reads the data as that older
		// format, so fields that format lacks keep their defaults: EasyMode is false again and the
		// notes key is 30.
		writer.Write(26);
		Raw.Save(ref writer);
		File.WriteAllBytes(Path.Combine(m_DataFolder, "career.sav"), stream.ToArray());
		StartScene();
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
		Assert.Equal("Test Gym", PlayerData.GymName);
		Assert.False(PlayerData.EasyMode);
		Assert.Equal(30, Raw.LastUpdateNotesSaw);

		// Adds a thousand blank outgoings entries, which makes the next save impossible to load.
		// Loading that save shows the start screen and moves the file to career.quarantined.
		for (int i = 0; i < 1000; ++i)
		{
			Raw.MonthlyOutgoings.Add(new OutgoingsInfo());
		}
		PlayerData.Save();
		StartScene();
		Assert.Equal(EScreen.PLAYER_START, Flow.m_CurrentScreen);
		Assert.True(File.Exists(Path.Combine(m_DataFolder, "career.quarantined")));
		BinaryReader reader = new BinaryReader(File.OpenRead(Path.Combine(m_DataFolder, "career.quarantined")));
		// Skips the version number, then reads the raw data directly to show that the rejection is
		// an ArgumentException that names the outgoings.
		reader.ReadInt32();
		ArgumentException misaligned = Assert.Throws<ArgumentException>(() => new PlayerDataRaw().Load(ref reader));
		Assert.Contains("outgoings", misaligned.Message);
		reader.Close();
	}

	[Fact]
	public void PostLoadFixupRebuildsTheRegionAndTheNotesKeyDuringTheTutorial()
	{
		// A tutorial career saved with region 0. Loading it rebuilds the region from the gym's
		// location hash and sets the notes key to 34.
		NewCareer(false);
		Raw.GymRegion = 0;
		PlayerData.Save();
		StartScene();
		Assert.Equal("GL_WE".GetHashCode(), Raw.GymRegion);
		Assert.Equal(34, Raw.LastUpdateNotesSaw);
	}
}

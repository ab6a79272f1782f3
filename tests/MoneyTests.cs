/*
 * Tests the money screens. Covers loans and cash packs on the investment screen, with packs
 * credited only when the store completes the purchase. Covers social and video rewards, and
 * returning from game over through money or a new game. Covers the month-end menu with its badges
 * and Next routing, the fighter reports list, and the monthly finances and costs screens. Most
 * tests open a screen through Flow and then check the component fields or the described text.
 */
using UnityEngine;
using Xunit;

public class MoneyTests : SceneTest
{
	/// <summary>
	/// The investment screen's component, so tests can read its buttons and loan fields directly.
	/// </summary>
	private InvestmentScreen Investment { get { return Screen<InvestmentScreen>(EScreen.INVESTMENT_SCREEN); } }

	[Fact]
	public void InvestmentScreenShowsLoansAndPacksAndPackPurchasesAreUnpaid()
	{
		NewCareer();
		Flow.ShowInvestmentScreen();
		m_Scene.Settle();
		Assert.True(Investment.m_TakeLoanButton.activeSelf);
		Assert.False(Investment.m_CurrentLoanHolder.activeSelf);
		Assert.Contains("$0.99\n  +$10,000", m_Scene.Describe());

		// Choosing a pack changes no money, and the button stays enabled. The 10,000 is added only
		// when the store reports the purchase complete.
		Investment.PurchasePack(0);
		Assert.True(Investment.m_IAPButtons[0].m_Button.interactable);
		Assert.Equal(25000, PlayerData.BankBalance);
		UM_InAppPurchaseManager.CompletePurchase("cash_pack_small");
		Assert.Equal(35000, PlayerData.BankBalance);

		// Confirming a loan adds 10,000 and shows the current loan. Twelve payments of 1,000 make
		// the remaining $12,000 and end the loan in January 2016.
		m_Scene.Call("InvestmentScreen.TakeLoan", new string[0]);
		m_Scene.Settle();
		Click("Take loan");
		Assert.Equal(EScreen.INVESTMENT_SCREEN, Flow.m_CurrentScreen);
		Assert.Equal(45000, PlayerData.BankBalance);
		Assert.True(Investment.m_CurrentLoanHolder.activeSelf);
		Assert.Equal("January 2016", Investment.m_PaymentsEndDate.text);
		Assert.Equal("$12,000", Investment.m_RemainingPayment.text);
		Click("Back");
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
	}

	[Fact]
	public void SocialRewardsArePaidOnceAndTheVideoPays()
	{
		NewCareer();
		Flow.ShowInvestmentScreen();
		// Each social reward pays 1,000 once (25,000 + 2,000 = 27,000). Twitter opens its link,
		// and both buttons then show as done.
		Investment.LikeUsOnFaceBook();
		Investment.FollowUsOnTwitter();
		Assert.Equal(27000, PlayerData.BankBalance);
		Assert.Equal(Investment.m_TwitterURL, Application.OpenedURLs[Application.OpenedURLs.Count - 1]);
		Assert.False(Investment.m_SocialButtons[0].m_Button.interactable);
		Assert.Equal("Done", Investment.m_SocialButtons[1].m_Amount.text);

		// After reloading, the social buttons are still done. The balance is back at 25,000, so
		// the video's 500 gives 25,500.
		StartScene();
		Flow.ShowInvestmentScreen();
		Assert.False(Investment.m_SocialButtons[0].m_Button.interactable);
		Investment.WatchVideoForMoney();
		m_Scene.Settle();
		Assert.Equal(25500, PlayerData.BankBalance);
		Assert.Contains("You earned $500.", m_Scene.Describe());
	}

	[Fact]
	public void AfterGameOverMoneyReturnsToMainAndNewGameAsksFirst()
	{
		NewCareer();
		PlayerData.GameOver = true;
		Flow.ShowScreen(EScreen.GAME_OVER);
		Flow.ShowInvestmentScreen();
		m_Scene.Settle();
		// Watching a video after game over revives the career and returns to main. Confirm
		// dismisses the reward message.
		Investment.WatchVideoForMoney();
		Assert.False(PlayerData.GameOver);
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
		m_Scene.Settle();
		Click("Confirm");

		Flow.ShowScreen(EScreen.GAME_OVER);
		Flow.ShowInvestmentScreen();
		m_Scene.Settle();
		// New game from the investment screen asks for confirmation first. Yes removes the career
		// and shows the start screen.
		Click("New game");
		Click("Yes");
		Assert.Equal(EScreen.PLAYER_START, Flow.m_CurrentScreen);
		Assert.False(PlayerData.HasExistingGame());
	}

	[Fact]
	public void MonthEndMenuOffersWhatThereIsAndNextClearsTheMonth()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter();
		// A report, a spend and no unhappy fighter: the reports and investment buttons work, team
		// comms is marked unavailable, and the losing-money badge is on.
		PlayerData.AddFighterReport(fighter.Fighter.ID, new FRRankChange(-1, 3));
		PlayerData.Spend(EOutgoingsReason.FighterMedicalSpending, 100);
		Flow.ShowScreen(EScreen.MONTH_END_MAIN_SCREEN);
		MonthEndMainScreen menu = Screen<MonthEndMainScreen>(EScreen.MONTH_END_MAIN_SCREEN);
		Assert.True(menu.m_FighterReports.m_Button.interactable);
		Assert.True(menu.m_InvestmentButton.m_Button.interactable);
		Assert.False(menu.m_TeamComms.m_Button.interactable);
		Assert.True(menu.m_TeamComms.m_NotAvailableText.activeSelf);
		Assert.True(menu.m_LosingMoneyBadge.activeSelf);
		fighter.ModifyHappiness(-1f);
		// An unhappy fighter makes team comms available, and the badge stays after the menu is
		// shown again.
		menu.ShowTeamCommunications();
		Flow.ShowScreen(EScreen.MONTH_END_MAIN_SCREEN);
		Assert.True(menu.m_TeamComms.m_Button.interactable);
		Assert.True(menu.m_TeamCommsBadge.activeSelf);

		m_Scene.Settle();
		// Next clears the month's reports and outgoings. With no fight this month it goes to main.
		Click("Next");
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
		Assert.Empty(PlayerData.FighterReports);
		Assert.Empty(PlayerData.MonthlyOutgoings);

		// A booking in the current month (January 2015) sends Next to upcoming events instead of
		// main.
		PlayerData.Raw.AddBoutAgreement(new BoutAgreement(fighter.Fighter.ID, 0, 0, 1, 2015, ECardPlacement.MainCard, 0, "GBR", 0, 0, 0));
		Flow.ShowScreen(EScreen.MONTH_END_MAIN_SCREEN);
		m_Scene.Settle();
		Click("Next");
		Assert.Equal(EScreen.UPCOMING_EVENTS, Flow.m_CurrentScreen);
	}

	[Fact]
	public void LosingMoneyBadgeShowsOnlyWhenIncomeIsBelowCosts()
	{
		NewCareer();
		PlayerData.Earn(EIncomeReason.WatchedVideo, 100);
		// Earning 800 exactly covers this career's monthly costs, so the badge stays off. One more
		// unit spent puts income below costs and turns it on.
		PlayerData.Earn(EIncomeReason.LikedFacebook, 700);
		Flow.ShowScreen(EScreen.MONTH_END_MAIN_SCREEN);
		Assert.False(Screen<MonthEndMainScreen>(EScreen.MONTH_END_MAIN_SCREEN).m_LosingMoneyBadge.activeSelf);
		PlayerData.Spend(EOutgoingsReason.FighterMedicalSpending, 1);
		Flow.ShowScreen(EScreen.MAIN);
		Flow.ShowScreen(EScreen.MONTH_END_MAIN_SCREEN);
		Assert.True(Screen<MonthEndMainScreen>(EScreen.MONTH_END_MAIN_SCREEN).m_LosingMoneyBadge.activeSelf);
	}

	[Fact]
	public void FighterReportsListEachChangeAndLeadOnToTheFinances()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter();
		// Each report type gives its own line. The injured fighter gets both the
		// return-from-injury line and the months still to go.
		fighter.MonthsOfInjuryRemaining = 2;
		PlayerData.AddFighterReport(fighter.Fighter.ID, new FRRankChange(5, 2));
		PlayerData.AddFighterReport(fighter.Fighter.ID, new FRLeagueChange(0, 1));
		PlayerData.AddFighterReport(fighter.Fighter.ID, new FRStatChange(EFighterStats.Fitness, 50, 52));
		PlayerData.AddCantImproveReport(fighter.Fighter.ID, EFighterStats.StrikingOffensive);
		PlayerData.AddInjuryHealedReport(fighter.Fighter.ID);
		PlayerData.AddFighterReport(fighter.Fighter.ID, EFightResult.KO);
		PlayerFighterInfo banned = AddFighter();
		banned.DrugBanTimeRemaining = 6;
		PlayerData.AddFighterReport(banned.Fighter.ID, EFightResult.Decision);
		Flow.ShowScreen(EScreen.MONTH_END_BULLET_POINTS);
		m_Scene.Settle();
		string list = m_Scene.Describe();
		// The reports are headed with December, the month just ended, while the career is in
		// January.
		Assert.Contains("Fighter reports: December", list);
		Assert.Contains(fighter.NameFull + " (injured)", list);
		Assert.Contains("Ready to return from injury", list);
		Assert.Contains("Injured for 2 months", list);
		Assert.Contains(banned.NameFull + " (banned)\n  Banned for 6 months", list);
		Assert.Contains("Rank: #5 to #2 in the Local Circuit", list);
		Assert.Contains("Moved from the Local Circuit to the Regional Fight Club", list);
		Assert.Contains("Striking can't improve any more", list);
		Assert.Contains("Fitness +2", list);
		// Next leads on to the finances. Back returns to the month-end menu the list was opened
		// from.
		Click("Next");
		Assert.Equal(EScreen.END_OF_MONTH, Flow.m_CurrentScreen);

		Flow.ShowScreen(EScreen.MONTH_END_MAIN_SCREEN);
		Flow.ShowScreen(EScreen.MONTH_END_BULLET_POINTS);
		m_Scene.Settle();
		Click("Back");
		Assert.Equal(EScreen.MONTH_END_MAIN_SCREEN, Flow.m_CurrentScreen);
	}

	[Fact]
	public void MonthlyFinancesAndCostsShowTheMonthsMoney()
	{
		NewCareer();
		PlayerData.Raw.TakeOutLoan(10000, 1000);
		Flow.ShowScreen(EScreen.END_OF_MONTH);
		m_Scene.Settle();
		string finances = m_Scene.Describe();
		Assert.Contains("[list]", finances);
		// Income is the 10,000 loan plus 200 more, giving a total of 10,200. The gym line is the
		// month's 1,000 cost.
		Assert.Contains("Gym: $1,000", finances);
		Assert.Contains("Loan: $10,000", finances);
		Assert.Contains("Total income: $10,200", finances);
		Click("Next");
		Assert.Equal(EScreen.MONTH_END_MAIN_SCREEN, Flow.m_CurrentScreen);
		Assert.DoesNotContain("[list]", m_Scene.Describe());
		Flow.ShowScreen(EScreen.END_OF_MONTH);
		m_Scene.Settle();
		Click("Back");

		// Monthly costs opened from credits keeps credits as its Back target. 10,200 income less
		// the 1,000 cost gives $9,200 this month.
		Flow.ShowScreen(EScreen.CREDITS);
		Flow.ShowMonthlyCosts();
		m_Scene.Settle();
		Assert.Contains("Balance this month: $9,200", m_Scene.Describe());
		Click("Back");
		Assert.Equal(EScreen.CREDITS, Flow.m_CurrentScreen);
	}
}

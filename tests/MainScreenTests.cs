using UnityEngine;
using Xunit;

public class MainScreenTests : SceneTest
{
	/// <summary>
	/// The main screen's component, so tests can read its badges, lists and tickers directly.
	/// </summary>
	private MainScreen Main { get { return Screen<MainScreen>(EScreen.MAIN); } }

	/// <summary>A local fight this month for the fighter.</summary>
	private BoutAgreement BookFight(PlayerFighterInfo fighter, int league = 0)
	{
		// Booked for the current month and year, so the main footer treats it as this month's
		// fight.
		BoutAgreement bout = new BoutAgreement(fighter.Fighter.ID, 0, league, PlayerData.Month, PlayerData.Year, ECardPlacement.MainCard, 0, "GBR", 100, 100, 100);
		PlayerData.Raw.AddBoutAgreement(bout);
		return bout;
	}

	/// <summary>
	/// Refreshes the main screen and settles the scene so that its text and buttons are up to date
	/// before a test reads or clicks them.
	/// </summary>
	private void Refresh()
	{
		Flow.RefreshMainScreen();
		m_Scene.Settle();
	}

	[Fact]
	public void MainScreenShowsTheDateReputationHeaderAndBadges()
	{
		NewCareer();
		AddFighter();
		Refresh();
		string screen = m_Scene.Describe();
		Assert.Contains("[screen MAIN]\n  January 2015\n", screen);
		Assert.Contains("<10%>", screen);
		Assert.Contains("[header]\n  $25,000\n  January 2015", screen);
		// With no fights booked, the booked-fights button is shown but disabled, while the gym,
		// training and fighters buttons carry badges.
		Assert.Contains("<m_BookedFights> (disabled)", screen);
		Assert.True(Main.m_GymButtonBadge.activeSelf);
		Assert.True(Main.m_TrainingButtonBadge.activeSelf);
		Assert.True(Main.m_FightersButtonBadge.activeSelf);
		Assert.Equal(1, Main.m_FightersList.m_ContentHolder.transform.childCount);
		Assert.False(Main.m_EndGameWarningTicker.activeSelf);

		PlayerData.Raw.BankBalance = -50000;
		PlayerData.Raw.Month = 11;
		// Clearing the show animation and leaving and coming back to the screen rebuilds it. The
		// November date at -50,000 then brings up the end-game ticker.
		Main.m_ShowAnim = string.Empty;
		Flow.ShowScreen(EScreen.CREDITS);
		Flow.ShowScreen(EScreen.MAIN);
		Assert.True(Main.m_EndGameWarningTicker.activeSelf);
		Assert.Contains("[screen MAIN]\n  November 2015\n", m_Scene.Describe());
	}

	[Fact]
	public void FooterOffersDilemmaThenTakeFightThenBookingThenNextMonth()
	{
		NewCareer();
		Refresh();
		Assert.Contains("<Next month>", m_Scene.Describe());

		PlayerFighterInfo fighter = AddFighter();
		Refresh();
		// An unbooked fighter puts "Book a fight" in the footer. Booking a bout this month and
		// setting the chance of missing weight to 0 turns the footer into "Take fight".
		Click("Book a fight");
		Assert.Equal(EScreen.FIGHT_OFFERS, Flow.m_CurrentScreen);

		Flow.ShowScreen(EScreen.MAIN);
		BookFight(fighter);
		fighter.MissWeightChance = 0f;
		Refresh();
		Assert.Contains("<Take fight>", m_Scene.Describe());

		// An active dilemma comes before the fight. Once Confirm clears it, the fight button comes
		// back.
		PlayerData.EventManager.PossiblyPickADilemma(true);
		Refresh();
		Click("Dilemma");
		Assert.Equal(EScreen.DILEMMA, Flow.m_CurrentScreen);
		Click("Confirm");
		Assert.Null(PlayerData.EventManager.ActiveDilemma);

		Click("Take fight");
		Click("m_Button");
		Assert.Equal(EScreen.FIGHT_TALE_OF_TAPE, Flow.m_CurrentScreen);
	}

	[Fact]
	public void NextMonthInJanuaryAsksAboutAdsOnceThenShowsTheSponsorAndTheFinances()
	{
		NewCareer();
		PlayerData.Raw.Month = 12;
		Refresh();
		// Ending December rolls the career over to January 2016. The ads question is asked before
		// the sponsor message, and only once, as the SeenAdsPop preference records.
		Click("Next month");
		Assert.Equal(1, PlayerData.Month);
		Assert.Equal(2016, PlayerData.Year);
		Assert.Contains("Remove the ads for $1.99?", m_Scene.Describe());
		Click("No");
		Assert.Contains("[sponsor message]", m_Scene.Describe());
		// While the sponsor message is up, the Next month button can't be clicked.
		Assert.False(m_Scene.Click("Next month"));
		int ads = UnityAdsWrapper.AdsShown;
		Click("m_Button");
		Assert.Equal(ads + 1, UnityAdsWrapper.AdsShown);
		Assert.Equal(EScreen.END_OF_MONTH, Flow.m_CurrentScreen);
		Assert.Equal(1, PlayerPrefs.GetInt("SeenAdsPop", 0));

		// Saved before the ad: a new run starts in the advanced month.
		StartScene();
		Assert.Equal(1, PlayerData.Month);
	}

	[Fact]
	public void NextMonthWithReportsShowsTheFighterReportsAndAGameOverStopsTheFlow()
	{
		NewCareer();
		// A fighter added this way produces month-end reports, so the month goes to the
		// bullet-point reports screen instead of the finances.
		AddFighter(0, 0);
		PlayerData.Raw.Month = 3;
		Refresh();
		Click("Next month");
		Assert.Equal(EScreen.MONTH_END_BULLET_POINTS, Flow.m_CurrentScreen);

		// December at -100,000: ending the month reaches January's bankruptcy check and stops at
		// game over.
		PlayerData.Raw.Month = 12;
		PlayerData.Raw.BankBalance = -100000;
		Flow.ShowScreen(EScreen.MAIN);
		Click("Next month");
		Assert.Equal(EScreen.GAME_OVER, Flow.m_CurrentScreen);
		Assert.True(PlayerData.GameOver);
	}

	[Fact]
	public void BuyingRemoveAdsIsUnpaidSoTheSponsorVideoStillPlays()
	{
		NewCareer();
		PlayerData.Raw.Month = 4;
		Refresh();
		Click("Next month");
		// Saying yes starts the remove-ads purchase. Completing it throws, so the product stays
		// unbought and the sponsor video still plays.
		Click("Yes");
		Assert.False(IAP.IsProductPurchased(ref IAP.REMOVE_ADS_IAP));
		Assert.Throws<System.ArgumentException>(() => m_Scene.Call("UM_InAppPurchaseManager.CompletePurchase", new[] { IAP.REMOVE_ADS_IAP }));
		Assert.False(IAP.IsProductPurchased(ref IAP.REMOVE_ADS_IAP));
		Assert.Contains("[sponsor message]", m_Scene.Describe());
		Click("m_Button");
		Assert.Equal(EScreen.END_OF_MONTH, Flow.m_CurrentScreen);
	}

	[Fact]
	public void TakingAFightInAnotherLeagueGoesByThePosterAndTheSponsorToTheWeighIn()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter(1);
		BookFight(fighter, 1);
		// Missing weight is certain here: the chance is 1 and the balance value is raised to 2.
		// The weigh-in therefore leads to the missed-weight screen.
		fighter.MissWeightChance = 1f;
		SetBalance("PEDMissWeightHighChance", 2f);
		Refresh();
		// A fight in another league goes through the event poster, plays the fight intro music,
		// and shows the league's sponsor before the weigh-in.
		Click("Take fight");
		Assert.Equal(EScreen.EVENT_POSTER_SCREEN, Flow.m_CurrentScreen);
		Assert.Equal(MusicManager.TrackName.FIGHT_INTRO, MusicManager.Instance.CurrentTrack);

		int interstitials = AdMobWrapper.InterstitialsShown;
		Click("Take fight");
		Assert.Contains("[sponsor message]\n  RFC 1", m_Scene.Describe());
		Click("m_Button");
		Assert.Equal(interstitials + 1, AdMobWrapper.InterstitialsShown);
		Assert.Equal(EScreen.MISSED_WEIGHT_SCREEN, Flow.m_CurrentScreen);
		Assert.Equal(1, fighter.MissedWeight);
	}

	[Fact]
	public void AfterAYearOfPlayTheRatingPromptAsksOnceAndYesOpensTheStore()
	{
		NewCareer();
		// In 2016 the main screen asks for a rating. Yes opens the store, and the prompt is not
		// shown again.
		PlayerData.Raw.Year = 2016;
		Flow.ShowScreen(EScreen.CREDITS);
		Flow.ShowScreen(EScreen.MAIN);
		m_Scene.Settle();
		Click("Yes");
		Assert.Equal(RatingModal.STORE_URL, Application.OpenedURLs[Application.OpenedURLs.Count - 1]);
		Flow.ShowScreen(EScreen.CREDITS);
		Flow.ShowScreen(EScreen.MAIN);
		m_Scene.Settle();
		Assert.False(ModalWindow.Showing);
	}

	[Fact]
	public void TutorialStagesLimitTheButtonsAndTheFinishedTutorialNudgesOnce()
	{
		NewCareer(false);
		string intro = m_Scene.Describe();
		// At the intro stage the gym button is disabled and the footer offers only Options.
		Assert.Contains("<m_Gym> (disabled)", intro);
		Assert.Contains("[footer]\n  <Options>\n", intro);
		Assert.DoesNotContain("<Next month>", intro);

		while (TutorialManager.Stage != TutorialStage.HireCoach_AdvanceMonth)
		{
			TutorialManager.Advance();
		}
		Flow.ShowScreen(EScreen.CREDITS);
		Flow.ShowScreen(EScreen.MAIN);
		m_Scene.Settle();
		// At HireCoach_AdvanceMonth, Next month moves the tutorial on to its advancing stage.
		Click("Next month");
		Assert.Equal(TutorialStage.HireCoach_AdvancingMonth, TutorialManager.Stage);

		TutorialManager.Advance();
		Flow.ShowScreen(EScreen.MAIN);
		m_Scene.Settle();
		// The update notes are shown over the main screen in place of the ordinary modal. Hiding
		// them marks them as seen.
		Assert.True(UpdateNotesModal.Instance.Visible);
		Assert.False(ModalWindow.Instance.m_ModalCanvas.enabled);
		UpdateNotesModal.Instance.Hide();
		Assert.False(PlayerData.NeedsToShowUpdateNotes);
	}
}

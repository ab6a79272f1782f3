/*
 * Drives screen changes through Flow and reads the scene's text description to check what each
 * screen shows. Covers starting a new career, loading a save into the main or game-over screen,
 * screen helpers that hand their data to a screen, and the screen remembered for the Back button.
 * Also covers help and tutorial text, and starting again from game over with extra money.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FlowTests : SceneTest
{
	[Fact]
	public void NewCareerFromTheStartScreenIsSavedAndShowsMain()
	{
		// Passing false starts the career at the tutorial intro stage, and the new career is saved
		// at once.
		NewCareer(false);
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
		Assert.Equal("Test Gym", PlayerData.GymName);
		Assert.Equal(25000, PlayerData.BankBalance);
		// Five leagues with generated rankings and three gym prospects are created when the career
		// starts.
		Assert.Equal(5, PlayerData.Raw.Leagues.Length);
		Assert.Equal(3, PlayerData.Raw.GymSettings.Prospects.Count);
		Assert.Equal(TutorialStage.Intro, TutorialManager.Stage);
		Assert.True(PlayerData.HasExistingGame());
		Assert.Contains("$25,000", m_Scene.Describe());
	}

	[Fact]
	public void StartWithASaveLoadsItAndShowsMainOrTheGameOver()
	{
		NewCareer();
		PlayerData.EndOfMonth();
		PlayerData.Save();

		// Reloading restores the saved February career. A loaded game always has the tutorial
		// finished.
		StartScene();
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
		Assert.Equal(2, PlayerData.Month);
		Assert.Equal(TutorialStage.FINISHED, TutorialManager.Stage);
		Assert.Contains("February 2015", m_Scene.Describe());

		PlayerData.GameOver = true;
		PlayerData.Save();
		StartScene();
		Assert.Equal(EScreen.GAME_OVER, Flow.m_CurrentScreen);

		// Starting directly on a screen shows January 2015 and not the saved February.
		StartScene(EScreen.MAIN);
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
		Assert.Contains("[screen MAIN]\n  January 2015\n", m_Scene.Describe());
		Assert.Contains("[footer]\n  <Options>", m_Scene.Describe());
		// The second argument leaves no saved game, so the start screen is shown.
		StartScene(EScreen.NONE, true);
		Assert.Equal(EScreen.PLAYER_START, Flow.m_CurrentScreen);
		Assert.False(PlayerData.HasExistingGame());
	}

	[Fact]
	public void AScreenHelperHandsItsDataToItsScreen()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter();
		Flow.ShowFighterDetailsScreen(fighter, false);
		Assert.Equal(EScreen.FIGHTER_DETAILS, Flow.m_CurrentScreen);
		Assert.Contains(fighter.NameFull, m_Scene.Describe());

		// Fight offers fill in over time, so the scene is settled before its text is read.
		Flow.ShowFightOffers(fighter);
		m_Scene.Settle();
		Assert.Equal(EScreen.FIGHT_OFFERS, Flow.m_CurrentScreen);
		Assert.Contains("Main", m_Scene.Describe());
	}

	[Fact]
	public void InvestmentAndMonthlyCostsKeepTheScreenToReturnTo()
	{
		NewCareer(false);
		// During the tutorial intro the investment screen can't be opened, so the main screen
		// stays.
		Flow.ShowInvestmentScreen();
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);

		while (TutorialManager.Stage < TutorialStage.SponsorFighter_Main)
		{
			TutorialManager.Advance();
		}
		Flow.ShowMonthlyCosts();
		Flow.ShowInvestmentScreen();
		// Opening investment from monthly costs still records MAIN as the screen to go back to.
		// Chaining the two screens never makes either one the other's Back target.
		Assert.Equal(EScreen.MAIN, Screen<InvestmentScreen>(EScreen.INVESTMENT_SCREEN).ScreenReplaced);
		Flow.ShowMonthlyCosts();
		Assert.Equal(EScreen.MAIN, Screen<MonthlyCostsScreen>(EScreen.MONTHLY_COSTS_SCREEN).ScreenReplaced);
		// Neither helper replaces the loan screen while it is showing, so the loan screen stays
		// current.
		Flow.ShowLoanScreen(false);
		Flow.ShowInvestmentScreen();
		Flow.ShowMonthlyCosts();
		Assert.Equal(EScreen.LOAN_SCREEN, Flow.m_CurrentScreen);

		Flow.ShowScreen(EScreen.MONTHLY_COSTS_SCREEN);
		m_Scene.Settle();
		// Back from a monthly costs screen shown through ShowScreen returns to the main screen.
		Click("Back");
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
	}

	[Fact]
	public void HelpAndTutorialTextAnswerForTheCurrentScreen()
	{
		NewCareer(false);
		Assert.Equal("MAIN", Flow.GetTutorialString(EScreen.MAIN));
		Assert.True(Flow.ShowHelpButton());
		Assert.False(Flow.ShowScreenshotButton());
		Assert.Equal(string.Empty, Flow.GetCurrentShareScreenshotText());
		Assert.Contains("Welcome to your gym.", m_Scene.Describe());

		// The help panel holds text for the current screen, and Confirm closes it.
		Flow.ShowHelp();
		m_Scene.Settle();
		Assert.Contains("[help]\n  Your gym: your fighters and coaches", m_Scene.Describe());
		Click("Confirm");
		Assert.DoesNotContain("[help]", m_Scene.Describe());
		// The credits screen has no help, and the shared help button object is hidden to match.
		Flow.ShowScreen(EScreen.CREDITS);
		Assert.False(Flow.ShowHelpButton());
		Assert.False(HelpButtonControl.Instance.m_HelpButton.gameObject.activeSelf);
	}

	[Fact]
	public void NewGameFromGameOverClearsTheCareerAndShowsTheStartScreenWithTheBoost()
	{
		NewCareer();
		Flow.ShowScreen(EScreen.GAME_OVER);
		ScreenBaseComponent gameOver = Flow.FindScreenBaseForScreen(EScreen.GAME_OVER);
		// The boost is added to the starting money: 25,000 + 5,000 = 30,000. The old career is
		// removed and the game-over canvas is turned off.
		Flow.ShowPlayerStartScreen(5000);
		m_Scene.Settle();
		Assert.Equal(EScreen.PLAYER_START, Flow.m_CurrentScreen);
		Assert.False(gameOver.GetComponent<Canvas>().enabled);
		Assert.False(PlayerData.HasExistingGame());
		Assert.Contains("Starting money: $30,000", m_Scene.Describe());
		m_Scene.Call("PlayerStartScreen.StartNewCareer", new[] { "Again" });
		Assert.Equal(30000, PlayerData.BankBalance);
	}
}

/*
 * Exercises the injury and missed-weight screens that follow a fight. Each test drives the game's
 * flow directly, settles the scene, reads its described text and clicks buttons by their labels.
 * Every test starts a new career with one fighter, and all but the opponent test also book a bout
 * against opponent 0 in the player's data. The money assertions start from 25000: a $500 treatment
 * leaves 24500, while an untreated or perk-paid injury leaves 25000.
 */
using System.Collections.Generic;
using Xunit;

public class AftermathTests : SceneTest
{
	private PlayerFighterInfo m_Fighter;
	private BoutAgreement m_Bout;

	/// <summary>
	/// Sets up a fresh career with one fighter in the given league. It also adds a bout agreement
	/// to the player's data, which the first test expects the injury flow to clear from the booked
	/// fights.
	/// </summary>
	private void FighterWithFight(int league = 0)
	{
		NewCareer();
		m_Fighter = AddFighter(league);
		m_Bout = new BoutAgreement(m_Fighter.Fighter.ID, 0, league, 1, 2015, ECardPlacement.MainCard, 0, "GBR", 0, 0, 0);
		PlayerData.Raw.AddBoutAgreement(m_Bout);
	}

	private InjuryScreen Injury { get { return Screen<InjuryScreen>(EScreen.INJURY); } }

	[Fact]
	public void ShortInjuryOffersTwoTreatmentsAndTheChosenOneIsAppliedAndPaid()
	{
		FighterWithFight();
		Flow.ShowInjuryScreen(m_Bout, EInjuryBand.Short);
		m_Scene.Settle();
		string screen = m_Scene.Describe();
		Assert.Contains("<No treatment>", screen);
		Assert.Contains("<Treatment ($500)>", screen);
		Assert.DoesNotContain("Specialist", screen);

		Click("Treatment ($500)");
		// Choosing the second of the two options gives index 1, and that option cuts the time out
		// to 0 months.
		Assert.Equal(1, Injury.m_TreatmentOptionsTwoOnly.m_CurrentSelected);
		Assert.Equal("0 months", Injury.m_ReducedTimeOut.text);
		Click("Confirm");
		Assert.Equal(24500, PlayerData.BankBalance);
		Assert.Equal(0, m_Fighter.MonthsOfInjuryRemaining);
		Assert.Empty(PlayerData.Raw.BookedFights);
		Assert.Equal(EScreen.FIGHT_OFFERS, Flow.m_CurrentScreen);
	}

	[Fact]
	public void UntreatedInjuryKeepsTheFighterOutAndReturnsToMain()
	{
		FighterWithFight();
		Flow.ShowInjuryScreen(m_Bout, EInjuryBand.Medium);
		m_Scene.Settle();
		Assert.True(Injury.m_TreatmentOptions.gameObject.activeSelf);
		Assert.Contains("<Specialist ($2000)>", m_Scene.Describe());
		Click("Confirm");
		// InRange is inclusive, so any value from 3 to 5 months passes; the test checks only the
		// range, not an exact length.
		Assert.InRange(m_Fighter.MonthsOfInjuryRemaining, 3, 5);
		Assert.Contains("can't take fights until", m_Scene.Describe());
		Click("Confirm");
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
		Assert.Equal(MusicManager.TrackName.MAIN_MENU, MusicManager.Instance.CurrentTrack);
		Assert.Equal(25000, PlayerData.BankBalance);
	}

	[Fact]
	public void MinimumInjuryHasNoOptionsAndTheMedicalPerkPaysForTreatment()
	{
		FighterWithFight();
		Flow.ShowInjuryScreen(m_Bout, EInjuryBand.Minimum);
		Assert.False(Injury.m_TreatmentOptions.gameObject.activeSelf);
		Assert.False(Injury.m_TreatmentOptionsTwoOnly.gameObject.activeSelf);

		// With perk 1, the medium-band screen preselects option 2 and reports the perk paying the
		// $2,000, so confirming leaves the balance at 25000.
		m_Fighter.Perks.Add(1);
		Flow.ShowScreen(EScreen.MAIN);
		Flow.ShowInjuryScreen(m_Bout, EInjuryBand.Medium);
		m_Scene.Settle();
		Assert.Equal(2, Injury.m_TreatmentOptions.m_CurrentSelected);
		Assert.Contains("pays $2,000 to treat", m_Scene.Describe());
		Click("Confirm");
		Assert.Equal(25000, PlayerData.BankBalance);
	}

	[Fact]
	public void LongInjuryLowersTheRetiralAgeAndReleasingAsksFirst()
	{
		FighterWithFight();
		// This test and the next pin the long band's release chance to opposite extremes, -1 and
		// 1. Here the fighter is expected to stay and lose a year of retiral age; in the next test
		// the career is expected to end.
		SetBalance("InjuryLength_LongBandChanceOfPlayerReleaseOnScreen", -1f);
		int retiralAge = m_Fighter.RetiralAge;
		Flow.ShowInjuryScreen(m_Bout, EInjuryBand.Long);
		m_Scene.Settle();
		Click("Confirm");
		Assert.Equal(retiralAge - 1, m_Fighter.RetiralAge);

		Click("Confirm");
		Flow.ShowInjuryScreen(m_Bout, EInjuryBand.Short);
		Injury.ReleaseFighterQuery();
		m_Scene.Settle();
		Assert.Contains("Release " + m_Fighter.NameFull, m_Scene.Describe());
		Click("Yes");
		Assert.Empty(PlayerData.Fighters);
		Assert.Equal(EScreen.MAIN, Flow.m_CurrentScreen);
	}

	[Fact]
	public void ALongInjuryThatEndsTheCareerReleasesTheFighter()
	{
		FighterWithFight();
		SetBalance("InjuryLength_LongBandChanceOfPlayerReleaseOnScreen", 1f);
		Flow.ShowInjuryScreen(m_Bout, EInjuryBand.Long);
		m_Scene.Settle();
		Assert.Contains(m_Fighter.IsFemaleFighter() ? "ends her career" : "ends his career", m_Scene.Describe());
		Click("Confirm");
		Assert.Empty(PlayerData.Fighters);
	}

	[Fact]
	public void PlayersFighterMissingWeightCountsTheMissAndGoesOnToTheTaleOfTheTape()
	{
		FighterWithFight(2);
		// Showing the screen for the player's own fighter (true) is what counts the miss:
		// MissedWeight goes from 0 to 1 before any button is clicked.
		Flow.ShowMissedWeightScreen(m_Bout, true);
		m_Scene.Settle();
		string screen = m_Scene.Describe();
		Assert.Equal(1, m_Fighter.MissedWeight);
		Assert.Contains("Missed weight", screen);
		Assert.Contains("Test Gym", screen);
		Assert.Contains("league reputation", screen);
		Assert.Contains("loses 0.0% of", screen);
		string share = Flow.GetCurrentShareScreenshotText();
		Assert.Contains(m_Fighter.Fighter.Surname + " missed weight at the NFC!", share);
		Assert.DoesNotContain(m_Fighter.Fighter.Forename, share);
		Click("Next");
		Assert.Equal(EScreen.FIGHT_TALE_OF_TAPE, Flow.m_CurrentScreen);
	}

	[Fact]
	public void OpponentMissingWeightUsesTheLeaguesFighter()
	{
		NewCareer();
		m_Fighter = AddFighter(1);
		// The opponent is the league's rank-0 fighter in the player's weight class, fetched here
		// so that its forename, nickname and surname can be matched in the forfeit line.
		uint opponentID = PlayerData.Raw.GetLeague(1).GetFighterIDForRank(0, m_Fighter.Fighter.WeightClass);
		Fighter opponent = PlayerData.GetNonPlayerFighter(opponentID, 1, m_Fighter.Fighter.WeightClass);
		// This bout is never added to the player's data; the screen is shown from the agreement
		// alone.
		m_Bout = new BoutAgreement(m_Fighter.Fighter.ID, opponentID, 1, 1, 2015, ECardPlacement.MainCard, 0, "GBR", 0, 0, 0);
		// false marks the opponent as the fighter who missed, so the player's fighter keeps a
		// MissedWeight of 0.
		Flow.ShowMissedWeightScreen(m_Bout, false);
		m_Scene.Settle();
		string screen = m_Scene.Describe();
		Assert.Contains("Opponent missed weight", screen);
		Assert.Contains(opponent.Forename + " '" + opponent.Nickname + "' " + opponent.Surname + " forfeits", screen);
		Assert.Equal(0, m_Fighter.MissedWeight);
	}
}

/*
 * Drives a player fighter through contract limits, rank tracking, sponsorship, injury, drug bans,
 * career goals and retirement. Each test starts a new career, adds one fighter with
 * SceneTest.AddFighter and checks both the fighter's own state and the shared player data it
 * updates, such as reports, objectives, gym reputation and the tweet feed.
 */
using Xunit;

public class PlayerFighterTests : SceneTest
{
	[Fact]
	public void ContractCeilingFollowsGreedAndTheHighestTier()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter();
		fighter.Greed = 0f;
		fighter.UnlockTier(4);
		fighter.SetLeague(5, 4, 100, 200, 400, null);
		Assert.Equal(39, fighter.MaxContractPercentage);
		fighter.Greed = 1f;
		// Greed is raised and the fighter moved to league 0; the ceiling of 21 asserted next is
		// the one the delta below is measured against.
		fighter.SetLeague(0, 4, 100, 200, 400, null);
		Assert.Equal(21, fighter.MaxContractPercentage);

		float delta;
		fighter.ContractPercentage = 25;
		// The requested 25 is above the ceiling of 21, so the fighter is unhappy and the delta
		// comes out as 21 - 25 = -4.
		Assert.False(fighter.IsHappyWithContractPercentage(out delta));
		Assert.Equal(-4f, delta);
		Assert.True(PlayerData.Raw.Objectives.IsTierUnlocked(4));
	}

	[Fact]
	public void PlayerFighterTracksRanksSponsorsInjuriesBansAndTiers()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter(1);
		// The reports are cleared so that index 0 below can only be the report this rank update
		// creates.
		PlayerData.FighterReports.Clear();
		fighter.UpdateRankForTracking();
		Assert.Equal(9, fighter.Rank);
		Assert.Equal(9, PlayerData.FighterReports[0].RankChange.NewRank);
		Assert.Equal(9, fighter.HighestRankDuringContractPeriod);

		fighter.SetSponsor(1, 1);
		Assert.Equal(800, fighter.GetSponsorPay(ECardPlacement.MainEvent));
		Assert.Equal(0.55f, fighter.Popularity, 3);
		Assert.Contains("Proud to be sponsored!", TweetHelpers.Feed[TweetHelpers.Feed.Count - 1]);
		// SetSponsor was given 1 as its second argument, and a single decrement already leaves the
		// fighter with no sponsor.
		fighter.DecrementNumSponsorFightsRemaining();
		Assert.Equal("SponsorNone", fighter.GetSponsorName());
		// With the sponsor gone, the main-event win fee matches the last fee AddFighter passes to
		// SetLeague.
		Assert.Equal(400, fighter.GetWinFee(ECardPlacement.MainEvent));

		fighter.MonthsOfInjuryRemaining = 1;
		// One remaining month runs out on this update, so the fighter is flagged as returning but
		// still cannot take fights.
		fighter.UpdateInjuryTimeRemaining();
		Assert.True(fighter.ReturningFromInjury);
		Assert.False(fighter.CanTakeFights);
		Assert.True(PlayerData.FighterReports[0].ReadyToReturnFromInjury);
		fighter.DrugBanTimeRemaining = 2;
		fighter.UpdateDrugBanRemaining();
		Assert.True(fighter.DrugBanned);
		Assert.True(fighter.Happiness < 0.5f);

		// The loop sets leagues 1 to 5 in turn (tier 0 gives league 1, tier 4 gives league 5) and
		// records one win in each, which completes the every-tier objective.
		for (int tier = 0; tier < 5; ++tier)
		{
			fighter.CurrentLeague = tier + 1;
			fighter.RecordWinForTier();
		}
		Assert.True(PlayerData.Raw.Objectives.IsComplete(EObjective.WonInEveryTier));
	}

	[Fact]
	public void ReachingACareerGoalGivesItsRewardsOnce()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter();
		// Goals are regenerated until the knockout goal comes up, so the rest of the test depends
		// on the generator reaching it.
		while (fighter.CareerGoal.CareerGoal != ECareerGoals.NumKnockouts)
		{
			fighter.CareerGoal.GenerateCareerGoal();
		}
		fighter.Fighter.Stats.ReduceStat(EFighterStats.StrikingOffensive, 1f);
		fighter.Fighter.Stats.ImproveStat(EFighterStats.StrikingOffensive, 0.3f, 1f);
		int striking = fighter.Fighter.GetStatForUI(EFighterStats.StrikingOffensive);
		float reputation = PlayerData.GetGymReputation();
		fighter.SetSponsor(1, 5);
		float popularity = fighter.Popularity;
		// Exactly Target1 knockout wins are recorded, and the goal must stay unachieved until the
		// last of them.
		for (int i = 0; i < fighter.CareerGoal.Target1; ++i)
		{
			Assert.False(fighter.CareerGoal.Achieved);
			fighter.History.RecordFight(1, true, EFightResult.KO);
			fighter.CheckCareerGoalsStats();
		}
		Assert.True(fighter.CareerGoal.Achieved);
		Assert.Equal(striking + 2, fighter.Fighter.GetStatForUI(EFighterStats.StrikingOffensive));
		Assert.Equal(reputation + 0.02f, PlayerData.GetGymReputation(), 4);
		Assert.Equal(popularity + 0.05f, fighter.Popularity, 4);
		// A second check after the goal is met must not grant the stat reward again.
		fighter.CheckCareerGoalsStats();
		Assert.Equal(striking + 2, fighter.Fighter.GetStatForUI(EFighterStats.StrikingOffensive));
		m_Scene.Settle();
		Assert.Contains("has reached a career goal: win " + fighter.CareerGoal.Target1 + " fights by knockout", m_Scene.Describe());
	}

	[Fact]
	public void FighterRetiresWhenOldEnoughAfterEnoughFightsAndRollsForWeightAndDrugs()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter();
		fighter.RetiralAge = fighter.Fighter.Age;
		Assert.False(fighter.ShouldRetire());
		for (int i = 0; i < 10; ++i)
		{
			fighter.History.RecordFight(1, false, EFightResult.Decision);
		}
		Assert.True(fighter.ShouldRetire());
		// The month argument always differs from the fighter's birth month, and the empty roster
		// afterwards shows that this age update removed the retiring fighter.
		PlayerData.Raw.GymSettings.UpdateFighterAges(fighter.Fighter.BirthMonth == 1 ? 2 : 1);
		Assert.Empty(PlayerData.Fighters);

		fighter.MissWeightChance = 0.1f;
		fighter.PEDChance = 0.1f;
		Assert.False(fighter.WillMissWeight());
		Assert.False(fighter.WillFailDrugTest());
	}
}

/*
 * Tests how the generated leagues rank, fill, strip and reinstate titles, and move fighters as
 * they win, lose, get banned or retire, all through the raw career store. Also tests fight offers
 * and bookings. Each league keeps ten fighters per weight class. Removing a fighter refills the
 * slot, and a non-player fighter who is pushed out goes to the retired list. Ranks count from 0,
 * where 0 is the champion, and -1 means not ranked in that league.
 */
using System.Collections.Generic;
using Xunit;

public class LeagueTests : SceneTest
{
	private PlayerDataRaw Raw { get { return PlayerData.Raw; } }

	/// <summary>
	/// The career's first weight class, which is the one the ranking assertions use.
	/// </summary>
	private WeightClassEnums WC { get { return Raw.WeightClasses[0]; } }

	[Fact]
	public void LeaguesAreGeneratedRankedAndKeepTheirTitles()
	{
		NewCareer();
		League league = Raw.GetLeague(3);
		Assert.Equal(10, league.GetNumberOfFightersInLeague(WC));
		// The local league has no rankings in the career store, so GetLeague returns null for it.
		Assert.Null(Raw.GetLeague(BalanceDatabase.GetLocalLeagueID()));
		uint champion = league.GetFighterIDForRank(0, WC);
		uint contender = league.GetFighterIDForRank(1, WC);
		Assert.Equal(champion, Raw.GetChampion(3, WC).ID);

		// Stripping the champion moves the contender up to rank 0 as interim champion. Reinstating
		// puts the old champion back at 0 and clears the interim.
		Assert.True(Raw.StripTitleIfChamp(champion, 3, WC));
		Assert.Equal(contender, league.GetFighterIDForRank(0, WC));
		Assert.True(Raw.DoesLeagueHaveInterimChampion(3, WC));
		Raw.ReinstateChamp(champion, 3, WC);
		Assert.Equal(0, Raw.GetRank(champion, 3, WC));
		Assert.False(Raw.DoesLeagueHaveInterimChampion(3, WC));

		Raw.AdjustLeagueReputation(3, 0.5f);
		Assert.Equal(0.5f, Raw.GetLeagueReputation(3));

		// A banned fighter leaves the rankings and is moved to the retired list. The league stays
		// at ten fighters.
		Raw.BanNonPlayerFighter(contender, 3, WC);
		Assert.Equal(-1, Raw.GetRank(contender, 3, WC));
		Assert.Equal(10, league.GetNumberOfFightersInLeague(WC));
		Assert.NotNull(Raw.GetRetiredNonPlayerFighter(contender));

		// Replacing a weight class carries its ten ranked fighters over to the new class.
		Raw.ReplaceWeightClassWith(WC, WeightClassEnums.Heavyweight);
		Assert.Equal(10, league.GetNumberOfFightersInLeague(WeightClassEnums.Heavyweight));
		Assert.Equal(WeightClassEnums.Heavyweight, Raw.WeightClasses[0]);
	}

	[Fact]
	public void AWinOverAHigherRankTakesTheirPlace()
	{
		NewCareer();
		League league = Raw.GetLeague(1);
		uint third = league.GetFighterIDForRank(2, WC);
		uint sixth = league.GetFighterIDForRank(5, WC);
		// Rank 5 beats rank 2 and takes rank 2, and the loser drops one place to 3. The rematch
		// puts the fighter from index 2 back at 2.
		Raw.AdjustRankingsPostFight(sixth, third, 1, WC);
		Assert.Equal(2, league.GetRank(sixth, WC));
		Assert.Equal(3, league.GetRank(third, WC));
		Raw.AdjustRankingsPostFight(third, sixth, 1, WC);
		Assert.Equal(2, league.GetRank(third, WC));

		Fighter winner = league.GetFighter(third, WC);
		Fighter loser = league.GetFighter(sixth, WC);
		// Recording the event fight stores the winner's rank at that moment (2) along with the
		// result type.
		Raw.RecordEventFight(1, winner, loser, ECardPlacement.MainCard, WC, 3, 2, EFightResult.KO);
		Assert.Equal(2, league.EventPlayerFights[0].WinnerRank);
		Assert.Equal(EFightResult.KO, league.EventPlayerFights[0].ResultType);
	}

	[Fact]
	public void PlayerFightersMoveBetweenLeaguesByTheirRank()
	{
		NewCareer();
		PlayerFighterInfo fighter = AddFighter(1);
		uint id = fighter.Fighter.ID;
		// Joining league 1 puts the player fighter at the bottom, rank index 9. The non-player
		// fighter who is pushed out goes to the retired list.
		Assert.Equal(9, Raw.GetRank(id, 1, WC));
		Assert.Equal(1, Raw.RetiredNonPlayerFighters.Count);

		// Moving up to league 2 removes the fighter from league 1, which is refilled to ten. The
		// fighter enters league 2 at rank 9, and tier 1 is unlocked.
		fighter.SetLeague(2, 4, 100, 200, 400, null);
		Assert.Equal(-1, Raw.GetRank(id, 1, WC));
		Assert.Equal(9, Raw.GetRank(id, 2, WC));
		Assert.Equal(10, Raw.GetLeague(1).GetNumberOfFightersInLeague(WC));
		Assert.True(fighter.HasUnlockedTier(1));

		// After taking rank 3 in league 2, dropping back to league 1 places the fighter at rank 4
		// there.
		Raw.GetLeague(2).AdjustRankingsPostFight(id, Raw.GetLeague(2).GetFighterIDForRank(3, WC), WC);
		fighter.SetLeague(1, 4, 100, 200, 400, null);
		Assert.Equal(4, Raw.GetRank(id, 1, WC));

		// Moving to league 0 takes the fighter out of league 1 entirely, and league 1 is refilled
		// to ten again.
		fighter.SetLeague(0, 4, 100, 200, 400, null);
		Assert.Equal(-1, Raw.GetRank(id, 1, WC));
		Assert.Equal(10, Raw.GetLeague(1).GetNumberOfFightersInLeague(WC));
	}

	[Fact]
	public void RetiringLeagueFightersAreReplaced()
	{
		NewCareer();
		League league = Raw.GetLeague(1);
		// Goes through the ranks from the bottom up so that removing a fighter doesn't move the
		// ranks still to be checked. This clears every fighter aged 33 or over, so only the added
		// fighter can retire at month end.
		for (int rank = league.GetNumberOfFightersInLeague(WC) - 1; rank >= 0; --rank)
		{
			uint id = league.GetFighterIDForRank(rank, WC);
			if (league.GetFighter(id, WC).Age >= 33)
			{
				league.RemoveFighter(id, WC);
			}
		}
		Fighter old = FighterGeneration.GenerateNonPlayerFighter(0, WC, 1f, 0f);
		old.GenerateID();
		league.AddFighter(old, WC);
		int count = league.GetNumberOfFightersInLeague(WC);
		PlayerData.EndOfMonth();
		// The added fighter retires at month end and the slot is refilled to the same count. The
		// retired list ends up empty.
		Assert.Equal(-1, league.GetRank(old.ID, WC));
		Assert.Equal(count, league.GetNumberOfFightersInLeague(WC));
		Assert.Empty(Raw.RetiredNonPlayerFighters);
	}

	[Fact]
	public void FightOffersAndBookings()
	{
		NewCareer(false);
		PlayerFighterInfo local = AddFighter(0);
		while (TutorialManager.Stage != TutorialStage.FightOffers)
		{
			TutorialManager.Advance();
		}
		// At the FightOffers tutorial stage the offers are fixed: two of them, a main event first
		// and a second one in month 2.
		List<FightOffer> tutorial = Raw.GetFightOffers(local, 3);
		Assert.Equal(2, tutorial.Count);
		Assert.Equal(ECardPlacement.MainEvent, tutorial[0].CardPlacement);
		Assert.Equal(2, tutorial[1].Month);

		TutorialManager.Advance();
		List<FightOffer> offers = Raw.GetFightOffers(local, 3);
		Assert.Equal(3, offers.Count);
		// Outside the tutorial there are three offers, sorted by the local comparison.
		Assert.True(FightOffer.CompareFightOffersLocal(offers[0], offers[2]) <= 0);

		PlayerFighterInfo ranked = AddFighter(3);
		List<FightOffer> leagueOffers = Raw.GetFightOffers(ranked, 2);
		// A fighter at rank 9 in league 3 is offered the opponent at rank 8 first.
		Assert.Equal(Raw.GetLeague(3).GetFighterIDForRank(8, ranked.Fighter.WeightClass), leagueOffers[0].OpponentID);

		Raw.AddBoutAgreement(new BoutAgreement(local.Fighter.ID, 0, 0, 3, 2015, ECardPlacement.MainCard, 0, "GBR", 100, 100, 100));
		Raw.AddBoutAgreement(new BoutAgreement(ranked.Fighter.ID, 5, 3, 1, 2015, ECardPlacement.UnderCard, 0, "USA", 0, 0, 0));
		Raw.AddBoutAgreement(new BoutAgreement(local.Fighter.ID, 0, 0, 3, 2015, ECardPlacement.MainEvent, 0, "GBR", 0, 0, 0));
		// The ranked fighter's month 1 bout is the next fight even though it was added second. Of
		// the two month 3 local bouts, the main event is sorted ahead of the main card bout.
		Assert.Equal(ranked.Fighter.ID, PlayerData.GetNextFight().PlayersFighterID);
		Assert.Equal(ECardPlacement.MainEvent, Raw.BookedFights[1].CardPlacement);
		Assert.True(PlayerData.HasFightThisMonth());
		// Only the month 1 bout falls in January, and every fighter has a booking, so no fighter
		// needs booking.
		Assert.Single(PlayerData.GetBookedFightsForMonth());
		Assert.Null(PlayerData.GetFighterWithNoFightThatNeedsBooking());

		// Only the local fighter's bouts can be upgraded, and the main event at index 1 becomes
		// the title fight.
		Raw.UpgradeAnyBookedFightForFighterToTitleFight(local.Fighter.ID);
		Assert.True(Raw.BookedFights[1].IsTitleFight);
		List<EventDateAndLocation> events = new List<EventDateAndLocation>();
		Raw.GetEventDataForLeague(0, ref events);
		Assert.Equal(2, events.Count);
		Assert.True(events[0].IsMainEvent);
		// Half the fee when overheads eat it; else the fighter's cut, 10% held as a float just under 0.1.
		Assert.Equal(100 + 9 + 39, Raw.CalculateMinimumBoutProfitsUntilYearEnd());

		// Popping removes this month's bout. Removing by fighter then clears both local bouts.
		PlayerData.PopBookedFight();
		Assert.False(PlayerData.HasFightThisMonth());
		Raw.RemoveBookedFightFor(local.Fighter.ID);
		Assert.Empty(Raw.BookedFights);
	}
}

/*
 * Keeps, for each weight class, a ranking list of fighter ids and a separate list of the Fighter
 * objects the league owns. The code treats a ranked id with no matching Fighter object as a
 * player's fighter. That is how the simulation, retirements, offers and weight-class swaps tell
 * the two kinds apart. GetDivision creates divisions on demand, so a query on an unseen weight
 * class adds an empty division. A rank is simply a position in the ranking list. Save and Load
 * share one field order, and Load rejects any count outside 0 to 10000.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Random = UnityEngine.Random;

/// <summary>
/// A fight league's divisions: for each weight class an ordered ranking of fighter ids (rank 0 is the
/// champion) holding the player's fighters and the league's own non-player fighters.
/// </summary>
public class League
{
	/// <summary>
	/// m_Ranking and m_Fighters are kept separately. Adding a fighter by id touches only the
	/// ranking, so the ranking can be longer than the fighter list. m_InterimChamp is set when a
	/// champion is stripped.
	/// </summary>
	private class Division
	{
		public WeightClassEnums m_WeightClass;
		public List<uint> m_Ranking = new List<uint>();
		public List<Fighter> m_Fighters = new List<Fighter>();
		public bool m_InterimChamp;

		public Fighter Find(uint id)
		{
			return m_Fighters.Find(f => f.ID == id);
		}
	}

	/// <summary>
	/// The largest count Load accepts. A larger or negative value means the stream is being read at
	/// the wrong offset.
	/// </summary>
	private const int MAX_ENTRIES = 10000;
	/// <summary>
	/// Stays -1 with the parameterless constructor until Load reads the real id.
	/// </summary>
	private int m_FightLeagueID = -1;
	private int m_EventNumber = 1;
	private float m_Reputation;
	private List<Division> m_Divisions = new List<Division>();
	private List<LeagueEventFight> m_EventPlayerFights = new List<LeagueEventFight>();

	public League()
	{
	}

	public League(int fightLeagueID)
	{
		m_FightLeagueID = fightLeagueID;
	}

	public int FightLeagueID { get { return m_FightLeagueID; } }
	public int EventNumber { get { return m_EventNumber; } set { m_EventNumber = value; } }
	public float Reputation { get { return m_Reputation; } set { m_Reputation = value; } }
	public List<LeagueEventFight> EventPlayerFights { get { return m_EventPlayerFights; } }

	/// <summary>
	/// Creates and stores an empty division when none exists, so even read-only calls such as
	/// GetRank or GetFighter can add one. Divisions keep their creation order, and Save writes them
	/// in that order.
	/// </summary>
	private Division GetDivision(WeightClassEnums weight_class)
	{
		Division division = m_Divisions.Find(d => d.m_WeightClass == weight_class);
		if (division == null)
		{
			division = new Division() { m_WeightClass = weight_class };
			m_Divisions.Add(division);
		}
		return division;
	}

	/// <summary>
	/// Going through GetDivision creates each class's empty division, in the set's order.
	/// </summary>
	public void SetUpWeightClassess(WeightClassSet weightClasses)
	{
		for (int i = 0; i < weightClasses.Count; ++i)
		{
			GetDivision(weightClasses[i]);
		}
	}

	/// <summary>The best fighters by level take the top ranks.</summary>
	public void SetUpLeagueWithFighters(ref List<Fighter> fighters, WeightClassEnums weight_class)
	{
		Division division = GetDivision(weight_class);
		// Sorting a copy leaves the caller's list untouched. Level is sorted descending, so the
		// highest level is appended first, below any ids already ranked. List.Sort is not stable,
		// so fighters of equal level may land in either order.
		List<Fighter> sorted = new List<Fighter>(fighters);
		sorted.Sort((a, b) => b.Level.CompareTo(a.Level));
		foreach (Fighter fighter in sorted)
		{
			division.m_Fighters.Add(fighter);
			division.m_Ranking.Add(fighter.ID);
		}
	}

	public void DebugLog()
	{
		foreach (Division division in m_Divisions)
		{
			Utils.Log("League " + m_FightLeagueID + " " + division.m_WeightClass + ": " + division.m_Ranking.Count + " fighters", ELogType.ELT_STANDARD);
		}
	}

	public Fighter GetFighter(uint fighter_id, WeightClassEnums weight_class)
	{
		return GetDivision(weight_class).Find(fighter_id);
	}

	/// <summary>
	/// Ranked non-player fighters next to each other in the ranking meet; the higher level wins more
	/// often, and the rankings follow the result. Each fight is kept in the month's simulated fights.
	/// </summary>
	public void SimulateEndOfMonthFights()
	{
		foreach (Division division in m_Divisions)
		{
			// Only fighters the league owns and who have no fight booked take part. Player
			// fighters' ids find no Fighter here and are skipped.
			List<Fighter> ranked = new List<Fighter>();
			foreach (uint id in division.m_Ranking)
			{
				Fighter fighter = division.Find(id);
				if (fighter != null && !PlayerData.Raw.DoesFighterHaveFightBooked(id))
				{
					ranked.Add(fighter);
				}
			}
			// Pairs neighbours in the filtered list, 0 with 1 and 2 with 3. With an odd count, the
			// last fighter sits out.
			for (int i = 0; i + 1 < ranked.Count; i += 2)
			{
				Fighter a = ranked[i];
				Fighter b = ranked[i + 1];
				// Adding one to each level keeps level 0 fighters in with a chance. Levels 3 and 1
				// give a a 4/6 chance, about 0.67; two level 0 fighters get 0.5 each.
				float chanceA = (a.Level + 1.0f) / (a.Level + b.Level + 2.0f);
				Fighter winner = Random.value < chanceA ? a : b;
				Fighter loser = winner == a ? b : a;
				// Ranks are read before the adjustment to record the fight's starting ranks, then
				// read again after it for WinnerRank and LoserRank.
				int winnerRank = GetRank(winner.ID, division.m_WeightClass);
				int loserRank = GetRank(loser.ID, division.m_WeightClass);
				AdjustRankingsPostFight(winner.ID, loser.ID, division.m_WeightClass);
				LeagueEventFight fight = new LeagueEventFight(winner, loser, winnerRank, loserRank, ECardPlacement.UnderCard, division.m_WeightClass);
				fight.WinnerRank = GetRank(winner.ID, division.m_WeightClass);
				fight.LoserRank = GetRank(loser.ID, division.m_WeightClass);
				// The integer Random.Range excludes 3, so the result is the enum value 0, 1 or 2.
				fight.ResultType = (EFightResult)Random.Range(0, 3);
				PlayerData.SimulatedFights.Add(fight);
			}
		}
	}

	public void GetOlder(int month)
	{
		foreach (Division division in m_Divisions)
		{
			// Only the league's own fighters age, since player fighters are not in m_Fighters.
			division.m_Fighters.ForEach(f => f.UpdateAge(month));
		}
	}

	/// <summary>Retires the oldest non-player fighter at or past the maximum age, or past the minimum
	/// on a one in five chance; true when one left, so the caller can replace them.</summary>
	public bool CheckForFighterRetirals(WeightClassEnums weight_class, int min_retiral_age, int max_retiral_age)
	{
		Division division = GetDivision(weight_class);
		Fighter oldest = null;
		foreach (Fighter fighter in division.m_Fighters)
		{
			// The strict > keeps the first fighter found among equal ages, in m_Fighters order.
			if (fighter.Age >= min_retiral_age && (oldest == null || fighter.Age > oldest.Age))
			{
				oldest = fighter;
			}
		}
		if (oldest != null && (oldest.Age >= max_retiral_age || Random.value < 0.2f))
		{
			// The retiree leaves both the ranking and the fighter list before being stored as
			// retired, and only one fighter can retire per call.
			RemoveFighter(oldest.ID, weight_class);
			PlayerData.Raw.StoreRetiredNonPlayerFighter(oldest);
			return true;
		}
		return false;
	}

	public void AddFighter(Fighter fighter, WeightClassEnums weight_class)
	{
		Division division = GetDivision(weight_class);
		division.m_Fighters.Add(fighter);
		division.m_Ranking.Add(fighter.ID);
	}

	/// <summary>
	/// Appends only the id to the bottom of the ranking, with no Fighter object, so the league
	/// treats this fighter as not its own.
	/// </summary>
	public void AddFighter(uint fighter_id, WeightClassEnums weight_class)
	{
		GetDivision(weight_class).m_Ranking.Add(fighter_id);
	}

	public void AddFighter(uint fighter_id, int rank, WeightClassEnums weight_class)
	{
		List<uint> ranking = GetDivision(weight_class).m_Ranking;
		// Clamps the rank into 0 to Count. For example, rank 12 in an 8-long ranking inserts at
		// the bottom, and -3 inserts at the top.
		ranking.Insert(Math.Max(0, Math.Min(rank, ranking.Count)), fighter_id);
	}

	public Fighter RemoveLowestRankedNonPlayerFighter(WeightClassEnums weight_class)
	{
		Division division = GetDivision(weight_class);
		// Walks from the bottom of the ranking upward, skipping ids with no Fighter object. This
		// removes the lowest-ranked league-owned fighter, or returns null when there is none.
		for (int i = division.m_Ranking.Count - 1; i >= 0; --i)
		{
			Fighter fighter = division.Find(division.m_Ranking[i]);
			if (fighter != null)
			{
				RemoveFighter(fighter.ID, weight_class);
				return fighter;
			}
		}
		return null;
	}

	public void RemoveFighter(uint fighter_id, WeightClassEnums weight_class)
	{
		Division division = GetDivision(weight_class);
		// List.Remove drops only the first occurrence of the id from the ranking, while RemoveAll
		// drops every matching Fighter.
		division.m_Ranking.Remove(fighter_id);
		division.m_Fighters.RemoveAll(f => f.ID == fighter_id);
	}

	public int GetRank(uint fighter_id, WeightClassEnums weight_class)
	{
		// Rank is the index in the ranking, 0 for the champion, and -1 when the id is not ranked.
		return GetDivision(weight_class).m_Ranking.IndexOf(fighter_id);
	}

	public bool HasInterimChamp(WeightClassEnums weight_class)
	{
		return GetDivision(weight_class).m_InterimChamp;
	}

	public void ClearHasInterimChamp(WeightClassEnums weight_class)
	{
		GetDivision(weight_class).m_InterimChamp = false;
	}

	/// <summary>A champion who is stripped drops to rank 1 and the next in line holds the title as interim champion.</summary>
	public bool StripTitleIfChamp(uint fighter_id, WeightClassEnums weight_class)
	{
		Division division = GetDivision(weight_class);
		// With [A,B,C] and A stripped, the result is [B,A,C]. A ranking of one entry is left as it
		// is and returns false.
		if (division.m_Ranking.Count > 1 && division.m_Ranking[0] == fighter_id)
		{
			division.m_Ranking.RemoveAt(0);
			division.m_Ranking.Insert(1, fighter_id);
			division.m_InterimChamp = true;
			return true;
		}
		return false;
	}

	public void ReinstateChamp(uint fighter_id, WeightClassEnums weight_class)
	{
		Division division = GetDivision(weight_class);
		// Only an id already in the ranking moves to the top; the interim flag is cleared in
		// either case.
		if (division.m_Ranking.Remove(fighter_id))
		{
			division.m_Ranking.Insert(0, fighter_id);
		}
		division.m_InterimChamp = false;
	}

	public uint GetFighterIDForRank(int rank, WeightClassEnums weight_class)
	{
		List<uint> ranking = GetDivision(weight_class).m_Ranking;
		// An out-of-range rank returns 0 instead of throwing.
		return (rank >= 0 && rank < ranking.Count) ? ranking[rank] : 0;
	}

	public int GetNumberOfFightersInLeague(WeightClassEnums weight_class)
	{
		return GetDivision(weight_class).m_Ranking.Count;
	}

	/// <summary>The old weight class's fighters leave; the new ones are ranked, the player's fighters follow them.</summary>
	public void ReplaceWeightClassWith(WeightClassEnums old_wc, WeightClassEnums new_wc, ref List<Fighter> new_wc_fighters)
	{
		Division old = GetDivision(old_wc);
		// The old division is detached first, so GetDivision below builds a fresh one for the new
		// class. This holds even when old_wc and new_wc are the same class.
		m_Divisions.Remove(old);
		SetUpLeagueWithFighters(ref new_wc_fighters, new_wc);
		List<uint> ranking = GetDivision(new_wc).m_Ranking;
		// Ids with no Fighter object in the old division are appended below the new fighters, in
		// their old order.
		ranking.AddRange(old.m_Ranking.FindAll(id => old.Find(id) == null));
	}

	/// <summary>
	/// Offers against the league's fighters ranked closest above the player's fighter (below, for the
	/// champion); the card placement follows the fighter's rank.
	/// </summary>
	public List<FightOffer> GetFightOffers(uint fighter_id, WeightClassEnums weight_class, int num_fights)
	{
		List<FightOffer> offers = new List<FightOffer>();
		Division division = GetDivision(weight_class);
		FightLeague fightLeague = BalanceDatabase.FightLeagues.GetLeague(m_FightLeagueID);
		// A fighter who is not ranked (rank -1) is treated as rank 0. Ranks 0 to 4 get the main
		// event, 5 to 14 the main card, and the rest the under card.
		int rank = Math.Max(0, GetRank(fighter_id, weight_class));
		ECardPlacement placement = rank < 5 ? ECardPlacement.MainEvent : (rank < 15 ? ECardPlacement.MainCard : ECardPlacement.UnderCard);
		string location = fightLeague != null ? fightLeague.m_Location : string.Empty;
		int region = BalanceDatabase.Regions.GetRegionForLocation(ref location);
		int offset = 1;
		while (offers.Count < num_fights && offset < division.m_Ranking.Count)
		{
			// Looks above first while rank - offset stays non-negative, otherwise below. Rank 6
			// tries 5, then 4 and so on; rank 0 tries 1, 2, 3. The loop stops at num_fights offers
			// or once the offset reaches the ranking's length.
			int opponentRank = rank - offset >= 0 ? rank - offset : rank + offset;
			offset++;
			// Ranks past the end, and ids with no league-owned Fighter such as player fighters,
			// give no offer.
			if (opponentRank >= division.m_Ranking.Count || division.Find(division.m_Ranking[opponentRank]) == null)
			{
				continue;
			}
			int month = 0;
			int year = 0;
			// Each offer's date is the current month plus the league's months to its next fight,
			// or one month when the league is missing from the balance data.
			Date.AddMonths(PlayerData.Month, PlayerData.Year, fightLeague != null ? fightLeague.GetMonthsToNextFight() : 1, ref month, ref year);
			FightOffer offer = new FightOffer(month, year, placement, ref location, region);
			offer.OpponentID = division.m_Ranking[opponentRank];
			offer.LeagueID = m_FightLeagueID;
			offers.Add(offer);
		}
		return offers;
	}

	/// <summary>A winner ranked below the loser takes the loser's place; the loser and those between move down one.</summary>
	public void AdjustRankingsPostFight(uint winner_id, uint loser_id, WeightClassEnums weight_class)
	{
		List<uint> ranking = GetDivision(weight_class).m_Ranking;
		int winnerRank = ranking.IndexOf(winner_id);
		int loserRank = ranking.IndexOf(loser_id);
		// For example, [A,B,C,D] with D beating B becomes [A,D,B,C]. A winner already above the
		// loser, or an unranked loser, leaves the ranking unchanged.
		if (winnerRank > loserRank && loserRank >= 0)
		{
			ranking.RemoveAt(winnerRank);
			ranking.Insert(loserRank, winner_id);
		}
	}

	/// <summary>
	/// The write order here must match Load exactly. It writes the header, then for each division
	/// its weight class, interim flag, ranking ids and fighters, then the event fights.
	/// </summary>
	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_FightLeagueID);
		bw.Write(m_EventNumber);
		bw.Write(m_Reputation);
		bw.Write(m_Divisions.Count);
		foreach (Division division in m_Divisions)
		{
			bw.Write((int)division.m_WeightClass);
			bw.Write(division.m_InterimChamp);
			bw.Write(division.m_Ranking.Count);
			foreach (uint id in division.m_Ranking)
			{
				bw.Write(id);
			}
			bw.Write(division.m_Fighters.Count);
			foreach (Fighter fighter in division.m_Fighters)
			{
				fighter.Save(ref bw);
			}
		}
		bw.Write(m_EventPlayerFights.Count);
		foreach (LeagueEventFight fight in m_EventPlayerFights)
		{
			fight.Save(ref bw);
		}
	}

	private static int ReadCount(ref BinaryReader br)
	{
		int count = br.ReadInt32();
		// Every count must lie between 0 and MAX_ENTRIES, so a misread stream fails here instead
		// of driving the loops below.
		if (count > MAX_ENTRIES || count < 0)
		{
			throw new ArgumentException("Num entries in league is too large or negative, save data is misaligned!");
		}
		return count;
	}

	public void Load(ref BinaryReader br)
	{
		m_FightLeagueID = br.ReadInt32();
		m_EventNumber = br.ReadInt32();
		m_Reputation = br.ReadSingle();
		// Clearing first means loading into a league already in use replaces its divisions and
		// fights rather than appending to them.
		m_Divisions.Clear();
		for (int d = ReadCount(ref br); d > 0; --d)
		{
			// The object initialiser reads the weight class before the interim flag, matching
			// Save's order.
			Division division = new Division() { m_WeightClass = (WeightClassEnums)br.ReadInt32(), m_InterimChamp = br.ReadBoolean() };
			for (int i = ReadCount(ref br); i > 0; --i)
			{
				division.m_Ranking.Add(br.ReadUInt32());
			}
			for (int i = ReadCount(ref br); i > 0; --i)
			{
				Fighter fighter = new Fighter();
				fighter.Load(ref br);
				division.m_Fighters.Add(fighter);
			}
			m_Divisions.Add(division);
		}
		m_EventPlayerFights.Clear();
		for (int i = ReadCount(ref br); i > 0; --i)
		{
			LeagueEventFight fight = new LeagueEventFight();
			fight.Load(ref br);
			m_EventPlayerFights.Add(fight);
		}
	}
}

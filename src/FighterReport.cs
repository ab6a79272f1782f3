/*
 * Collects one fighter's month-end changes in lists that start empty. HasChangesToReport becomes
 * true once any flag, change object or list entry is set, so an untouched report has nothing to
 * show.
 */
using System.Collections.Generic;

/// <summary>What changed for one fighter this month, for the month-end reports.</summary>
public class FighterReport
{
	public FighterReport(uint fighterID)
	{
		FighterID = fighterID;
		Outcomes = new List<object>();
		CantImprove = new List<EFighterStats>();
		StatChanges = new List<FRStatChange>();
	}

	public uint FighterID { get; private set; }
	public bool ReadyToReturnFromInjury { get; set; }
	public List<object> Outcomes { get; private set; }
	public FRLeagueChange LeagueChange { get; set; }
	public FRRankChange RankChange { get; set; }
	public List<EFighterStats> CantImprove { get; private set; }
	public List<FRStatChange> StatChanges { get; private set; }

	public bool HasChangesToReport()
	{
		return ReadyToReturnFromInjury || Outcomes.Count > 0 || LeagueChange != null || RankChange != null || CantImprove.Count > 0 || StatChanges.Count > 0;
	}
}

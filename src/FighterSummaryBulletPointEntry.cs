/*
 * Each setter fills the one text field with a translated term whose parameters stay untranslated,
 * passing false for the female flag. Callers choose the setter that matches each report item.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;

/// <summary>One bullet point of a fighter's month-end report.</summary>
public class FighterSummaryBulletPointEntry : MonoBehaviour
{
	public TextMeshProUGUI m_Text;

	private void Set(string term, params string[] parameters)
	{
		LocUtils.SetTranslatedStringOnUI(m_Text, LocUtils.GetTermTranslationWithUntranslatedParameters(term, new List<string>(parameters), false), true);
	}

	public void SetReadyToReturnFromInjury()
	{
		Set("MonthEndReadyToReturn");
	}

	public void SetInjuredLength(int months)
	{
		Set("MonthEndInjuredFor", LocUtils.ConvertMonthsToMonthsAndYears(months));
	}

	public void SetDrugBanLength(int months)
	{
		Set("MonthEndBannedFor", LocUtils.ConvertMonthsToMonthsAndYears(months));
	}

	public void SetLeagueChange(FRLeagueChange change)
	{
		Set("MonthEndLeagueChange", BalanceDatabase.GetLeagueNameTranslated(change.OldLeague), BalanceDatabase.GetLeagueNameTranslated(change.NewLeague));
	}

	/// <summary>Ranks are shown from 1; the champion's and the interim champion's places by name, no rank as unranked.</summary>
	public void SetRankChange(FRRankChange change, int currentLeague)
	{
		Set("MonthEndRankChange", RankText(change.OldRank), RankText(change.NewRank), BalanceDatabase.GetLeagueNameTranslated(currentLeague));
	}

	private static string RankText(int rank)
	{
		// The interim champion rank is checked first, so it shows by name whatever its numeric
		// value.
		if (rank == PlayerFighterInfo.INTERIM_CHAMP_RANK)
		{
			return LocUtils.GetTranslationWithDefault("RankInterimChampion");
		}
		if (rank < 0)
		{
			return LocUtils.GetTranslationWithDefault("RankUnranked");
		}
		// Rank 0 shows by name, and other ranks show as stored, so rank 3 appears as "#3".
		return rank == 0 ? LocUtils.GetTranslationWithDefault("RankChampion") : "#" + rank;
	}

	public void SetCantImprove(EFighterStats stat)
	{
		// The stat name comes from the term "Stat" plus the enum name, for example StatFitness.
		Set("MonthEndCantImprove", LocUtils.GetTranslationWithDefault("Stat" + stat));
	}

	public void SetLevelChange(int oldLevel, int newLevel)
	{
		Set("MonthEndLevelChange", oldLevel.ToString(), newLevel.ToString());
	}

	public void SetStatChange(FRStatChange statChange)
	{
		// For example, From 42 and To 45 give "+3". A drop to 40 gives "-2" from the number's own
		// sign, and no change gives "+0".
		int change = statChange.To - statChange.From;
		Set("MonthEndStatChange", LocUtils.GetTranslationWithDefault("Stat" + statChange.Stat), (change >= 0 ? "+" : string.Empty) + change);
	}
}

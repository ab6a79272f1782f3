/*
 * Lists what changed for each fighter this month, built into the shared scroll list. Show first
 * records whether it was reached from the month-end main screen, which picks the footer (Back
 * there, otherwise Next to the finance screen). It then titles the list with the previous month's
 * name and runs AddReport on each entry of PlayerData.FighterReports in order. AddReport adds a
 * name line, followed by bullet lines made from m_LinePrefab, each filled through
 * FighterSummaryBulletPointEntry for injury return, injury length, ban length, league, rank,
 * can't-improve items, level and stat changes. Hide removes the shared list before the base hide.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;

// ----------------------------------------------------------------------------------------------------

public class MonthEndFighterSummary : ScreenBaseComponent
{
	/// <summary>
	/// Passed by reference to SharedScrollListManager for every bullet line; without it AddReport
	/// adds nothing, not even the name line.
	/// </summary>
	public GameObject	m_LinePrefab;
	/// <summary>
	/// Localized term with one parameter, the name of the month being summarised.
	/// </summary>
	public string		m_TitleTag = "MonthEndFighterSummaryTitle";

	/// <summary>
	/// True only when this screen replaced MONTH_END_MAIN_SCREEN; SetupFooterButtons reads it.
	/// </summary>
	private bool		m_MonthEndVersion;

	// ----------------------------------------------------------------------------------------------------

	public override bool SubMenu
	{
		get
		{
			return false;
		}
	}

	// ----------------------------------------------------------------------------------------------------

	public override bool	ShowDefaultScreenHeader
	{
		get
		{
			return false;
		}
	}

	// ----------------------------------------------------------------------------------------------------

	public override void	Show(EScreen screenReplacing)
	{
		base.Show(screenReplacing);

		// Assigned before SetupFooterButtons is called just below, which depends on it.
		m_MonthEndVersion = screenReplacing == EScreen.MONTH_END_MAIN_SCREEN;

		SetupFooterButtons();

		// The summary covers the month just ended: Month 1 gives 0, which wraps to 12, so
		// January's screen titles December.
		int monthForStrings = PlayerData.Month - 1;
		if (monthForStrings <= 0)
		{
			monthForStrings = 12;
		}

		string		monthString = LocUtils.GetMonthString(monthForStrings);
		string		title = LocUtils.GetTermTranslationWithParameters(m_TitleTag, new List<string>() { monthString });

		SharedScrollListManager.Show(title, true, EScrollRectConfig.WithNoHeader, true);
		SharedScrollListManager.SetTitleStyle(TextStyleType.EVENT_TITLE);

		// Reports are added in list order, so the display order is the order of
		// PlayerData.FighterReports.
		List<FighterReport> list = PlayerData.FighterReports;
		for (int i = 0; i < list.Count; ++i)
		{
			AddReport(list[i]);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private bool		FighterWasInjuredOrBannedThisMonth(FighterReport rep)
	{
		// Uses the fighter's current state, so a report with outcomes counts whenever the fighter
		// is banned now or still has injury months left. A report with no outcomes never counts.
		if (rep != null)
		{
			if (rep.Outcomes.Count > 0)
			{
				PlayerFighterInfo fighterInfo = PlayerData.GetFighter(rep.FighterID);

				if (fighterInfo != null)
				{
					if (fighterInfo.DrugBanned || fighterInfo.MonthsOfInjuryRemaining > 0)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	// ----------------------------------------------------------------------------------------------------

	private bool		FighterReadyForTraining(uint fighterId)
	{
		PlayerFighterInfo fightInfo = PlayerData.GetFighter(fighterId);
		if (fightInfo != null)
		{
			if (fightInfo.ReturningFromInjury)
			{
				return true;
			}
		}
		return false;
	}

	// ----------------------------------------------------------------------------------------------------

	// Append a text info for each fighter report, if they changed
	private void		AddReport(FighterReport rep)
	{
		// A report whose fighter is no longer found in PlayerData adds nothing, not even the name
		// line.
		if (rep != null && m_LinePrefab != null)
		{
			// Always show fighters that were injured or banned this month - it's weird seeing them disappear
			if (rep.HasChangesToReport() || FighterWasInjuredOrBannedThisMonth(rep))
			{
				PlayerFighterInfo fightInfo = PlayerData.GetFighter(rep.FighterID);

				if (fightInfo != null)
				{
					// The format term defaults to a plain name; the injured check comes first, so
					// a fighter who is both injured and banned gets the injured format.
					string fighterName = "{0}";
					if (fightInfo.MonthsOfInjuryRemaining > 0)
					{
						fighterName = "MonthEndNameInjuredFormat";
					}
					else if (fightInfo.DrugBanned)
					{
						fighterName = "MonthEndNameBannedFormat";
					}
					
					fighterName = LocUtils.GetTermTranslationWithParameters(fighterName, new List<string>() { fightInfo.NameFull });

					SharedScrollListManager.AddTextLineToList(fighterName);

					// The return-from-injury line depends on the report flag, not on outcomes, so
					// it can appear in a month with no fights.
					if (rep.ReadyToReturnFromInjury)
					{
						// Ready for training again - OUCH!
						GameObject injuryLine = SharedScrollListManager.AddNewEntryToList(ref m_LinePrefab, "inj");
						if (injuryLine != null)
						{
							FighterSummaryBulletPointEntry entry = injuryLine.GetComponent<FighterSummaryBulletPointEntry>();
							if (entry != null)
							{
								entry.SetReadyToReturnFromInjury();
							}
						}
					}

					if (rep.Outcomes.Count > 0)
					{
						if (fightInfo.MonthsOfInjuryRemaining > 0) // > 0 because they won't count the month they got injured
						{
							GameObject injuryLine = SharedScrollListManager.AddNewEntryToList(ref m_LinePrefab, "inj");
							if (injuryLine != null)
							{
								FighterSummaryBulletPointEntry entry = injuryLine.GetComponent<FighterSummaryBulletPointEntry>();
								if (entry != null)
								{
									entry.SetInjuredLength(fightInfo.MonthsOfInjuryRemaining);
								}
							}
						}

						// Gated by outcomes like the injury line, so a ban still running from an
						// earlier month only shows when the fighter has outcomes this month.
						if (fightInfo.DrugBanTimeRemaining > 0)
						{
							GameObject drugBanLine = SharedScrollListManager.AddNewEntryToList(ref m_LinePrefab, "ban");
							if (drugBanLine != null)
							{
								FighterSummaryBulletPointEntry entry = drugBanLine.GetComponent<FighterSummaryBulletPointEntry>();
								if (entry != null)
								{
									entry.SetDrugBanLength(fightInfo.DrugBanTimeRemaining);
								}
							}
						}
					}

					// A league change recorded with the same old and new league adds no line.
					if (rep.LeagueChange != null && rep.LeagueChange.NewLeague != rep.LeagueChange.OldLeague)
					{
						GameObject rankLine = SharedScrollListManager.AddNewEntryToList(ref m_LinePrefab, "rank");
						if (rankLine != null)
						{
							FighterSummaryBulletPointEntry entry = rankLine.GetComponent<FighterSummaryBulletPointEntry>();
							if (entry != null)
							{
								entry.SetLeagueChange(rep.LeagueChange);
							}
						}
					}

					if (rep.RankChange != null)
					{
						// An OldRank of 0 always adds a line, even when NewRank is also 0.
						if (rep.RankChange.OldRank != rep.RankChange.NewRank || rep.RankChange.OldRank == 0) // Never got a rank
						{
							GameObject rankLine = SharedScrollListManager.AddNewEntryToList(ref m_LinePrefab, "rank");
							if (rankLine != null)
							{
								FighterSummaryBulletPointEntry entry = rankLine.GetComponent<FighterSummaryBulletPointEntry>();
								if (entry != null)
								{
									entry.SetRankChange(rep.RankChange, fightInfo.CurrentLeague);
								}
							}
						}
					}

					if (rep.CantImprove.Count > 0)
					{
						// One line per entry, each made with the "rank" tag like the rank and
						// league lines.
						for (int i = 0; i < rep.CantImprove.Count; ++i)
						{
							GameObject rankLine = SharedScrollListManager.AddNewEntryToList(ref m_LinePrefab, "rank");
							if (rankLine != null)
							{
								FighterSummaryBulletPointEntry entry = rankLine.GetComponent<FighterSummaryBulletPointEntry>();
								if (entry != null)
								{
									entry.SetCantImprove(rep.CantImprove[i]);
								}
							}
						}
					}

					if (rep.StatChanges.Count > 0)
					{
						// So we can show more stable level change information, work out what the fighter level would be if we subtracted the stat adjustments, then we can compare that against their real level 

						// Set up fake fighter stats - a copy of the current ones with this month's changes taken off
						FighterStats stats = new FighterStats(fightInfo.Fighter.Stats);

						for (int i = 0; i < rep.StatChanges.Count; ++i)
						{
							FRStatChange statChange = rep.StatChanges[i];
							if (statChange != null)
							{
								// Each change is undone by (To - From) / 100: a stat that went
								// from 250 to 300 is reduced by 0.5 in the copy.
								stats.ReduceStat(statChange.Stat, (statChange.To - statChange.From) / 100.0f);
							}
						}

						// Level of the copy with this month's changes removed, compared with the
						// level from the real stats on the next line.
						int oldLevel = stats.GetLevelImpl(true);
						int newLevel = fightInfo.Fighter.Stats.GetLevelImpl(true);

						if (newLevel != oldLevel && newLevel > 0 && oldLevel > 0) // if oldLevel is 0 then they didn't fight the previous month
						{
							// Add a bullet point for level change
							GameObject lvlUpLine = SharedScrollListManager.AddNewEntryToList(ref m_LinePrefab, "lvl");
							if (lvlUpLine != null)
							{
								FighterSummaryBulletPointEntry entry = lvlUpLine.GetComponent<FighterSummaryBulletPointEntry>();
								if (entry != null)
								{
									// The level line is added before the stat lines, so it sits
									// directly under the name and earlier bullets.
									entry.SetLevelChange(oldLevel, newLevel);
								}
							}
						}

						// Now add the bullet points for the stat change text
						for (int i = 0; i < rep.StatChanges.Count; ++i)
						{
							FRStatChange statChange = rep.StatChanges[i];
							if (statChange != null)
							{
								GameObject statLine = SharedScrollListManager.AddNewEntryToList(ref m_LinePrefab, "stat");
								if (statLine != null)
								{
									FighterSummaryBulletPointEntry entry = statLine.GetComponent<FighterSummaryBulletPointEntry>();
									if (entry != null)
									{
										entry.SetStatChange(statChange);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	// ----------------------------------------------------------------------------------------------------

	public override void Hide(EScreen screenReplacingThis)
	{
		// The shared list is hidden before the base hide; MonthlyFinance does these in the
		// opposite order.
		SharedScrollListManager.Hide(true);

		base.Hide(screenReplacingThis);
	}

	// ----------------------------------------------------------------------------------------------------

	public override void SetupFooterButtons()
	{
		// From the month-end hub, Back returns there; from anywhere else, Next moves on to the
		// END_OF_MONTH finance screen.
		if (m_MonthEndVersion)
		{
			FooterButtonsControl.SetLHSButtonFull("Back", Exit, ColourPaletteType.NEGATIVE_BUTTON);
		}
		else
		{
			FooterButtonsControl.SetRHSButtonFull("Next", ExitShowFinanceScreen, ColourPaletteType.POSITIVE_BUTTON);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void	ExitShowFinanceScreen()
	{
		Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.END_OF_MONTH);
	}

	// ----------------------------------------------------------------------------------------------------

	private void	Exit()
	{
		Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.MONTH_END_MAIN_SCREEN);
	}
}

/*
 * Month-end finance screen that places one layout object as the only entry in the shared scroll
 * list under a localized title. Show records whether it was opened from the month-end hub; that
 * choice only changes the footer label between Back and Next. Exit returns to
 * MONTH_END_MAIN_SCREEN either way.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

// ----------------------------------------------------------------------------------------------------

public class MonthlyFinance : ScreenBaseComponent
{
	/// <summary>
	/// Passed by reference to SharedScrollListManager; when it is unassigned, Show sets up no list
	/// at all.
	/// </summary>
	public GameObject	m_LayoutObject;
	public string		m_TitleTextTag = "MonthlyIncomeTitle";

	private bool		m_FromMonthEndMenu;

	// ----------------------------------------------------------------------------------------------------

	public override bool SubMenu
	{
		get
		{
			return true;
		}
	}

	// ----------------------------------------------------------------------------------------------------

	public override void	Show(EScreen screenReplacing)
	{
		// Recorded before base.Show, so the flag is already current by the time footer buttons are
		// set up.
		m_FromMonthEndMenu = screenReplacing == EScreen.MONTH_END_MAIN_SCREEN;
		
		base.Show(screenReplacing);

		if (m_LayoutObject != null)
		{
			SharedScrollListManager.Show(m_TitleTextTag, true, EScrollRectConfig.MonthEndFinance, true);
			SharedScrollListManager.SetTitleStyle(TextStyleType.EVENT_TITLE);

			// The layout is the list's only entry, tagged "finance".
			SharedScrollListManager.AddNewEntryToList(ref m_LayoutObject, "finance");
		}
	}

	// ----------------------------------------------------------------------------------------------------

	public override void	Hide(EScreen screenReplacingThis)
	{
		// The base hide runs before the shared list is hidden, the reverse of
		// MonthEndFighterSummary.
		base.Hide(screenReplacingThis);

		SharedScrollListManager.Hide(true);
	}

	// ----------------------------------------------------------------------------------------------------

	public override void			SetupFooterButtons()
	{
		// Both labels lead to the same Exit; only the wording differs, so it reads as returning
		// when opened from the hub and as moving on otherwise.
		if (m_FromMonthEndMenu)
		{
			FooterButtonsControl.SetRHSButtonFull("Back", Exit, ColourPaletteType.POSITIVE_BUTTON);
		}
		else
		{
			FooterButtonsControl.SetRHSButtonFull("Next", Exit, ColourPaletteType.POSITIVE_BUTTON);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void		Exit()
	{
		Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.MONTH_END_MAIN_SCREEN);
	}
}

/*
 * Month-end hub screen. Show sets which optional buttons can be pressed (team communications,
 * investments, fighter reports), toggles the team-comms badge with the same result, and shows a
 * losing-money badge when this month's income totals less than its outgoings. The public Show
 * methods only navigate and serve as button targets. The Next footer button calls Exit, which goes
 * to upcoming events if fights are booked this month, otherwise to the main screen, and then
 * clears the month's reports, outgoings, income and simulated fights.
 */
using I2.Loc;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// ----------------------------------------------------------------------------------------------------

public class MonthEndMainScreen : ScreenBaseComponent
{
	/// <summary>
	/// Serializable so each optional button's parts can be assigned in the inspector.
	/// </summary>
	[System.Serializable]
	public class OptionalButtonSetup
	{
		public Button m_Button;
		public GameObject m_NotAvailableText;
		public PalleteSwapComponent m_TextPallete;

		/// <summary>
		/// An unavailable button cannot be clicked, gets the unavailable text colour and shows its
		/// not-available label; the colour is only changed when a button is assigned.
		/// </summary>
		public void SetAvailable(bool available)
		{
			if (m_Button != null)
			{
				m_Button.interactable = available;
				if (m_TextPallete != null)
				{
					m_TextPallete.SetPaletteType(available ? ColourPaletteType.FG_DEFAULT : ColourPaletteType.UNAVAILABLE_TEXT);
				}
			}

			if (m_NotAvailableText != null)
			{
				m_NotAvailableText.SetActive(!available);
			}
		}
	}

	public GameObject		m_LosingMoneyBadge;
	public GameObject		m_TeamCommsBadge;

	public OptionalButtonSetup m_InvestmentButton = new OptionalButtonSetup();
	public OptionalButtonSetup m_FighterReports = new OptionalButtonSetup();
	public OptionalButtonSetup m_TeamComms = new OptionalButtonSetup();

	// ----------------------------------------------------------------------------------------------------

	public override bool ShowDefaultScreenHeader
	{
		get
		{
			return true;
		}
	}

	// ----------------------------------------------------------------------------------------------------

	public override bool SubMenu
	{
		get
		{
			return false;
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private bool	CanShowInvestmentScreen()
	{
		// Relies on the enum order of TutorialStage: every stage before StartingObjectives keeps
		// the investment button disabled.
		if (TutorialManager.Stage < TutorialStage.StartingObjectives)
		{
			return false;
		}

		return true;
	}

	// ----------------------------------------------------------------------------------------------------

	public override void	Show(EScreen screenReplacing)
	{
		base.Show(screenReplacing);
		
		// The badge appears exactly when the button is usable, so it draws attention only to
		// something the player can open.
		bool availableTeamComms = HasTeamMembers() && TeamCommunicationScreen.ShouldShowScreen();
		m_TeamComms.SetAvailable(availableTeamComms);
		Utils.SetObjectActive(m_TeamCommsBadge, availableTeamComms);

		m_InvestmentButton.SetAvailable(CanShowInvestmentScreen());
		m_FighterReports.SetAvailable(HasFighterReports());

		SetMoneyInOut();
	}

	// ----------------------------------------------------------------------------------------------------

	private void			SetMoneyInOut()
	{
		// Fixed monthly costs are the starting total; itemised outgoings are added to it, skipping
		// null entries.
		int	flatOut = PlayerData.MonthlyGymCost + PlayerData.MonthlyDormCost + PlayerData.MonthlyCoachingCost + PlayerData.MonthlyCrossTraining;
		var list = PlayerData.MonthlyOutgoings;

		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null)
			{
				flatOut += list[i].m_Cost;
			}
		}

		int flatIn = 0;
		var inlist = PlayerData.MonthlyIncome;
		for (int i = 0; i < inlist.Count; ++i)
		{
			flatIn += inlist[i].m_Cost;
		}

		flatIn += PlayerData.MonthlyCorporateSponsorship + PlayerData.MonthlyGymTrainingIncome;

		// The comparison is strict: income 450 against outgoings 500 shows the badge, while equal
		// totals hide it.
		Utils.SetObjectActive(m_LosingMoneyBadge, flatIn < flatOut);
	}

	// ----------------------------------------------------------------------------------------------------

	private bool		HasTeamMembers()
	{
		return PlayerData.Fighters.Count > 0 || PlayerData.Coaches.Count > 0;
	}

	// ----------------------------------------------------------------------------------------------------

	private bool		HasFighterReports()
	{
		return PlayerData.FighterReports.Count > 0;
	}

	// ----------------------------------------------------------------------------------------------------

	private bool		HasEventsThisMonth()
	{
		// A null list or an empty list both count as no events.
		List<BoutAgreement> fights = PlayerData.GetBookedFightsForMonth();
		if (fights != null && fights.Count > 0)
		{
			return true;
		}
		return false;
	}

	// ----------------------------------------------------------------------------------------------------

	public override void Hide(EScreen screenReplacingThis)
	{
		base.Hide(screenReplacingThis);
	}

	// ----------------------------------------------------------------------------------------------------

	public override void SetupFooterButtons()
	{
		FooterButtonsControl.SetRHSButtonFull("Next", Exit, ColourPaletteType.POSITIVE_BUTTON);
	}

	// ----------------------------------------------------------------------------------------------------

	public void		ShowFinanceScreen()
	{
		Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.END_OF_MONTH);
	}

	// ----------------------------------------------------------------------------------------------------

	public void		ShowTeamCommunications()
	{
		Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.TEAM_COMMUNICATIONS);
	}

	// ----------------------------------------------------------------------------------------------------

	public void		ShowFighterReports()
	{
		Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.MONTH_END_BULLET_POINTS);
	}

	// ----------------------------------------------------------------------------------------------------

	public void		ShowUpcomingEvents()
	{
		Singleton<ScreenFlowManager>.Instance.ShowUpcomingEvents();
	}

	// ----------------------------------------------------------------------------------------------------

	public void		ShowObjectives()
	{
		Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.OBJECTIVES);
	}

	// ----------------------------------------------------------------------------------------------------

	public void		ShowSimulatedFights()
	{
		Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.SIMULATED_FIGHTS);
	}

	// ----------------------------------------------------------------------------------------------------

	private void		Exit()
	{
		// Booked fights take priority; the tutorial advance and the main screen are reached only
		// when none are booked.
		if (HasEventsThisMonth())
		{
			ShowUpcomingEvents();
		}
		else
		{
			// The tutorial moves on only when it is waiting for the month to advance at this
			// stage.
			if (TutorialManager.Stage == TutorialStage.HireCoach_AdvancingMonth)
			{
				TutorialManager.Advance();
			}
			Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.MAIN);
		}

		// The month's reports have been seen, so clear them out
		PlayerData.FighterReports.Clear();
		// Runs after either branch, so the Fighter Reports button is unavailable on this screen's
		// next Show unless the list has been refilled.
		PlayerData.MonthlyOutgoings.Clear();
		PlayerData.MonthlyIncome.Clear();
		PlayerData.ClearSimulatedFights();
	}
}

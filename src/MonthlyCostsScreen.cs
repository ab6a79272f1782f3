/*
 * Sub-menu screen that shows a finance layout, refreshed each time it opens. Its Back button
 * returns to whichever screen was recorded through SetScreenReplaced, or to MAIN when nothing was
 * recorded. Show does not record screenReplacing itself, so a caller wanting another return target
 * must call SetScreenReplaced before showing it.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

// ----------------------------------------------------------------------------------------------------

public class MonthlyCostsScreen : ScreenBaseComponent
{
	/// <summary>
	/// Return target for Back; it keeps its last value between visits until SetScreenReplaced
	/// changes it.
	/// </summary>
	private EScreen m_ScreenReplaced = EScreen.MAIN;

	// ----------------------------------------------------------------------------------------------------

	public override bool SubMenu
	{
		get
		{
			return true;
		}
	}

	// ----------------------------------------------------------------------------------------------------

	public EScreen	ScreenReplaced
	{
		get
		{
			return m_ScreenReplaced;
		}
	}
	
	// ----------------------------------------------------------------------------------------------------

	public void		SetScreenReplaced(EScreen replaced)
	{
		m_ScreenReplaced = replaced;
	}

	// ----------------------------------------------------------------------------------------------------

	public FinanceLayoutDisplay m_Layout;

	// ----------------------------------------------------------------------------------------------------

	public override void			Show(EScreen screenReplacing)
	{
		base.Show(screenReplacing);

		if (m_Layout != null)
		{
			// Refreshes on every Show, so the figures match PlayerData whenever the screen opens.
			m_Layout.Refresh(true);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	public override void				Hide(EScreen screenReplacingThis)
	{
		base.Hide(screenReplacingThis);
	}

	// ----------------------------------------------------------------------------------------------------

	public override void	SetupFooterButtons()
	{
		FooterButtonsControl.SetLHSButtonFull("Back", Exit, ColourPaletteType.NEGATIVE_BUTTON);
	}

	// ----------------------------------------------------------------------------------------------------

	private void		Exit()
	{
		Singleton<ScreenFlowManager>.Instance.ShowScreen(m_ScreenReplaced);
	}
}

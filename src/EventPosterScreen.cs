using TMPro;

/// <summary>The poster of a league event with the player's fighter on its card.</summary>
public class EventPosterScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private BoutAgreement m_Agreement;

	public void SetAgreement(BoutAgreement agreement)
	{
		m_Agreement = agreement;
		ShowLines(m_Details, TaleOfTheTapeScreen.BoutLines(agreement));
	}

	public override void SetupFooterButtons()
	{
		FooterButtonsControl.SetRHSButtonFull("MainScreenTakeFightTitle", () => ScreenFlowManager.Instance.TakeFightImpl(m_Agreement), ColourPaletteType.POSITIVE_BUTTON);
	}
}

using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>Warns that the gym will go bankrupt at the year's end: months left, the minimum balance and the balance now.</summary>
public class EndGameWarningScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	public void SetData(int monthsTilEnd, int losingAmount, int curBankBalance)
	{
		List<string> parameters = new List<string>() { LocUtils.ConvertMonthsToMonthsAndYears(monthsTilEnd), LocUtils.GetCostString(losingAmount), LocUtils.GetCostString(curBankBalance) };
		LocUtils.SetTranslatedStringOnUI(m_Details, LocUtils.GetTermTranslationWithUntranslatedParameters("EndGameWarningFormat", parameters, false), true);
	}

	public override void SetupFooterButtons()
	{
		FooterButtonsControl.SetRHSButtonFull("Confirm", () => ScreenFlowManager.Instance.ShowScreen(EScreen.MAIN), ColourPaletteType.POSITIVE_BUTTON);
	}
}

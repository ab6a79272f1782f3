using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>
/// Offers the loan the balance data sets. Taking it returns to the investment screen; in the game-over
/// version the money ends the game over and MAIN shows, as other money does on the investment screen.
/// </summary>
public class LoanScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private bool m_GameOverVersion;

	private static int Amount { get { return BalanceDatabase.GetMiscBalanceInt("LoanAmount", 10000); } }
	private static int MonthlyPayment { get { return BalanceDatabase.GetMiscBalanceInt("LoanMonthlyPayment", 1000); } }

	public void SetGameOverVersion(bool gameOver)
	{
		m_GameOverVersion = gameOver;
	}

	public override void Show(EScreen screenReplacing)
	{
		base.Show(screenReplacing);
		List<string> parameters = new List<string>() { LocUtils.GetCostString(Amount), LocUtils.GetCostString(MonthlyPayment) };
		LocUtils.SetTranslatedStringOnUI(m_Details, LocUtils.GetTermTranslationWithUntranslatedParameters("LoanOfferFormat", parameters, false), true);
	}

	public override void SetupFooterButtons()
	{
		FooterButtonsControl.SetDoubleButtons("Back", "LoanTakeButton", Back, TakeLoan, ColourPaletteType.NEGATIVE_BUTTON, ColourPaletteType.POSITIVE_BUTTON);
	}

	private void Back()
	{
		ScreenFlowManager.Instance.ShowScreen(EScreen.INVESTMENT_SCREEN);
	}

	public void TakeLoan()
	{
		if (PlayerData.Loan == null)
		{
			PlayerData.Raw.TakeOutLoan(Amount, MonthlyPayment);
			PlayerData.Save();
		}
		if (m_GameOverVersion)
		{
			PlayerData.GameOver = false;
			ScreenFlowManager.Instance.ShowScreen(EScreen.MAIN);
		}
		else
		{
			Back();
		}
	}
}

/*
 * Runs the screen for raising money. It shows the current loan or a button to take one, the cash
 * packs for sale, and the social and video-ad reward buttons. Show refreshes every panel and
 * subscribes to the purchase-finished event; Hide removes that handler, so the two must stay
 * paired or handlers pile up across visits. A purchase locks the pack buttons through
 * m_CanPurchase until that event fires. Each path that earns money calls ExitToMainOnGettingMoney,
 * which leaves a game-over state for the main screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class IAPButton
{
	/// <summary>
	/// Passed to IAP for price, amount and availability; it is independent of the button's position
	/// in m_IAPButtons.
	/// </summary>
	public int				m_PackIndex = 0;
	public TMPro.TextMeshProUGUI	m_Price = null;
	public TMPro.TextMeshProUGUI	m_Amount = null;
	public Button			m_Button = null;
}

[Serializable]
public class SocialButton
{
	public TMPro.TextMeshProUGUI	m_Amount = null;
	public Button					m_Button = null;
	public string					m_AlreadyDone = "InvestmentScreenSocialDone";

	/// <summary>
	/// When enabled, the button is interactive and shows the reward as "+" and the cost string;
	/// otherwise it shows the m_AlreadyDone term in place of the amount.
	/// </summary>
	public void SetEnabled(bool enabled, int cashAmount)
	{
		// Button
		if(m_Button != null)
		{
			m_Button.interactable = enabled;
		}

		// Text
		I2.Loc.LocUtils.SetTranslatedStringOnUI(m_Amount, enabled ? "+" + I2.Loc.LocUtils.GetCostString(cashAmount) : m_AlreadyDone, true);
	}
}

public class InvestmentScreen : ScreenBaseComponent
{
	// Public
	public GameObject		m_TakeLoanButton = null;
	public GameObject		m_CurrentLoanHolder = null;
	public TMPro.TextMeshProUGUI	m_PaymentsEndDate = null;
	public TMPro.TextMeshProUGUI	m_MonthlyPayment = null;
	public TMPro.TextMeshProUGUI	m_RemainingPayment = null;
	public DisableComponentInFirstUpdate	m_GridDisabler = null;
	public string			m_WatchedAdMessageFormat = "InvestmentScreenWatchedAdFormat";
	public string			m_FailedAdMessage = "InvestmentScreenWatchedAdFailed";
	public string			m_NewGameTitle = "GameOverNewGameButtonTitle";
	public string			m_NewGameQuery = "LoanScreenNewGameQuery";
	public string			m_FacebookURL = "https://facebook.example/game-page";
	public string			m_TwitterURL = "https://twitter.example/game-account";
	public string			m_FBLikedPref = "FB_Liked";
	public string			m_TwitterFollowedPref = "TW_Followed";
	/// <summary>
	/// Sized by ESocial.MAX, so it has one slot each for FB, Twitter and Video, indexed by those
	/// enum values.
	/// </summary>
	public SocialButton[]		m_SocialButtons = new SocialButton[(int)ESocial.MAX];
	/// <summary>
	/// Four entries, matching the 0 to 3 range that PurchasePack accepts.
	/// </summary>
	public IAPButton[]		m_IAPButtons = new IAPButton[4];

	// Private
	private EScreen			m_ScreenReplaced = EScreen.MAIN;
	/// <summary>
	/// Cleared when a purchase starts and set again when the purchase flow reports back, which
	/// allows only one purchase at a time.
	/// </summary>
	private bool			m_CanPurchase = true;

	// Properties
	public EScreen ScreenReplaced {  get { return m_ScreenReplaced; } }

	public void		SetScreenReplaced(EScreen replaced)
	{
		m_ScreenReplaced = replaced;
	}

	//--------------------------------------------------------------------------
	// Screen setup
	public override void Show(EScreen screenReplacing)
	{
		base.Show(screenReplacing);

		// Visuals..
		SetupLoanData();

		// Allow purchases, update IAP pack visuals
		m_CanPurchase = true;
		SetupIAPData();

		// Social
		SetupSocialButtons();

		// Subscribe
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;

		// Disable later...
		if(m_GridDisabler != null)
		{
			m_GridDisabler.Restart();
		}
	}

	/// <summary>
	/// Runs on both success and failure; either way it unlocks the pack buttons, but only success
	/// may leave the screen.
	/// </summary>
	private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
	{
		m_CanPurchase = true;
		SetupIAPData();

		if(result.isSuccess)
		{
			ExitToMainOnGettingMoney();
		}
	}

	public override void Hide(EScreen screenReplacingThis)
	{
		base.Hide(screenReplacingThis);

		// Unsubscribe
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
	}

	//--------------------------------------------------------------------------
	// Buttons
	public override void SetupFooterButtons()
	{
		// Coming from game over there is no screen to go back to, so the left button offers a new
		// game instead.
		if(m_ScreenReplaced == EScreen.GAME_OVER)
		{
			FooterButtonsControl.SetLHSButtonFull(m_NewGameTitle, NewGameQuery, ColourPaletteType.NEGATIVE_BUTTON);
		}
		else
		{
			FooterButtonsControl.SetLHSButtonFull("Back", Exit, ColourPaletteType.NEGATIVE_BUTTON);
		}
	}

	private void NewGame()
	{
		// Back to the player loading screen. Do not auto continue this time...
		Singleton<ScreenFlowManager>.Instance.ShowPlayerStartScreen(0);
	}

	private void NewGameQuery()
	{
		ModalWindow.ShowQuery(m_NewGameQuery, "No", null, "Yes", NewGame);
	}

	private void Exit()
	{
		// Back to main profile...
		Singleton<ScreenFlowManager>.Instance.ShowScreen(m_ScreenReplaced);
	}

	// If we came from special circumstances, restart the game and move back to main...
	private void ExitToMainOnGettingMoney()
	{
		// The game-over flag is cleared only when this screen replaced the game-over screen;
		// otherwise the player stays here after earning.
		if(m_ScreenReplaced == EScreen.GAME_OVER)
		{
			PlayerData.GameOver = false;
			Singleton<ScreenFlowManager>.Instance.ShowScreen(EScreen.MAIN);
		}
	}

	//--------------------------------------------------------------------------
	// Create a loan
	public void TakeLoan()
	{
		Singleton<ScreenFlowManager>.Instance.ShowLoanScreen(m_ScreenReplaced == EScreen.GAME_OVER);
	}

	//--------------------------------------------------------------------------
	// Money button functions
	public void		LikeUsOnFaceBook()
	{
		// Stats
		int cash = BalanceDatabase.GetMiscBalanceInt(BalanceDatabase.ETags.InvestmentLikeFB, 1000);
		PlayerData.Earn(EIncomeReason.LikedFacebook, cash);

		// Update the UI
		ScreenHeaderControl.RefreshText();

		// Pref...
		PlayerPrefs.SetInt(m_FBLikedPref, 1);
		// Saved right away so the claim is kept even if the game closes once the browser opens.
		PlayerPrefs.Save();

		// Game over check
		ExitToMainOnGettingMoney();

		// Refresh
		SetupSocialButtons();

		// Launchj Facebook to confirm what we did....
		Application.OpenURL(m_FacebookURL);
	}

	public void		FollowUsOnTwitter()
	{
		// Stats
		int cash = BalanceDatabase.GetMiscBalanceInt(BalanceDatabase.ETags.InvestmentLikeFB, 1000);
		PlayerData.Earn(EIncomeReason.LikedFacebook, cash);

		// Update the UI
		ScreenHeaderControl.RefreshText();

		// Pref...
		PlayerPrefs.SetInt(m_TwitterFollowedPref, 1);
		PlayerPrefs.Save();

		// Game over check
		ExitToMainOnGettingMoney();

		// Refresh
		SetupSocialButtons();

		// Launch Twitter to confirm what we did....
		Application.OpenURL(m_TwitterURL);
	}

	public void		WatchVideoForMoney()
	{
		// The reward is paid only in the success callback, not here.
		UnityAdsWrapper.ShowAdForReward(OnFinishWatchingAd, OnAdFailed);
	}

	private void	OnFinishWatchingAd()
	{
		int cash = BalanceDatabase.GetMiscBalanceInt(BalanceDatabase.ETags.InvestmentAdVideo, 1000);
		PlayerData.Earn(EIncomeReason.WatchedVideo, cash);

		// Update the UI
		ScreenHeaderControl.RefreshText();

		// Message
		ModalWindow.ShowMessage(I2.Loc.LocUtils.GetTermTranslationWithParameters(m_WatchedAdMessageFormat, new List<string>() { I2.Loc.LocUtils.GetCostString(cash) }), "Confirm");

		// Game over check
		ExitToMainOnGettingMoney();
	}

	private void	OnAdFailed()
	{
		ModalWindow.ShowMessage(m_FailedAdMessage, "Confirm");
	}

	//--------------------------------------------------------------------------
	// IAP
	public void PurchasePack(int index)
	{
		// Ignores taps while a purchase is running and any index outside 0 to 3.
		if(m_CanPurchase && index >= 0 && index <= 3)
		{
			// Don't allow until later...
			m_CanPurchase = false;
			// Refreshing now disables every pack button before the store flow begins.
			SetupIAPData();

			// Gets handled in IAP/FreeStuffViaIAP
			IAP.PurchaseProduct(index);
		}
	}

	//--------------------------------------------------------------------------
	// Setup
	private void SetupLoanData()
	{
		bool currentLoan = (PlayerData.Loan != null);

		// Parent
		Utils.SetObjectActive(m_CurrentLoanHolder, currentLoan);
		Utils.SetObjectActive(m_TakeLoanButton, !currentLoan);

		// Current Loan...
		if(currentLoan && PlayerData.Loan != null)
		{
			// Get end date for payments...
			int remainingMonths = PlayerData.Loan.MonthsRemaining;
			// Splits the remaining months into whole years and leftover months, then wraps a month
			// of 13 or more into the next year. For example, at month 11 with 14 months left: 1
			// year and 2 months, giving month 13, which becomes month 1 two years on.
			int remainingYears = remainingMonths / 12;
			int remainingAdjusted = remainingMonths - (remainingYears * 12);
			int year = PlayerData.Year + remainingYears;
			int month = PlayerData.Month + remainingAdjusted;
			if(month >= 13)
			{
				year++;
				month -= 12;
			}
			I2.Loc.LocUtils.SetTranslatedStringOnUI(m_PaymentsEndDate, PlayerData.DateString(month, year));
			I2.Loc.LocUtils.SetTranslatedStringOnUI(m_MonthlyPayment, I2.Loc.LocUtils.GetCostString(PlayerData.Loan.MonthlyPayment));
			// Amount still owed is the total of all payments minus what has been repaid. For
			// example, 24 months at 500 with 3000 repaid leaves 9000.
			I2.Loc.LocUtils.SetTranslatedStringOnUI(m_RemainingPayment, I2.Loc.LocUtils.GetCostString((PlayerData.Loan.TotalMonths * PlayerData.Loan.MonthlyPayment) - PlayerData.Loan.AmountRepaid));
		}
	}

	private void SetupIAPData()
	{
		for(int i = 0; i < m_IAPButtons.Length; i++)
		{
			IAPButton button = m_IAPButtons[i];
			if(button != null)
			{
				// Price
				string price = IAP.GetPackPrice(button.m_PackIndex);
				I2.Loc.LocUtils.SetTranslatedStringOnUI(button.m_Price, price, true);

				// Amount
				I2.Loc.LocUtils.SetTranslatedStringOnUI(button.m_Amount, "+" + I2.Loc.LocUtils.GetCostString(IAP.GetPackAmount(button.m_PackIndex)), true);

				// Button...
				if(button.m_Button != null)
				{
					// A pack button is usable only when no purchase is in progress and IAP reports
					// the product available.
					button.m_Button.interactable = (m_CanPurchase && IAP.IsProductAvailable(button.m_PackIndex));
				}
			}
		}
	}

	enum ESocial
	{
		FB = 0,
		Twitter,
		Video,
		MAX
	}

	private SocialButton		GetSocialButton(ESocial socEntry)
	{
		int index = (int)socEntry;
		// Returns null when the array is too short for the entry, and callers then skip that
		// button.
		if(m_SocialButtons.Length > 0 && m_SocialButtons.Length > index)
		{
			return m_SocialButtons[index];
		}
		return null;
	}

	private void		SetupSocialButtons()
	{
		// The same reward amount is shown on both the Facebook and Twitter buttons.
		int cash = BalanceDatabase.GetMiscBalanceInt(BalanceDatabase.ETags.InvestmentLikeFB, 1000);

		// FB
		SocialButton socialBut = GetSocialButton(ESocial.FB);
		if(socialBut != null)
		{
			// The reward can still be claimed while the pref is not yet set; an enabled button means
			// it can.
			bool canClaim = (PlayerPrefs.GetInt(m_FBLikedPref, 0) == 0);
			socialBut.SetEnabled(canClaim, cash);
		}

		// Twitter...
		socialBut = GetSocialButton(ESocial.Twitter);
		if(socialBut != null)
		{
			bool canClaim = (PlayerPrefs.GetInt(m_TwitterFollowedPref, 0) == 0);
			socialBut.SetEnabled(canClaim, cash);
		}

		// Video Ad...
		socialBut = GetSocialButton(ESocial.Video);
		if(socialBut != null)
		{
			// The video entry keeps no pref, so it stays enabled whenever an ad can be shown and
			// shows the video reward amount.
			socialBut.SetEnabled(UnityAdsWrapper.CanShowAds(), BalanceDatabase.GetMiscBalanceInt(BalanceDatabase.ETags.InvestmentAdVideo, 1000));
		}
	}
}

/*
 * Runs the gym's main hub screen. On Show it refreshes the reputation and date text, the footer
 * buttons, the fighter or coach list and the badges. Tutorial requirements then decide which
 * buttons stay usable, and once the tutorial is finished they decide which one-off nudge pop-ups
 * appear. The footer's right-hand action is picked in priority order: an open dilemma, then a
 * fight this month, then a fighter needing a booking, else advancing the month. A month advance
 * ends and saves the month first. It may then pass through an ads explanation, a remove-ads
 * purchase or a sponsor message, and every such route ends in AdvanceMonthImpl, which opens a
 * month summary screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using I2.Loc;
using ArabicSupport;

public class MainScreen : ScreenBaseComponent
{
	// Managers Data Storage
	const string AD_EXP_KEY = "SeenAdsPop";
	const int MIN_LOSSES = 8; // The lowest number of losses before a pop-up gives the player a heads up about easy mode

	// Button References
	public Button m_Ranking;
	public Button m_Gym;
	public Button m_History;
	public Button m_Popularity;
	public Button m_BookedFights;

	// Info Text References
	public TextMeshProUGUI m_PopularityText;
	public TextMeshProUGUI m_DateText;

	// Show/Hide animations
	public Animator m_Animator;

	// Fighter List
	public FightersHorizontalList m_FightersList;
	public CoachesHorizontalList m_CoachesList;
	public TripleButtonOptionsContainer m_Options;

	/// <summary>
	/// Toggled on every Show by UpdateTickerStatus, active only while PlayerData says to warn about
	/// an impending game over.
	/// </summary>
	public GameObject m_EndGameWarningTicker;

	// Disables the grid layout group - introduction of the gymnasium background ruined the grid update - the initial button presses would not make the button icons group correctly
	public DisableComponentInFirstUpdate m_GridDisabler;

	// Badges
	public GameObject m_GymButtonBadge;
	public GameObject m_TrainingButtonBadge;
	public GameObject m_FightersButtonBadge;

	/// <summary>
	/// Colour of the right-hand footer button when it offers the dilemma or the fight; the booking
	/// and next-month buttons use the positive colour instead.
	/// </summary>
	public ColourPaletteType m_FightButtonColour = ColourPaletteType.FIGHT_BUTTON;


	// ============================ INITIALISATION ========================= //

	void Awake()
	{
		// Falls back to an Animator on the same object when none is assigned, so Show and Hide can
		// still play their clips.
		if (m_Animator == null)
		{
			m_Animator = GetComponent<Animator>();
		}
	}


	public override void Show(EScreen screenReplacing)
	{
		// Advancing here, before the refresh below, means the footer and badges are built for the
		// next tutorial stage.
		if(TutorialManager.Stage == TutorialStage.PostFightFeedback)
		{
			TutorialManager.Advance();
		}

		base.Show(screenReplacing);

		// An empty clip name means the screen appears without a show animation.
		if (m_Animator != null && m_ShowAnim.Length > 0)
		{
			m_Animator.Play(m_ShowAnim);
		}

		RefreshScreenValues();

		UpdateTickerStatus();

		// Re-armed on every Show, not only on first load, so the grid fix applies each time the
		// screen returns.
		if (m_GridDisabler != null)
		{
			m_GridDisabler.Restart();
		}
	}

	// ============================ Button Callbacks ========================= //
	void TakeFight()
	{
		// Does nothing when there is no next fight. A bout outside the local league goes through
		// the event poster screen first; a local bout starts directly.
		BoutAgreement ba = PlayerData.GetNextFight();
		if(ba != null)
		{
			// Resets the tab so the screen reopens on the fighter list after the fight.
			ResetToFighterTab();

			if (TutorialManager.Stage == TutorialStage.FirstFight_Fight)
			{
				TutorialManager.Advance();
			}

			if(MusicManager.Instance != null)
			{
				MusicManager.Instance.PlayTrack(MusicManager.TrackName.FIGHT_INTRO, false);
			}

			if(ba.LeagueID != BalanceDatabase.GetLocalLeagueID())
			{
				ScreenFlowManager.Instance.ShowEventPosterScreen(ba);
			}
			else
			{
				ScreenFlowManager.Instance.TakeFightImpl(ba);
			}
			
		}
	}

	void ShowDilemma()
	{
		ResetToFighterTab();
		ScreenFlowManager.Instance.ShowCurrentDilemma();
	}

	void Options()
	{
		ScreenFlowManager.Instance.ShowScreen(EScreen.OPTIONS_SCREEN);
	}

	public override void SetupFooterButtons()
	{
		// Checks run in priority order, and only the first match sets the right-hand button. An
		// open dilemma outranks a fight this month, which outranks a fighter needing a booking.
		// With none of these, the button advances the month.
		if(PlayerData.EventManager.ActiveDilemma != null)
		{
			FooterButtonsControl.SetDoubleButtons("Options", "DilemmaButton", Options, ShowDilemma, ColourPaletteType.NEGATIVE_BUTTON, m_FightButtonColour);
		}
		else if (PlayerData.HasFightThisMonth())
		{
			FooterButtonsControl.SetDoubleButtons("Options", "MainScreenTakeFightTitle", Options, TakeFight, ColourPaletteType.NEGATIVE_BUTTON, m_FightButtonColour);
		}
		else if(PlayerData.GetFighterWithNoFightThatNeedsBooking() != null)
		{
			FooterButtonsControl.SetDoubleButtons("Options", "MainScreenShowFightBooking", Options, ShowFightBooking, ColourPaletteType.NEGATIVE_BUTTON, ColourPaletteType.POSITIVE_BUTTON);
		}
		else 
		{
			FooterButtonsControl.SetDoubleButtons("Options", "NextMonthTitle", Options, AdvanceMonth, ColourPaletteType.NEGATIVE_BUTTON, ColourPaletteType.POSITIVE_BUTTON);
		}
	}

	// ============================ Show|Hide Impl ========================= //
	public override void Hide(EScreen screenReplacingThis)
	{
		base.Hide(screenReplacingThis);

		if (m_Animator != null && m_HideAnim.Length > 0)
		{
			m_Animator.Play(m_HideAnim);
		}

		if(m_FightersList != null)
		{
			m_FightersList.Hide();
		}

		if(m_CoachesList != null)
		{
			m_CoachesList.Hide();
		}
	}

	// ============================ Helper Methods ========================= //
	void ResetToFighterTab()
	{
		if(m_Options != null)
		{
			m_Options.m_CurrentSelected = 0;
		}
	}

	/// <summary>
	/// Owning remove-ads counts as having seen the explanation, so buyers never get it.
	/// </summary>
	bool SeenAdExplanation()
	{
		bool purchased = IAP.IsProductPurchased(ref IAP.REMOVE_ADS_IAP);

		if (purchased)
		{
			return true;
		}

		return PlayerPrefs.GetInt(AD_EXP_KEY, 0) != 0;
	}

	void SaveSeenAdsExplanation()
	{
		PlayerPrefs.SetInt(AD_EXP_KEY, 1);
		PlayerPrefs.Save();
	}

	void SaveSeenAdsExplanationAndShowAd()
	{
		SaveSeenAdsExplanation();

		ShowVideoAdAtEndOfMonth();
	}

	void UpgradeNow()
	{
		// Subscribes before starting the purchase so the result is caught.
		// AdvanceAfterPurchaseAction removes itself, making it a one-shot handler per UpgradeNow
		// call.
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += AdvanceAfterPurchaseAction;

		ModalWindow.ShowPurchasing();

		IAP.PurchaseProduct(ref IAP.REMOVE_ADS_IAP);
	}

	void AdvanceAfterPurchaseAction(UM_PurchaseResult result)
	{
		// With a null result neither branch runs; only the unsubscribe below happens.
		if(result != null)
		{
			// A successful purchase skips the ad and goes straight to the month summary. A failed
			// or cancelled one falls back to the sponsor message, which then advances.
			if (result.isSuccess)
			{
				AdvanceMonthAfterUpgrade();
			}
			else
			{
				ShowVideoAdAtEndOfMonthOnCancel();
			}
		}

		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= AdvanceAfterPurchaseAction;
		
	}

	void AdvanceMonthAfterUpgrade()
	{
		AdvanceMonthImpl();
	}

	void ShowVideoAdAtEndOfMonthOnCancel()
	{
		ShowVideoAdAtEndOfMonth();
	}

	void ShowAdsMessage()
	{
		if(!IAP.IsProductPurchased(ref IAP.REMOVE_ADS_IAP))
		{
			string productPrice = IAP.GetPackPrice(ref IAP.REMOVE_ADS_IAP);
			// The localised message takes the store price of the remove-ads product as its only
			// parameter.
			string priceMessage = LocUtils.GetTermTranslationWithParameters("Tutorial/RemoveAdsExplanationMessage", new List<string> { productPrice }, false);

			// Both answers continue the month advance: No goes to the sponsor message, Yes to the
			// purchase flow.
			ModalWindow.ShowQuery(priceMessage, "No", ShowVideoAdAtEndOfMonth, "Yes", UpgradeNow);

			// Marked as seen as soon as the query is shown, whatever the player answers.
			SaveSeenAdsExplanation();
		}
		else
		{
			ShowVideoAdAtEndOfMonth();
		}
	}

	void ShowVideoAdAtEndOfMonth()
	{
		// AdvanceMonthImpl is passed as the completion callback, so the summary screens come only
		// after the sponsor message closes.
		SponsorMessageOverlay.ShowMonthlySponsorMessage(AdvanceMonthImpl);
	}

	void AdvanceMonth()
	{
		// A fighter still needing a booking blocks the month end and opens that fighter's fight
		// offers instead.
		PlayerFighterInfo fighterNeedingFight = PlayerData.GetFighterWithNoFightThatNeedsBooking();

		if (fighterNeedingFight == null)
		{
			// The month is ended and saved before any ad or purchase flow starts. Those flows only
			// decide which screen shows next.
			PlayerData.EndOfMonth();
			PlayerData.Save();

			if(TutorialManager.Stage == TutorialStage.HireCoach_AdvanceMonth)
			{
				TutorialManager.Advance();
			}

			// If ending the month moved the flow to the game-over screen or its warning, that
			// screen stays and no ad or summary follows.
			if (ScreenFlowManager.Instance.m_CurrentScreen == EScreen.END_GAME_WARNING || ScreenFlowManager.Instance.m_CurrentScreen == EScreen.GAME_OVER)
			{
				return;
			}

			// Ads run only every fourth month, judged by Month as read after EndOfMonth. For Month
			// 5, (5-1)%4 = 0, so the ad runs; for Month 6 the result is 1, so the summary comes
			// directly. A player who has not seen the remove-ads explanation gets it in place of
			// the ad.
			if (!IAP.IsProductPurchased(ref IAP.REMOVE_ADS_IAP) && UnityAdsWrapper.CanShowAds() && ((PlayerData.Month - 1) % 4 == 0))
			{
				if(!SeenAdExplanation())
				{
					ShowAdsMessage();
				}
				else
				{
					ShowVideoAdAtEndOfMonth();
				}
			}
			else
			{
				AdvanceMonthImpl();
			}
		}
		else
		{
			ResetToFighterTab();
			BookFightForFighter(fighterNeedingFight);
		}
	}

	/// <summary>
	/// Shared end of every month-advance route. It refreshes first, so the main screen is current
	/// when the player returns from the summary.
	/// </summary>
	void AdvanceMonthImpl()
	{
		ResetToFighterTab();
		RefreshScreenValues();

		// Show anything?
		if (PlayerData.FighterReports.Count > 0)
		{
			// Months that produced fighter reports use the bullet-point summary; otherwise the
			// plain end-of-month screen is shown.
			ScreenFlowManager.Instance.ShowScreen(EScreen.MONTH_END_BULLET_POINTS);
		}
		else
		{
			ScreenFlowManager.Instance.ShowScreen(EScreen.END_OF_MONTH);
		}
	}

	void ShowFightBooking()
	{
		ResetToFighterTab();
		PlayerFighterInfo fighterNeedingFight = PlayerData.GetFighterWithNoFightThatNeedsBooking();

		if (fighterNeedingFight != null)
		{
			BookFightForFighter(fighterNeedingFight);
		}
	}
	void BookFightForFighter(PlayerFighterInfo fighterNeedingFight)
	{
		if (fighterNeedingFight != null)
		{
			ScreenFlowManager.Instance.ShowFightOffers(fighterNeedingFight, null);
		}
	}

	/// <summary>
	/// Names the fighter in the query. No dismisses it without any action, and Yes opens fight
	/// offers for that fighter.
	/// </summary>
	void QueryIfPlayerWantsToBookAFightForThisFighter(PlayerFighterInfo fighterNeedingFight)
	{
		if (fighterNeedingFight != null)
		{
			string queryBodyText = LocUtils.GetTermTranslationWithParameters("EndMonthBookFightQuery", new List<string> { fighterNeedingFight.NameFull });

			ModalWindow.ShowQuery(queryBodyText, "No", null, "Yes", () => { BookFightForFighter(fighterNeedingFight); });
		}
	}

	/// <summary>
	/// Reputation is a 0..1 value shown as a percentage. The footer is rebuilt on every refresh so
	/// it follows the current dilemma, fight and booking state.
	/// </summary>
	public void RefreshScreenValues()
	{
		// Set the Appeal and Date text
		LocUtils.SetTranslatedStringOnUI(m_PopularityText, LocUtils.GetPercentageStringFromZeroToOne(PlayerData.GetGymReputation()));
		LocUtils.SetTranslatedStringOnUI(m_DateText, PlayerData.CurrentDateString());
		ScreenHeaderControl.RefreshText();

		SetupFooterButtons();

		// Disable fights button if necessary
		if (m_BookedFights != null)
		{
			// The booked-fights button is usable only while at least one fight is booked.
			m_BookedFights.interactable = PlayerData.HasBookedFights();
		}

		if(m_Options != null)
		{
			m_Options.RefreshSelectionColour();

			// Tab index 0 shows the fighter list; any other index shows coaches.
			if(m_Options.m_CurrentSelected == 0)
			{
				ShowFighters();
			}
			else
			{
				ShowCoaches();
 			}
		}

		RefreshBadges();
	}

	void RefreshBadges()
	{
		// These checks rely on the tutorial stage order. The gym badge shows from the sponsor
		// stage onward while no corporate sponsor is set (ID 0). The training badge shows from the
		// coach stage onward while no coach is hired.
		bool showGymButtonBadge = (TutorialManager.Stage >= TutorialStage.SponsorFighter_Main) && (PlayerData.CorporateSponsorID == 0);
		Utils.SetObjectActive(m_GymButtonBadge, showGymButtonBadge);

		bool showTrainingBadge = (TutorialManager.Stage >= TutorialStage.HireCoach_Main) && (PlayerData.Coaches.Count == 0);
		Utils.SetObjectActive(m_TrainingButtonBadge, showTrainingBadge);

		bool showFightersBadge = false;
		// The fighters badge shows when any fighter can take fights but has no sponsor (0). Null
		// entries are skipped, and the scan stops at the first match.
		for (int i = 0; i < PlayerData.Fighters.Count; ++i)
		{
			PlayerFighterInfo fighter = PlayerData.Fighters[i];

			if (fighter != null && fighter.CanTakeFights && fighter.Sponsor == 0)
			{
				showFightersBadge = true;
				break;
			}
		}

		Utils.SetObjectActive(m_FightersButtonBadge, showFightersBadge);
	}

	// ================================= State Functions ================================= //

	public void ShowFighters()
	{
		// The coach list is marked invisible and hidden before the fighter list is shown and
		// repopulated, so only one list is on screen.
		if(m_CoachesList!= null)
		{
			m_CoachesList.SetVisible(false);
			m_CoachesList.Hide();
		}

		if(m_FightersList != null)
		{
			m_FightersList.SetVisible(true);
			m_FightersList.Populate();
		}
	}

	public void ShowCoaches()
	{
		if (m_FightersList != null)
		{
			m_FightersList.SetVisible(false);
			m_FightersList.Hide();
		}

		if (m_CoachesList != null)
		{
			m_CoachesList.SetVisible(true);
			m_CoachesList.Populate();
		}
	}

	void UpdateTickerStatus()
	{
		Utils.SetObjectActive(m_EndGameWarningTicker, PlayerData.ShouldWarnAboutImpendingGameOver);
	}

	// ============================ Tutorial ========================= //

	public override void ApplyTutorialRequirements()
	{
		base.ApplyTutorialRequirements();

		// Each listed stage except FINISHED disables the on-screen buttons, then re-enables only
		// what that step needs. Stages not listed get just the base behaviour.
		switch(TutorialManager.Stage)
		{
			case TutorialStage.Intro:
			{
				DisableOnScreenButtons();
				TutorialApplyIntro();
				break;
			}
			case TutorialStage.FirstFight_EndMonth:
			{
				DisableOnScreenButtons();
				TutorialFirstFightEndMonth();
				break;
			}
			case TutorialStage.FirstFight_Fight:
			{
				DisableOnScreenButtons();
				break;
			}
			case TutorialStage.SponsorFighter_Main:
			{
				DisableOnScreenButtons();
				TutorialSponsorFighter();
				break;
			}
			case TutorialStage.HireCoach_Main:
			{
				DisableOnScreenButtons();
				TutorialHireCoach();
				break;
			}
			case TutorialStage.HireCoach_AdvanceMonth:
			{
				DisableOnScreenButtons();
				TutorialHireCoachAdvanceMonth();
				break;
			}
			case TutorialStage.RecruitSecondFighter_Main:
			{
				DisableOnScreenButtons();
				TutorialRecruitSecondFighter();
				break;
			}
			case TutorialStage.FINISHED:
			{
				// Every check below skips itself while a modal is showing, so an earlier pop-up in
				// this order takes precedence over later ones. Most nudges also need
				// PlayerData.CanNudge, which each stored nudge clears with SetCantNudge.
				DoUpdateNotesCheck();
				DoEasyModeCheck();
				DoFirstDebtCheck();
				DoGymEquipmentCheck();
				DoCorporateSponsorshipCheck();
				DoGymUpgradeCheck();
				DoCoachCheck();

				break;
			}
		}

		// The rating prompt is considered only when no nudge or other modal is open.
		if(!ModalWindow.Showing)
		{
			RatingModal.ShowRatingBoxCheck();
		}
	}

	void EnableListButtons(GameObject listContent)
	{
		if(listContent != null)
		{
			// GetComponentsInChildren also returns a Button on the content object itself, so that
			// one is re-enabled as well.
			Button[] childButtons = listContent.transform.GetComponentsInChildren<Button>();
			if(childButtons != null)
			{
				for (int i = 0; i < childButtons.Length; ++i)
				{
					EnableTutorialDisabledButton(childButtons[i]);
				}
			}
		}
	}

	void TutorialApplyIntro()
	{
		if (m_FightersList != null)
		{
			EnableListButtons(m_FightersList.m_ContentHolder);
		}

		// Only Options goes in the footer, so the tutorial step must be completed through the
		// list.
		FooterButtonsControl.SetLHSButtonFull("Options", Options, ColourPaletteType.NEGATIVE_BUTTON);
	}

	/// <summary>
	/// Tutorial-only month advance: ends and saves the month with no ads or summary screens. It
	/// then advances the tutorial and reapplies the new stage's requirements at once.
	/// </summary>
	void AdvanceMonthNoSummaryOrSequence()
	{
		PlayerData.EndOfMonth();
		PlayerData.Save();
		RefreshScreenValues();

		TutorialManager.Advance();
		TutorialManager.ShowHeaderForCurrentStage();
		ApplyTutorialRequirements();
	}

	void TutorialFirstFightEndMonth()
	{
		FooterButtonsControl.SetDoubleButtons("Options", "NextMonthTitle", Options, AdvanceMonthNoSummaryOrSequence, ColourPaletteType.NEGATIVE_BUTTON, ColourPaletteType.POSITIVE_BUTTON);
	}

	void TutorialHireCoach()
	{
		if(m_CoachesList != null)
		{
			EnableListButtons(m_CoachesList.m_ContentHolder);
		}

		FooterButtonsControl.SetLHSButtonFull("Options", Options, ColourPaletteType.NEGATIVE_BUTTON);
	}

	void TutorialHireCoachAdvanceMonth()
	{
		// Uses the full AdvanceMonth path, which itself advances the tutorial from
		// HireCoach_AdvanceMonth.
		FooterButtonsControl.SetDoubleButtons("Options", "NextMonthTitle", Options, AdvanceMonth, ColourPaletteType.NEGATIVE_BUTTON, ColourPaletteType.POSITIVE_BUTTON);
	}

	void TutorialRecruitSecondFighter()
	{
		if(m_FightersList != null)
		{
			EnableListButtons(m_FightersList.m_ContentHolder);
		}

		FooterButtonsControl.SetLHSButtonFull("Options", Options, ColourPaletteType.NEGATIVE_BUTTON);
	}

	void TutorialSponsorFighter()
	{
		if(m_FightersList != null)
		{
			EnableListButtons(m_FightersList.m_ContentHolder);
		}

		FooterButtonsControl.SetLHSButtonFull("Options", Options, ColourPaletteType.NEGATIVE_BUTTON); 
	}

	void DoCoachCheck()
	{
		// The flag, CantNudge and save are set as soon as the query is shown, so this warning is
		// offered once whatever the answer.
		if (PlayerData.CanNudge && TutorialManager.Stage == TutorialStage.FINISHED && PlayerData.Coaches.Count == 0 && PlayerData.Fighters.Count > 0 && !TutorialManager.HasWarnedAboutCoaches && !ModalWindow.Showing)
		{
			ModalWindow.ShowQuery("Tutorial/NoCoachWarning", "No", null, "Yes", ShowCoachRecruitment);

			TutorialManager.HasWarnedAboutCoaches = true;
			PlayerData.SetCantNudge();
			PlayerData.Save();
		}
	}

	void DoEasyModeCheck()
	{
		// Wins count at half weight, so the nudge needs losses of at least half the wins and at
		// least MIN_LOSSES: 20 wins and 8 losses does not qualify (8 >= 10 fails), while 16 wins
		// and 8 losses does.
		int wins = PlayerData.TeamRecord.Record.Wins / 2;
		int losses = PlayerData.TeamRecord.Record.Losses;

		if(TutorialManager.Stage == TutorialStage.FINISHED && !PlayerData.EasyMode && losses >= wins && losses >= MIN_LOSSES && !TutorialManager.HasSeenEasyModeNudge && !ModalWindow.Showing)
		{
			// The nudge is stored as seen right away, not from the Confirm callback.
			ModalWindow.ShowMessage("Tutorial/EasyModeNudgeMessage", "Confirm", null, true);

			TutorialManager.HasSeenEasyModeNudge = true;
			PlayerData.SetCantNudge();
			PlayerData.Save();
		}
	}

	void DoUpdateNotesCheck()
	{
		if(TutorialManager.Stage == TutorialStage.FINISHED && PlayerData.NeedsToShowUpdateNotes && !ModalWindow.Showing)
		{
			UpdateNotesModal.Show();
		}
	}

	void DoGymUpgradeCheck()
	{
		// Fires only after the in-game year passes 2015. The seen flag is set only in the confirm
		// callback StoreSeenGymUpgradeMsg, not when the message is shown.
		if(PlayerData.CanNudge && TutorialManager.Stage == TutorialStage.FINISHED && !TutorialManager.GymUpgradesUnlocked && !ModalWindow.Showing && PlayerData.Year > 2015)
		{
			ModalWindow.ShowMessage("Tutorial/GymUpgradeUnlocked", "Confirm", StoreSeenGymUpgradeMsg, true);
		}
	}

	void DoFirstDebtCheck()
	{
		// Unlike most nudges this one ignores CanNudge and fires on the first negative bank
		// balance.
		if(TutorialManager.Stage == TutorialStage.FINISHED && !TutorialManager.HasSeenDebtNudge && PlayerData.BankBalance < 0 && !ModalWindow.Showing)
		{
			ModalWindow.ShowMessage("Tutorial/DebtNudgeMessage", "Confirm", StoreSeenDebtCheck, true);
		}
	}

	void StoreSeenDebtCheck()
	{
		TutorialManager.HasSeenDebtNudge = true;
		PlayerData.SetCantNudge();
		PlayerData.Save();
	}

	void DoGymEquipmentCheck()
	{
		// A player who already owns equipment is marked as nudged silently, so the message cannot
		// appear later even if that changes.
		bool hasEquip = PlayerData.HasGymEquipment();

		if(PlayerData.CanNudge && TutorialManager.Stage == TutorialStage.FINISHED && !TutorialManager.GymEquipmentNudged && !ModalWindow.Showing && !hasEquip)
		{
			ModalWindow.ShowMessage("Tutorial/GymEquipmentNudgeMessage", "Confirm", StoreSeenGymEquipMsg, true);
		}
		else if(!TutorialManager.GymEquipmentNudged && hasEquip)
		{
			TutorialManager.GymEquipmentNudged = true;
		}
	}

	void DoCorporateSponsorshipCheck()
	{
		// As with equipment, having a sponsor marks the nudge as done without showing it.
		bool hasSponsor = (PlayerData.CorporateSponsorID != 0);

		if(PlayerData.CanNudge && !hasSponsor && TutorialManager.Stage == TutorialStage.FINISHED && !TutorialManager.CorporateSponsorshipNudged && !ModalWindow.Showing)
		{
			ModalWindow.ShowMessage("Tutorial/CorpSponsorNudgeMessage", "Confirm", StoreSeenCorpSponsorMsg, true);
		}
		else if(!TutorialManager.CorporateSponsorshipNudged && hasSponsor)
		{
			TutorialManager.CorporateSponsorshipNudged = true;
		}
	}

	void ShowCoachRecruitment()
	{
		ScreenFlowManager.Instance.ShowScreen(EScreen.AVAILABLE_COACHES_LIST);
	}

	void StoreSeenGymUpgradeMsg()
	{
		TutorialManager.GymUpgradesUnlocked = true;
		PlayerData.SetCantNudge();
		PlayerData.Save();
	}

	void StoreSeenGymEquipMsg()
	{
		TutorialManager.GymEquipmentNudged = true;
		PlayerData.SetCantNudge();
		PlayerData.Save();
	}

	void StoreSeenCorpSponsorMsg()
	{
		TutorialManager.CorporateSponsorshipNudged = true;
		PlayerData.SetCantNudge();
		PlayerData.Save();
	}

	public override void UndoTutorialEffects()
	{
		base.UndoTutorialEffects();
	}

}

/*
 * Shows a one-button message or a two-button query on the main modal canvas, or a one-button
 * message on a separate help canvas, but never at the moment it is asked for. The static
 * ShowMessage and ShowQuery only store the request on the singleton, and LateUpdate turns a stored
 * request into visible UI once Time.frameCount reaches 100. Showing a request enables a canvas,
 * switches buttons on or off, rewires their clicks, sizes the text area from its line count,
 * slides the panel in with DOTween and pauses the current screen through ScreenFlowManager. Each
 * button click runs HideModal before the caller's action, which closes both canvases and lifts the
 * pause.
 */
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// ----------------------------------------------------------------------------------------------------

public class ModalWindow : Singleton<ModalWindow>
{
	protected ModalWindow() {} // disable default constructor

	public Canvas			m_ModalCanvas;
	public Canvas			m_HelpModalCanvas;

	// Start off screen and tween on
	public RectTransform	m_ModalPanelRect;
	public RectTransform	m_HelpModalPanelRect;
	/// <summary>
	/// Duration of the slide-in tween passed to DOTween.To, in seconds.
	/// </summary>
	public float			m_ShowTweenTime = 0.5f;
	/// <summary>
	/// Fixed width given to m_Outline each time SetText sizes it.
	/// </summary>
	public float			m_OutlineWidth = 620.0f;
	/// <summary>
	/// Added to the computed text height to get the outline height: with a text height of 220, the
	/// outline becomes 620 by 420.
	/// </summary>
	public float			m_OutlineHeightAddition = 200.0f;

	/// <summary>
	/// Divides the range between the min and max text heights into per-line steps; SetText skips
	/// sizing entirely when this is zero or less, which also avoids dividing by zero.
	/// </summary>
	public int				m_MaxNumLines = 30;
	/// <summary>
	/// Height used for a single line of text; each further line adds (max - min) / m_MaxNumLines,
	/// so the defaults give 100 for one line and 130 for two.
	/// </summary>
	public float			m_MinTextHeight = 100.0f;
	/// <summary>
	/// Height reached at m_MaxNumLines + 1 lines (31 lines gives 1000 with the defaults); nothing
	/// caps it, so longer text grows past this value.
	/// </summary>
	public float			m_MaxTextHeight = 1000.0f;

	/// <summary>
	/// One tween shared by both panels, so starting any show finishes whichever slide is still
	/// running.
	/// </summary>
	private Tweener			m_CurrentTween;

	/// <summary>
	/// Holds the arguments of one ShowMessage call until LateUpdate displays it.
	/// </summary>
	private class PendingShowMsg
	{
		public string		m_Term;
		public string		m_ButtonLabel;
		public UnityAction	m_Action;
		public bool			m_HelpModal;

		public PendingShowMsg(string messageTerm, string buttonLabel, UnityAction action, bool use_help_modal)
		{
			m_Term = messageTerm;
			m_ButtonLabel = buttonLabel;
			m_Action = action;
			m_HelpModal = use_help_modal;
		}
	}

	/// <summary>
	/// A query reuses the base fields for its left button and always passes false for the help
	/// flag, so queries only ever appear on the main canvas.
	/// </summary>
	private class PendingShowQuery : PendingShowMsg
	{
		public UnityAction m_RightAction;
		public string m_RightButtonLabel;

		public PendingShowQuery(string messageTerm, string leftButtonLabel, UnityAction leftAction, string rightButtonLabel, UnityAction rightAction) : base(messageTerm, leftButtonLabel, leftAction, false)
		{
			m_RightAction = rightAction;
			m_RightButtonLabel = rightButtonLabel;
		}
	}

	/// <summary>
	/// One slot per kind of request: a second ShowMessage before the next LateUpdate replaces the
	/// first one, which is never shown.
	/// </summary>
	private PendingShowMsg m_PendingMessage;
	private PendingShowQuery m_PendingQuery;
	/// <summary>
	/// Set by ShowPurchasing and cleared whenever a stored message or query is displayed.
	/// </summary>
	private bool m_PurchasingShowing = false;

	// Have to do query pages differently for backgrounds and buttons
	public TextMeshProUGUI		m_QueryText;
	/// <summary>
	/// Visible only for one-button messages on the main canvas; ShowQueryInternal hides it.
	/// </summary>
	public Button				m_QueryAcknowledge;
	public TextMeshProUGUI		m_QueryAckText;
	/// <summary>
	/// Left button of a query; it receives the left label and action.
	/// </summary>
	public Button				m_QueryNo;
	public TextMeshProUGUI		m_QueryNoText;
	/// <summary>
	/// Right button of a query; it receives the right label and action.
	/// </summary>
	public Button				m_QueryYes;
	public TextMeshProUGUI		m_QueryYesText;

	// Help modal page
	public TextMeshProUGUI		m_HelpModalText;
	public Button				m_HelpModalAcknowledge;
	public TextMeshProUGUI		m_HelpModalAckText;

	/// <summary>
	/// Resized by SetText whatever text object is being filled.
	/// </summary>
	public RectTransform		m_Outline;
	public RectTransform		m_HolderObject;
	/// <summary>
	/// SetText writes the same minimum height to both layout elements, including the one on the
	/// canvas not being shown.
	/// </summary>
	public LayoutElement		m_QueryTextLayoutElement;
	public LayoutElement		m_HelpModalTextLayoutElement;

	// ----------------------------------------------------------------------------------------------------

	public static bool	Showing
	{
		// Counts stored requests as showing, so callers see a modal as up from the moment it is
		// asked for, even before frame 100. It also reads the UpdateNotesModal singleton, so that
		// object must exist.
		get
		{
			return (Singleton<ModalWindow>.Instance.m_ModalCanvas != null && Singleton<ModalWindow>.Instance.m_ModalCanvas.enabled)
						|| (Singleton<ModalWindow>.Instance.m_HelpModalCanvas != null && Singleton<ModalWindow>.Instance.m_HelpModalCanvas.enabled)
						|| Singleton<ModalWindow>.Instance.m_PendingMessage != null
						|| Singleton<ModalWindow>.Instance.m_PendingQuery != null
						|| Singleton<UpdateNotesModal>.Instance.Visible;
		}
	}

	// ----------------------------------------------------------------------------------------------------

	public static void	ShowMessage(string messageTerm, string buttonLabel = "Confirm", UnityAction action = null, bool use_help_modal = false)
	{
		// Only stores the request; the window appears in a later LateUpdate, never inside this
		// call.
		if (Singleton<ModalWindow>.Instance != null)
		{
			Singleton<ModalWindow>.Instance.m_PendingMessage = new PendingShowMsg(messageTerm, buttonLabel, action, use_help_modal);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void		SetScreensPaused(bool paused)
	{
		// The current screen stays paused from the moment a message or query is displayed until a
		// button click reaches HideModal.
		Singleton<ScreenFlowManager>.Instance.SetCurrentScreenPauseState(paused);
	}

	// ----------------------------------------------------------------------------------------------------

	private void		PlayShowTween(RectTransform rect)
	{
		// Snaps the panel to ScreenFlowManager's hidden position and tweens it to the showing
		// target with its ease-in curve. Nothing happens if the rect or the manager is missing.
		ScreenFlowManager instanceRef = Singleton<ScreenFlowManager>.Instance;

		if (rect != null && instanceRef != null)
		{
			Vector2 tweenHide = instanceRef.m_TweenHide;
			Vector2 endPos = instanceRef.m_TweenShowingTarget;

			// Only the x offset is scaled, so the hidden position stays off screen horizontally on
			// wider or narrower aspect ratios.
			tweenHide.x *= Utils.GetAspectAdjustMultiplier();

			// Snap into position
			rect.anchoredPosition = tweenHide;

			// Kill(true) completes the old tween first, so a panel still sliding jumps to its
			// showing position rather than stopping part way before the new tween takes over.
			if (m_CurrentTween != null && !m_CurrentTween.IsComplete())
			{
				m_CurrentTween.Kill(true);
				m_CurrentTween = null;
			}

			// The lambdas capture rect, so the tween reads and writes that panel's
			// anchoredPosition each step.
			m_CurrentTween = DOTween.To(() => rect.anchoredPosition, curTarg => rect.anchoredPosition = curTarg, endPos, m_ShowTweenTime);
			m_CurrentTween.SetEase(instanceRef.m_AnimEaseIn);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void		ShowMessageInternal(string messageTerm, string buttonLabel, UnityAction action, bool use_help_modal)
	{
		// Both canvases must be assigned even for a main-canvas message; if either is missing, the
		// request is dropped without showing anything.
		if (m_ModalCanvas != null && m_HelpModalCanvas != null)
		{
			if (use_help_modal)
			{
				m_HelpModalCanvas.enabled = true;

				SetButtonEnabled(m_HelpModalAcknowledge, true);

				SetActionsOnButton(m_HelpModalAcknowledge, m_HelpModalAckText, buttonLabel, action);

				SetText(messageTerm, m_HelpModalText);

				PlayShowTween(m_HelpModalPanelRect);
			}
			else
			{
				// The No and Yes buttons may still be active from an earlier query, so they are
				// hidden here before the acknowledge button is shown.
				m_ModalCanvas.enabled = true;

				SetButtonEnabled(m_QueryNo, false);
				SetButtonEnabled(m_QueryYes, false);
				SetButtonEnabled(m_QueryAcknowledge, true);

				SetActionsOnButton(m_QueryAcknowledge, m_QueryAckText, buttonLabel, action);

				SetText(messageTerm, m_QueryText);

				PlayShowTween(m_ModalPanelRect);
			}
			// The pause happens for either branch, after the tween has started.
			SetScreensPaused(true);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void		SetText(string messageTerm, TextMeshProUGUI text_object)
	{
		if (text_object != null)
		{
			// The translation is measured before it is assigned, so the text area height matches
			// the new string and not the previous one.
			string translation = LocUtils.GetTranslationWithDefault(messageTerm);
			// GetTextInfo lays the string out with the text object's current font and size to get
			// lineCount without displaying it.
			TMP_TextInfo text_info = text_object.GetTextInfo(translation);

			if (text_info != null)
			{
				if (m_MaxNumLines > 0)
				{
					// Linear step per line: with 100, 1000 and 30, five lines give 100 + 4 × 30 =
					// 220. An empty layout with lineCount 0 gives 70.
					float	text_height = m_MinTextHeight + ((text_info.lineCount - 1) * ((m_MaxTextHeight - m_MinTextHeight) / m_MaxNumLines));

					if (m_QueryTextLayoutElement != null)
					{
						m_QueryTextLayoutElement.minHeight = text_height;
					}
					if (m_HelpModalTextLayoutElement != null)
					{
						m_HelpModalTextLayoutElement.minHeight = text_height;
					}
					if (m_Outline != null)
					{
						m_Outline.sizeDelta = new Vector2(m_OutlineWidth, m_OutlineHeightAddition + text_height);
					}
				}
			}

			// The text is set even when measuring failed or m_MaxNumLines disables sizing; the
			// sizes then keep their previous values.
			LocUtils.SetTranslatedStringOnUI(text_object, translation, true);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void		SetButtonEnabled(Button button, bool active)
	{
		if (button != null)
		{
			// Switches the whole button object, so a hidden button takes no space and no clicks.
			button.gameObject.SetActive(active);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void		SetActionsOnButton(Button button, TextMeshProUGUI textComp, string label, UnityAction action)
	{
		if (button != null)
		{
			// Clears the callbacks left by the previous modal so they cannot fire again on the
			// same button.
			button.onClick.RemoveAllListeners();
			// HideModal is added first, so the modal closes and the pause lifts before the
			// caller's action runs; an action that calls ShowMessage therefore queues a fresh
			// modal rather than having it hidden.
			button.onClick.AddListener(HideModal);
			if (action != null)
			{
				button.onClick.AddListener(action);
			}

			LocUtils.SetTranslatedStringOnUI(textComp, label, true);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void		HideModal()
	{
		// Both canvases are hidden whichever one was shown, so one handler serves every button.
		if (m_ModalCanvas != null)
		{
			m_ModalCanvas.enabled = false;
		}

		if (m_HelpModalCanvas != null)
		{
			m_HelpModalCanvas.enabled = false;
		}

		SetScreensPaused(false);
		// Re-shows the tutorial header for the current stage after the modal is dismissed.
		TutorialManager.ShowHeaderForCurrentStage();
	}

	// ----------------------------------------------------------------------------------------------------

	public static void	ShowQuery(string messageTerm, string leftButtonLabel, UnityAction leftAction, string rightButtonLabel, UnityAction rightAction)
	{
		// Left label and action go to the No button, right label and action to the Yes button. A
		// second call before display replaces the stored query.
		if (Singleton<ModalWindow>.Instance != null)
		{
			Singleton<ModalWindow>.Instance.m_PendingQuery = new PendingShowQuery(messageTerm, leftButtonLabel, leftAction, rightButtonLabel, rightAction);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void		ShowQueryInternal(string messageTerm, string leftButtonLabel, UnityAction leftAction, string rightButtonLabel, UnityAction rightAction)
	{
		// Unlike messages, only the main canvas is required here.
		if (m_ModalCanvas != null)
		{
			m_ModalCanvas.enabled = true;

			SetButtonEnabled(m_QueryNo, true);
			SetButtonEnabled(m_QueryYes, true);
			// The acknowledge button may be active from an earlier message, so it is hidden here.
			SetButtonEnabled(m_QueryAcknowledge, false);

			SetActionsOnButton(m_QueryNo, m_QueryNoText, leftButtonLabel, leftAction);

			SetActionsOnButton(m_QueryYes, m_QueryYesText, rightButtonLabel, rightAction);

			SetText(messageTerm, m_QueryText);

			SetScreensPaused(true);

			PlayShowTween(m_ModalPanelRect);
		}
	}

	// ----------------------------------------------------------------------------------------------------

	public static void	ShowPurchasing()
	{
		// Only raises m_PurchasingShowing; nothing is drawn by this call.
		if (Singleton<ModalWindow>.Instance != null)
		{
			Singleton<ModalWindow>.Instance.ShowPurchasingInternal();
		}
	}

	// ----------------------------------------------------------------------------------------------------

	// Unity IAP way of showing purchasing - simpleset for this screen. Move panel onto screen and listen for results, returning to the store screen when it's done
	// Currently we're doing something a bit custom to hide this a bit and not show it all the time it's not needed
	private void		ShowPurchasingUnityInternal()
	{
		if (m_ModalCanvas != null)
		{
			m_ModalCanvas.enabled = true;

			ScreenFlowManager instanceRef = Singleton<ScreenFlowManager>.Instance;

			if (m_ModalPanelRect != null && instanceRef != null)
			{
				Vector2 tweenHide = instanceRef.m_TweenHide;
				tweenHide.x *= Utils.GetAspectAdjustMultiplier();

				m_ModalPanelRect.anchoredPosition = tweenHide;
				if (m_HelpModalPanelRect != null)
				{
					m_HelpModalPanelRect.anchoredPosition = tweenHide;
				}
			}
		}

		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += HidePurchasingPostPurchaseResult;
	}

	// ----------------------------------------------------------------------------------------------------

	private void	ShowPurchasingInternal()
	{
		m_PurchasingShowing = true;
	}

	// ----------------------------------------------------------------------------------------------------

	private void	HidePurchasingPostPurchaseResult(UM_PurchaseResult result)
	{
		HidePurchasing();
	}

	// ----------------------------------------------------------------------------------------------------

	private void		HidePurchasingUnityInternal()
	{
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= HidePurchasingPostPurchaseResult;

		if (m_ModalCanvas != null)
		{
			m_ModalCanvas.enabled = false;
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void			HidePurchasing()
	{
		if (m_PurchasingShowing)
		{
			m_PurchasingShowing = false;
		}
	}

	// ----------------------------------------------------------------------------------------------------

	private void		LateUpdate()	// Use LateUpdate more reliable
	{
		// Pretty cheeky but in order to stop the ModalWindow showing at the game load, we wait a while before initiating it showing

		if (Time.frameCount >= 100)
		{
			// The message is handled before the query; a query waits while the main canvas shows a
			// message or another query, so neither is overwritten.
			if (m_PendingMessage != null)
			{
				// Displaying a stored message clears the purchasing flag first.
				HidePurchasing();

				ShowMessageInternal(m_PendingMessage.m_Term, m_PendingMessage.m_ButtonLabel, m_PendingMessage.m_Action, m_PendingMessage.m_HelpModal);
				// The slot is emptied only after display, so Showing stays true throughout.
				m_PendingMessage = null;
			}

			// A message shown this same frame on the help canvas does not hold the query back,
			// because only the main canvas is checked. With no main canvas assigned, the query is
			// consumed without being displayed.
			if (m_PendingQuery != null && (m_ModalCanvas == null || !m_ModalCanvas.enabled))
			{
				HidePurchasing();

				// The left button's label and action come from the base-class fields.
				ShowQueryInternal(m_PendingQuery.m_Term, m_PendingQuery.m_ButtonLabel, m_PendingQuery.m_Action, m_PendingQuery.m_RightButtonLabel, m_PendingQuery.m_RightAction);
				m_PendingQuery = null;
			}
		}
	}
}

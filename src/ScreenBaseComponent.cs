using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every screen in ScreenFlowManager.m_Screens. A screen is drawn by the Canvas on its
/// object: Show turns it on, sets up the footer and the header; the hide movement turns it off when
/// it has slid away.
/// </summary>
public class ScreenBaseComponent : MonoBehaviour
{
	public EScreen m_ScreenType = EScreen.NONE;
	/// <summary>Left unset, the help tag is the screen's type when there is help text for it; an empty tag gives the screen no help.</summary>
	public string m_HelpTextTag = null;
	public string m_TutorialTextTag = string.Empty;
	public string m_ShowAnim = "Show";
	public string m_HideAnim = "Hide";

	private Tween m_HideTween;
	private List<Button> m_TutorialDisabledButtons = new List<Button>();
	private static List<Button> s_PausedButtons = new List<Button>();

	public EScreen ScreenType { get { return m_ScreenType; } }
	public string HelpTextTag
	{
		get
		{
			string term = "ScreenHelp/" + m_ScreenType;
			return m_HelpTextTag ?? (I2.Loc.LocUtils.GetTranslationWithDefault(term) != term ? m_ScreenType.ToString() : string.Empty);
		}
	}
	public string TutorialTextTag { get { return m_TutorialTextTag; } }
	public bool ShowHelpButton { get { return HelpTextTag != string.Empty; } }
	public bool ShowScreenshotButton { get { return GetShareScreenshotText() != string.Empty; } }
	public virtual bool SubMenu { get { return false; } }
	public virtual bool ShowDefaultScreenHeader { get { return true; } }

	public virtual void Show(EScreen screenReplacing)
	{
		m_HideTween = null;
		SetCanvasEnabled(true);
		ScreenHeaderControl.SetVisible(ShowDefaultScreenHeader);
		SetupFooterButtons();
	}

	public virtual void Hide(EScreen screenReplacingThis)
	{
	}

	public virtual void SetupFooterButtons()
	{
		FooterButtonsControl.HideButtons();
	}

	public virtual void ApplyTutorialRequirements()
	{
		TutorialManager.ShowHeaderForCurrentStage();
	}

	public virtual void UndoTutorialEffects()
	{
		m_TutorialDisabledButtons.ForEach(button => button.interactable = true);
		m_TutorialDisabledButtons.Clear();
	}

	public virtual string GetShareScreenshotText()
	{
		return string.Empty;
	}

	public void SetCanvasEnabled(bool enabled)
	{
		Canvas canvas = GetComponent<Canvas>();
		if (canvas != null)
		{
			canvas.enabled = enabled;
		}
	}

	private Tween Move(Vector2 from, Vector2 to, float duration, Ease ease)
	{
		RectTransform rect = (RectTransform)transform;
		rect.anchoredPosition = from;
		return DOTween.To(() => rect.anchoredPosition, pos => rect.anchoredPosition = pos, to, duration).SetEase(ease);
	}

	public void PlayHideMovement(EScreen nextScreen)
	{
		ScreenFlowManager flow = ScreenFlowManager.Instance;
		m_HideTween = Move(flow.m_TweenShowingTarget, flow.m_TweenHide, flow.m_AnimDurationOut, flow.m_AnimEaseOut);
	}

	/// <summary>MAIN rises from below; the other screens come in from the side.</summary>
	public void PlayShowMovement(EScreen prevScreen)
	{
		ScreenFlowManager flow = ScreenFlowManager.Instance;
		Move(m_ScreenType == EScreen.MAIN ? flow.m_TweenStartMain : flow.m_TweenStart, flow.m_TweenShowingTarget, flow.m_AnimDuration, flow.m_AnimEaseIn);
	}

	private void Update()
	{
		if (m_HideTween != null && m_HideTween.IsComplete())
		{
			m_HideTween = null;
			SetCanvasEnabled(false);
		}
	}

	/// <summary>While a modal is up the screen's buttons and the footer can't be pressed.</summary>
	public void PauseForModalScreen()
	{
		List<Button> buttons = new List<Button>(GetComponentsInChildren<Button>());
		buttons.AddRange(FooterButtonsControl.Instance.GetComponentsInChildren<Button>());
		foreach (Button button in buttons)
		{
			if (button.interactable)
			{
				button.interactable = false;
				s_PausedButtons.Add(button);
			}
		}
	}

	public void UnPauseForModalScreen()
	{
		s_PausedButtons.ForEach(button => button.interactable = true);
		s_PausedButtons.Clear();
	}

	protected void DisableOnScreenButtons()
	{
		foreach (Button button in GetComponentsInChildren<Button>())
		{
			if (button.interactable)
			{
				button.interactable = false;
				m_TutorialDisabledButtons.Add(button);
			}
		}
	}

	protected void EnableTutorialDisabledButton(Button button)
	{
		button.interactable = true;
		m_TutorialDisabledButtons.Remove(button);
	}

	/// <summary>Shows the lines, one under another, in the text.</summary>
	protected static void ShowLines(TextMeshProUGUI text, params string[] lines)
	{
		I2.Loc.LocUtils.SetTranslatedStringOnUI(text, string.Join("\n", lines), true);
	}

	protected static string Format(string term, params object[] values)
	{
		return I2.Loc.LocUtils.GetTermTranslationWithUntranslatedParameters(term, new List<object>(values).ConvertAll(v => v.ToString()), false);
	}

	protected void SetupFighterAgeHeightReach(PlayerFighterInfo fighter, TextMeshProUGUI age, TextMeshProUGUI height, TextMeshProUGUI reach)
	{
		I2.Loc.LocUtils.SetTranslatedStringOnUI(age, fighter.Fighter.Age.ToString());
	}
}

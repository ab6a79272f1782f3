/*
 * Shows a sponsor overlay in one of two forms: before a fight with the event name, or as a monthly
 * message. The relevant text slides in with a DOTween tween, and pressing the button shows an ad
 * and then runs the caller's action. The static entry points blank all three texts, store the
 * action and call Show, which enables the canvas and button and writes the message term.
 * ShowAdAndHide picks the ad type from the stored form, and HidePostAd hides the canvas and runs
 * the action.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class SponsorMessageOverlay : Singleton<SponsorMessageOverlay> {
    private const string PREFIGHT = "SponsorMessageFight";

    private const string MONTH = "SponsorMessageMonthly";

    public Canvas m_Canvas;

    public TMPro.TextMeshProUGUI m_MessageText;

    public TMPro.TextMeshProUGUI m_EventTitle;

    public TMPro.TextMeshProUGUI m_EventSubTitle;

    public Button m_Button;

    public float m_ShowTweenTime = 0.5f;

    public Vector2 m_ShowTarget = new Vector2(0f, 200f);

    /// <summary>
    /// Decides which text gets the message term, which rect tweens in, and which ad is shown.
    /// </summary>
    private bool m_PrefightMessage;

    private Tweener m_CurrentTween;

    private Action m_PostAdActionForMessage;

    protected SponsorMessageOverlay() {
    }

    public static void ShowPrefightSponsorMessage(string eventName, Action postAdAction) {
        Singleton<SponsorMessageOverlay>.Instance.BlankText();
        // The event title is set after BlankText, so only the prefight form shows an event name.
        I2.Loc.LocUtils.SetTranslatedStringOnUI(Singleton<SponsorMessageOverlay>.Instance.m_EventTitle, eventName, true, false);
        Singleton<SponsorMessageOverlay>.Instance.m_PostAdActionForMessage = postAdAction;
        Singleton<SponsorMessageOverlay>.Instance.Show(true, PREFIGHT);
    }

    public static void ShowMonthlySponsorMessage(Action postAdAction) {
        Singleton<SponsorMessageOverlay>.Instance.BlankText();
        Singleton<SponsorMessageOverlay>.Instance.m_PostAdActionForMessage = postAdAction;
        Singleton<SponsorMessageOverlay>.Instance.Show(false, MONTH);
    }

    private void BlankText() {
        I2.Loc.LocUtils.SetTranslatedStringOnUI(m_MessageText, string.Empty, true, false);
        I2.Loc.LocUtils.SetTranslatedStringOnUI(m_EventTitle, string.Empty, true, false);
        I2.Loc.LocUtils.SetTranslatedStringOnUI(m_EventSubTitle, string.Empty, true, false);
    }

    private void Show(bool prefight, string msg) {
        SetCanvasEnabled(true);
        m_PrefightMessage = prefight;
        SetButtonEnabled(true);
        // The prefight form puts the term in the subtitle under the event title; the monthly form
        // uses the main message text.
        I2.Loc.LocUtils.SetTranslatedStringOnUI(prefight ? m_EventSubTitle : m_MessageText, msg, true, false);
        PlayShowTween();
    }

    private void SetCanvasEnabled(bool enable) {
        if (m_Canvas != null) {
            m_Canvas.enabled = enable;
        }
    }

    private void SetButtonEnabled(bool enable) {
        if (m_Button != null) {
            m_Button.interactable = enable;
        }
    }

    public void ShowAdAndHide() {
        // The button is disabled first, so further presses during the ad do nothing.
        SetButtonEnabled(false);
        BlankText();
        if (m_PrefightMessage) {
            // The prefight form hides only when the interstitial's callback runs.
            AdMobWrapper.ShowInterstitial(HidePostAd);
        } else {
            // The monthly form hides and runs the action straight away, passing no callbacks to
            // the rewarded ad.
            UnityAdsWrapper.ShowAdForReward(null, null);
            HidePostAd();
        }
    }

    private void HidePostAd() {
        SetCanvasEnabled(false);
        // The action is cleared before it runs, so one message triggers it at most once and an
        // action that shows another message keeps that message's action.
        if (m_PostAdActionForMessage != null) {
            Action action = m_PostAdActionForMessage;
            m_PostAdActionForMessage = null;
            action();
        }
    }

    private RectTransform GetTweeningRect() {
        if (m_PrefightMessage) {
            if (m_EventTitle != null) {
                // The prefight form slides the event title, not the subtitle that holds the term.
                return m_EventTitle.rectTransform;
            }
        } else if (m_MessageText != null) {
            return m_MessageText.rectTransform;
        }
        return null;
    }

    private void PlayShowTween() {
        RectTransform tweeningRect = GetTweeningRect();
        if (tweeningRect != null) {
            ScreenFlowManager instance = Singleton<ScreenFlowManager>.Instance;
            if (instance != null) {
                Vector2 tweenStartMain = instance.m_TweenStartMain;
                // The start x from ScreenFlowManager is scaled by the aspect multiplier; the tween
                // then moves to m_ShowTarget.
                tweenStartMain.x *= Utils.GetAspectAdjustMultiplier();
                tweeningRect.anchoredPosition = tweenStartMain;
                // An earlier unfinished tween is killed with completion, so it no longer drives
                // its rect.
                if (m_CurrentTween != null && !m_CurrentTween.IsComplete()) {
                    m_CurrentTween.Kill(true);
                    m_CurrentTween = null;
                }
                // The getter reads the position when the tween runs, so it starts from the
                // position set just above.
                m_CurrentTween = DOTween.To(() => tweeningRect.anchoredPosition, delegate (Vector2 curTarg) {
                    tweeningRect.anchoredPosition = curTarg;
                }, m_ShowTarget, m_ShowTweenTime);
                m_CurrentTween.SetEase(instance.m_AnimEaseIn);
            }
        }
    }
}

/*
 * Scrolls a TextMeshPro label sideways by moving its RectTransform left from its design-time
 * anchored position. The offset wraps at the text's preferred width, so the motion loops. Awake
 * records the start position, and OnEnable puts the label back there and zeroes the accumulated
 * position. DoScroll runs from whichever of Update, LateUpdate or FixedUpdate m_UpdateType
 * selects, moving m_ScrollSpeed times m_ScrollAmountPerSpeedUnit units per second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScrollingText : MonoBehaviour {
    [System.Serializable]
    public enum UpdateType {
        LateUpdate,
        FixedUpdate,
        Update
    }

    /// <summary>
    /// Only the callback matching this value moves the text, so the label moves once per frame or
    /// once per physics step.
    /// </summary>
    public UpdateType m_UpdateType;

    public TMPro.TextMeshProUGUI m_Scroller;

    public float m_ScrollSpeed;

    public float m_ScrollAmountPerSpeedUnit = 20f;

    public bool m_PixelLock = true;

    private RectTransform m_TextRect;

    private float m_ScrollerWidth;

    private Vector2 m_StartPos = Vector2.zero;

    private float m_ScrollPosition;

    private IEnumerator m_Coroutine;

    private void Awake() {
        if (m_Scroller != null) {
            m_TextRect = m_Scroller.GetComponent<RectTransform>();
            // The start position is captured once. Without a scroller, m_TextRect stays null and
            // every reset and scroll step is skipped.
            m_StartPos = m_TextRect.anchoredPosition;
        }
    }

    private void OnEnable() {
        ResetScroll();
    }

    private void ResetScroll() {
        if (m_Scroller != null && m_TextRect != null) {
            m_TextRect.anchoredPosition = m_StartPos;
            m_ScrollerWidth = m_Scroller.preferredWidth;
            m_ScrollPosition = 0f;
        }
    }

    private void FixedUpdate() {
        if (m_UpdateType == UpdateType.FixedUpdate) {
            DoScroll();
        }
    }

    private void LateUpdate() {
        if (m_UpdateType == UpdateType.LateUpdate) {
            DoScroll();
        }
    }

    private void Update() {
        if (m_UpdateType == UpdateType.Update) {
            DoScroll();
        }
    }

    private void DoScroll() {
        if (m_Scroller != null && m_TextRect != null) {
            // The width is read again on every step, so a text change takes effect as a new wrap
            // length without a reset.
            float preferredWidth = m_Scroller.preferredWidth;
            if (m_ScrollerWidth != preferredWidth || m_Scroller.hasChanged) {
                m_ScrollerWidth = preferredWidth;
            }
            if (m_PixelLock) {
                // In pixel-lock mode the shown offset is rounded to whole units; the position
                // itself keeps the fractions so slow speeds still move.
                m_ScrollPosition += m_ScrollSpeed * m_ScrollAmountPerSpeedUnit * Time.deltaTime;
                float shownPosition = Mathf.Round(m_ScrollPosition);
                // The modulo wraps the offset into [0, width) from the design-time x, e.g.
                // position 530 with width 500 gives start x - 30. Empty text stays at the start.
                m_TextRect.anchoredPosition = new Vector3(m_StartPos.x - (m_ScrollerWidth > 0f ? shownPosition % m_ScrollerWidth : 0f), m_StartPos.y);
            } else {
                // Without pixel lock, the fractional offset is applied as is. Speed 1 at the
                // default 20 units per speed unit moves 20 units per second. A negative speed
                // gives a negative C# remainder, so the text moves right of its start instead.
                m_ScrollPosition += m_ScrollSpeed * m_ScrollAmountPerSpeedUnit * Time.deltaTime;
                m_TextRect.anchoredPosition = new Vector3(m_StartPos.x - (m_ScrollerWidth > 0f ? m_ScrollPosition % m_ScrollerWidth : 0f), m_StartPos.y);
            }
        }
    }
}

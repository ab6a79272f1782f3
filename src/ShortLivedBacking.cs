/*
 * Shows a canvas for m_DisplayTime seconds after each Show call, then disables both the canvas and
 * this component. Update then stops running until the next Show, and calling Show again restarts
 * the full time.
 */
using UnityEngine;

public class ShortLivedBacking : MonoBehaviour {
    public float m_DisplayTime = 0.2f;

    public Canvas m_Canvas;

    private float m_TimeLeft;

    public void Show() {
        m_TimeLeft = m_DisplayTime;
        SetEnabled(true);
    }

    private void SetEnabled(bool en) {
        if (m_Canvas != null) {
            m_Canvas.enabled = en;
        }
        base.enabled = en;
        Utils.Log("Set enabled = " + en, ELogType.ELT_STANDARD);
    }

    private void Update() {
        if (m_TimeLeft > 0f) {
            m_TimeLeft -= Time.deltaTime;
            if (m_TimeLeft <= 0f) {
                SetEnabled(false);
            }
        }
    }
}

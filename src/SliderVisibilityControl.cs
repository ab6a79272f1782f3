/*
 * On AdjustSizes, sets its own GameObject active only when SetCanShow allowed it and the content
 * is larger than the scroll rect along the chosen axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderVisibilityControl : MonoBehaviour {
    public RectTransform m_ScrollRect;

    public RectTransform m_ContentRect;

    public bool m_VerticalSlider = true;

    public bool m_CanShow = true;

    public void SetCanShow(bool b) {
        m_CanShow = b;
    }

    public void AdjustSizes() {
        if (m_ScrollRect != null && m_ContentRect != null) {
            bool active = m_CanShow;
            if (m_ContentRect != null) {
                // Equal sizes count as fitting, so the object is hidden.
                if (m_VerticalSlider && m_ContentRect.sizeDelta.y <= m_ScrollRect.sizeDelta.y || !m_VerticalSlider && m_ContentRect.sizeDelta.x <= m_ScrollRect.sizeDelta.x) {
                    active = false;
                }
            }
            base.gameObject.SetActive(active);
        }
    }
}

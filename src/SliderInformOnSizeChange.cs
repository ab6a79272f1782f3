/*
 * Passes this RectTransform's size changes on to a SliderVisibilityControl. The recheck waits for
 * the next Update, so several changes in one frame lead to a single AdjustSizes call.
 */
using UnityEngine;

public class SliderInformOnSizeChange : MonoBehaviour {
    public SliderVisibilityControl m_ListeningSlider;

    private bool m_CheckNextUpdate;

    private void OnRectTransformDimensionsChange() {
        m_CheckNextUpdate = true;
    }

    private void Update() {
        if (m_CheckNextUpdate) {
            m_CheckNextUpdate = false;
            if (m_ListeningSlider != null) {
                m_ListeningSlider.AdjustSizes();
            }
        }
    }
}

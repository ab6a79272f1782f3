/*
 * Switches a stat row between a single-value slider and a two-value slider. It deactivates the
 * other slider and passes the title, values and palette colours to the visible one's Setup.
 */
using UnityEngine;

public class StatBar : MonoBehaviour {
    public StatSliderSingle m_Single;

    public StatSliderDouble m_Double;

    public void ShowSingleBar(string title, int value, ColourPaletteType paletteColour = ColourPaletteType.SLIDER_FOREGROUND_POSITIVE) {
        // The test uses Unity's object check, so destroyed components count as missing.
        if (m_Double) {
            m_Double.gameObject.SetActive(false);
        }
        if (m_Single) {
            m_Single.gameObject.SetActive(true);
            m_Single.Setup(title, value, paletteColour);
        }
    }

    /// <summary>
    /// Both sides default to the positive foreground colour unless the caller supplies others.
    /// </summary>
    public void ShowDoubleBar(string title, int leftVal, int rightVal, ColourPaletteType leftCol = ColourPaletteType.SLIDER_FOREGROUND_POSITIVE, ColourPaletteType rightCol = ColourPaletteType.SLIDER_FOREGROUND_POSITIVE) {
        if (m_Single) {
            m_Single.gameObject.SetActive(false);
        }
        if (m_Double) {
            m_Double.gameObject.SetActive(true);
            m_Double.Setup(title, leftVal, rightVal, leftCol, rightCol);
        }
    }
}

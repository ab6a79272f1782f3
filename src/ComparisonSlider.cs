/*
 * Shows two integer values as text and positions a 0–100 slider to show how far the first value
 * leads or trails the second. It also colours the slider's fill and backing with opposite palette
 * types.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ComparisonSlider {
    public Slider m_Slider;

    public TMPro.TextMeshProUGUI m_ValuePF;

    public TMPro.TextMeshProUGUI m_ValueOpp;

    public PalleteSwapComponent m_PalleteFill;

    public PalleteSwapComponent m_PalletteBacking;

    public ColourPaletteType m_Positive = ColourPaletteType.SLIDER_FOREGROUND_POSITIVE;

    public ColourPaletteType m_Negative = ColourPaletteType.SLIDER_FOREGROUND_NEGATIVE;

    public void SetupSlider(int valuePF, int valueOpp) {
        I2.Loc.LocUtils.SetTranslatedStringOnUI(m_ValuePF, valuePF.ToString(), true, false);
        I2.Loc.LocUtils.SetTranslatedStringOnUI(m_ValueOpp, valueOpp.ToString(), true, false);
        // The value texts are set even when no slider is assigned.
        if (m_Slider != null) {
            m_Slider.maxValue = 100f;
            if (valuePF == valueOpp) {
                m_Slider.value = 50f;
            } else {
                // The gap is rounded up to whole steps of 5 and capped at 9 steps, so the slider
                // stays between 5 and 95. For example, values 40 and 28 differ by 12, which gives
                // 3 steps and a value of 65. With the values swapped, the result is 35.
                int difference = Mathf.Abs(valuePF - valueOpp);
                int steps = difference / 5;
                if (difference % 5 != 0) {
                    steps++;
                }
                steps = Mathf.Min(steps, 9);
                if (valuePF >= valueOpp) {
                    m_Slider.value = 50 + steps * 5;
                } else {
                    m_Slider.value = 50 - steps * 5;
                }
            }
        }
        // A tie counts as positive. The backing always takes whichever of the two types the fill
        // did not use.
        ColourPaletteType fillColour = (valuePF >= valueOpp) ? m_Positive : m_Negative;
        ColourPaletteType backingColour = (fillColour != m_Positive) ? m_Positive : m_Negative;
        SetPalleteColour(m_PalleteFill, fillColour);
        SetPalleteColour(m_PalletteBacking, backingColour);
    }

    private void SetPalleteColour(PalleteSwapComponent colComp, ColourPaletteType colour) {
        if (colComp != null) {
            colComp.SetPaletteType(colour, false);
        }
    }
}

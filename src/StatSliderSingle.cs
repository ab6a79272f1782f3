/*
 * Writes a stat's title and value and sets the bar and its fill colour; a missing slider or fill
 * is skipped.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A stat's title, value and bar.</summary>
public class StatSliderSingle : MonoBehaviour
{
	public TextMeshProUGUI m_Title;
	public TextMeshProUGUI m_Value;
	public Slider m_Slider;
	public PalleteSwapComponent m_Fill;

	public void Setup(string title, int value, ColourPaletteType paletteColour)
	{
		I2.Loc.LocUtils.SetTranslatedStringOnUI(m_Title, title);
		I2.Loc.LocUtils.SetTranslatedStringOnUI(m_Value, value.ToString(), true);
		if (m_Slider != null)
		{
			// The top of the bar is fixed at 100, so values are shown on a 100-point scale.
			m_Slider.maxValue = 100f;
			m_Slider.value = value;
		}
		if (m_Fill != null)
		{
			m_Fill.SetPaletteType(paletteColour, true);
		}
	}
}

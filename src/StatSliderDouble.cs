/*
 * Sets a shared title and passes each value and colour to its own single slider, leaving their
 * titles empty; a missing side is skipped.
 */
using TMPro;
using UnityEngine;

/// <summary>A stat compared between two fighters: a bar for each.</summary>
public class StatSliderDouble : MonoBehaviour
{
	public TextMeshProUGUI m_Title;
	public StatSliderSingle m_Left;
	public StatSliderSingle m_Right;

	public void Setup(string title, int leftVal, int rightVal, ColourPaletteType leftCol, ColourPaletteType rightCol)
	{
		I2.Loc.LocUtils.SetTranslatedStringOnUI(m_Title, title);
		if (m_Left != null)
		{
			m_Left.Setup(string.Empty, leftVal, leftCol);
		}
		if (m_Right != null)
		{
			m_Right.Setup(string.Empty, rightVal, rightCol);
		}
	}
}

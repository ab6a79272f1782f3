/*
 * Colours the TextMeshPro text on its object from a fixed table of palette entries. SetPaletteType
 * records the entry and, when it changes or is forced, looks up its colour through GetColour and
 * applies it. An object without that text component only records the entry.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>Gives its object's text the colour of a palette entry.</summary>
public class PalleteSwapComponent : MonoBehaviour
{
	/// <summary>
	/// All colours are opaque RGB. A type missing from this table makes GetColour throw
	/// KeyNotFoundException.
	/// </summary>
	private static readonly Dictionary<ColourPaletteType, Color> s_Palette = new Dictionary<ColourPaletteType, Color>()
	{
		{ ColourPaletteType.FG_DEFAULT, new Color(1f, 1f, 1f) },
		{ ColourPaletteType.TITLE_TEXT, new Color(0.95f, 0.8f, 0.2f) },
		{ ColourPaletteType.UNAVAILABLE_TEXT, new Color(0.5f, 0.5f, 0.5f) },
		{ ColourPaletteType.NEGATIVE_TEXT, new Color(0.9f, 0.2f, 0.2f) },
		{ ColourPaletteType.POSITIVE_BUTTON, new Color(0.2f, 0.7f, 0.3f) },
		{ ColourPaletteType.NEGATIVE_BUTTON, new Color(0.6f, 0.2f, 0.2f) },
		{ ColourPaletteType.FIGHT_BUTTON, new Color(0.85f, 0.1f, 0.1f) },
		{ ColourPaletteType.MONTH_END_WHITE_BUTTON, new Color(1f, 1f, 1f) },
		{ ColourPaletteType.SLIDER_FOREGROUND_POSITIVE, new Color(0.2f, 0.7f, 0.3f) },
		{ ColourPaletteType.SLIDER_FOREGROUND_NEGATIVE, new Color(0.9f, 0.2f, 0.2f) }
	};

	public ColourPaletteType m_PaletteType = ColourPaletteType.FG_DEFAULT;

	/// <summary>Unless forced, the colour is only applied when the entry changes.</summary>
	public void SetPaletteType(ColourPaletteType type, bool force = false)
	{
		// force reapplies the stored entry's colour. Without it, passing the entry already stored
		// does nothing.
		if (force || type != m_PaletteType)
		{
			m_PaletteType = type;
			TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();
			if (text != null)
			{
				text.color = GetColour(type);
			}
		}
	}

	public Color GetColour(ColourPaletteType type)
	{
		return s_Palette[type];
	}
}

/*
 * Drives the shared footer's left and right buttons through static calls on the singleton
 * instance. Each setter gives a button a translated label, a click action and a palette colour.
 * The single-button setters hide both buttons first, so only the chosen one stays visible. The
 * double setter shows both buttons without hiding anything. Both buttons start hidden on Awake.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The footer's buttons: one full-width on the left or the right, or a pair.</summary>
public class FooterButtonsControl : Singleton<FooterButtonsControl>
{
	public Button m_LeftButton;
	public TextMeshProUGUI m_LeftButtonText;
	public PalleteSwapComponent m_LeftButtonPalette;
	public Button m_RightButton;
	public TextMeshProUGUI m_RightButtonText;
	public PalleteSwapComponent m_RightButtonPalette;

	private void Awake()
	{
		HideButtons();
	}

	/// <summary>
	/// Clearing all listeners before adding the new one stops a button from also firing an earlier
	/// screen's action. A missing button or palette is skipped, but the label text is still set.
	/// </summary>
	private static void SetButton(Button button, TextMeshProUGUI text, PalleteSwapComponent palette, string label, UnityAction action, ColourPaletteType colour)
	{
		if (button != null)
		{
			button.gameObject.SetActive(true);
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(action);
		}
		I2.Loc.LocUtils.SetTranslatedStringOnUI(text, label);
		if (palette != null)
		{
			palette.SetPaletteType(colour);
		}
	}

	public static void HideButtons()
	{
		// The null checks stop a missing button from being dereferenced here; null is passed on
		// instead.
		Utils.SetObjectActive(Instance.m_LeftButton != null ? Instance.m_LeftButton.gameObject : null, false);
		Utils.SetObjectActive(Instance.m_RightButton != null ? Instance.m_RightButton.gameObject : null, false);
	}

	public static void SetLHSButtonFull(string label, UnityAction action, ColourPaletteType colour)
	{
		HideButtons();
		SetButton(Instance.m_LeftButton, Instance.m_LeftButtonText, Instance.m_LeftButtonPalette, label, action, colour);
	}

	public static void SetRHSButtonFull(string label, UnityAction action, ColourPaletteType colour)
	{
		HideButtons();
		SetButton(Instance.m_RightButton, Instance.m_RightButtonText, Instance.m_RightButtonPalette, label, action, colour);
	}

	/// <summary>
	/// No HideButtons call is made here, since both buttons are set and shown.
	/// </summary>
	public static void SetDoubleButtons(string leftLabel, string rightLabel, UnityAction leftAction, UnityAction rightAction, ColourPaletteType leftColour, ColourPaletteType rightColour)
	{
		SetButton(Instance.m_LeftButton, Instance.m_LeftButtonText, Instance.m_LeftButtonPalette, leftLabel, leftAction, leftColour);
		SetButton(Instance.m_RightButton, Instance.m_RightButtonText, Instance.m_RightButtonPalette, rightLabel, rightAction, rightColour);
	}
}

using TMPro;
using UnityEngine;

/// <summary>The header over the screens: bank balance and date, and the tutorial's text while it runs.</summary>
public class ScreenHeaderControl : Singleton<ScreenHeaderControl>
{
	public GameObject m_Header;
	public TextMeshProUGUI m_MoneyText;
	public TextMeshProUGUI m_DateText;
	public TextMeshProUGUI m_TutorialText;

	public static void RefreshText()
	{
		I2.Loc.LocUtils.SetTranslatedStringOnUI(Instance.m_MoneyText, I2.Loc.LocUtils.GetCostString(PlayerData.BankBalance));
		I2.Loc.LocUtils.SetTranslatedStringOnUI(Instance.m_DateText, PlayerData.CurrentDateString());
	}

	public static void SetVisible(bool visible)
	{
		Utils.SetObjectActive(Instance.m_Header, visible);
		if (visible)
		{
			RefreshText();
		}
	}

	/// <summary>A null term hides the tutorial text.</summary>
	public static void SetTutorialText(string term)
	{
		if (Instance.m_TutorialText != null)
		{
			Instance.m_TutorialText.gameObject.SetActive(term != null);
			I2.Loc.LocUtils.SetTranslatedStringOnUI(Instance.m_TutorialText, term ?? string.Empty);
		}
	}
}

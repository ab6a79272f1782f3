using UnityEngine.UI;

/// <summary>The help button: shown when the current screen has help, and opens it.</summary>
public class HelpButtonControl : Singleton<HelpButtonControl>
{
	public Button m_HelpButton;

	private void Awake()
	{
		if (m_HelpButton != null)
		{
			m_HelpButton.gameObject.SetActive(false);
			m_HelpButton.onClick.AddListener(() => ScreenFlowManager.Instance.ShowHelp());
		}
	}

	public static void RefreshVisibility()
	{
		if (Instance.m_HelpButton != null)
		{
			Instance.m_HelpButton.gameObject.SetActive(ScreenFlowManager.Instance.ShowHelpButton());
		}
	}
}

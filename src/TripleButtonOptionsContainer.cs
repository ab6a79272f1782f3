using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>Up to three option buttons of which one is selected; pressing one selects it and raises the change event.</summary>
public class TripleButtonOptionsContainer : MonoBehaviour
{
	public TextMeshProUGUI m_Title;
	public Button[] m_Options = new Button[3];
	public TextMeshProUGUI[] m_OptionsText = new TextMeshProUGUI[3];
	public UnityEvent m_OnSelectionChanged = new UnityEvent();
	public int m_CurrentSelected;

	private static readonly Color SELECTED = new Color(0.2f, 0.7f, 0.3f);
	private static readonly Color UNSELECTED = new Color(0.5f, 0.5f, 0.5f);

	private void Awake()
	{
		for (int i = 0; i < m_Options.Length; ++i)
		{
			int index = i;
			if (m_Options[i] != null)
			{
				m_Options[i].onClick.AddListener(() => { SelectButton(index); m_OnSelectionChanged.Invoke(); });
			}
		}
	}

	/// <summary>Labels as many buttons as there are options and hides the rest; the first is selected.</summary>
	public void SetData(string title, List<string> options)
	{
		I2.Loc.LocUtils.SetTranslatedStringOnUI(m_Title, title);
		for (int i = 0; i < m_Options.Length; ++i)
		{
			if (m_Options[i] != null)
			{
				m_Options[i].gameObject.SetActive(i < options.Count);
			}
			if (i < options.Count && i < m_OptionsText.Length)
			{
				I2.Loc.LocUtils.SetTranslatedStringOnUI(m_OptionsText[i], options[i], true);
			}
		}
		SelectButton(0);
	}

	public void SelectButton(int index)
	{
		m_CurrentSelected = index;
		RefreshSelectionColour();
	}

	public void RefreshSelectionColour()
	{
		for (int i = 0; i < m_OptionsText.Length; ++i)
		{
			if (m_OptionsText[i] != null)
			{
				m_OptionsText[i].color = i == m_CurrentSelected ? SELECTED : UNSELECTED;
			}
		}
	}
}

using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The main screen's row of the gym's fighters; each button opens that fighter's details.</summary>
public class FightersHorizontalList : MonoBehaviour
{
	public GameObject m_ContentHolder;
	public GameObject m_ButtonPrefab;

	public void SetVisible(bool visible)
	{
		Utils.SetObjectActive(m_ContentHolder, visible);
	}

	public void Hide()
	{
		Utils.DestroyChildren(m_ContentHolder);
	}

	public void Populate()
	{
		Hide();
		foreach (PlayerFighterInfo fighter in PlayerData.Fighters)
		{
			PlayerFighterInfo shown = fighter;
			AddEntry(m_ContentHolder, m_ButtonPrefab, fighter.NameFull, () => ScreenFlowManager.Instance.ShowFighterDetailsScreen(shown, false));
		}
	}

	/// <summary>A button made from the prefab under the content holder, labelled and with its action.</summary>
	internal static void AddEntry(GameObject contentHolder, GameObject buttonPrefab, string label, UnityAction action)
	{
		GameObject entry = Object.Instantiate(buttonPrefab, contentHolder.transform);
		entry.SetActive(true);
		I2.Loc.LocUtils.SetTranslatedStringOnUI(entry.transform.GetComponentsInChildren<TextMeshProUGUI>()[0], label, true);
		entry.GetComponent<Button>().onClick.AddListener(action);
	}
}

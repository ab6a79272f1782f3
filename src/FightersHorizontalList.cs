using TMPro;
using UnityEngine;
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
			GameObject entry = Object.Instantiate(m_ButtonPrefab, m_ContentHolder.transform);
			entry.SetActive(true);
			I2.Loc.LocUtils.SetTranslatedStringOnUI(entry.transform.GetComponentsInChildren<TextMeshProUGUI>()[0], fighter.NameFull, true);
			PlayerFighterInfo shown = fighter;
			entry.GetComponent<Button>().onClick.AddListener(() => ScreenFlowManager.Instance.ShowFighterDetailsScreen(shown, false));
		}
	}
}

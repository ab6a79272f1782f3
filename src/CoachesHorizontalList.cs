using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The main screen's row of the gym's coaches; each button opens that coach's details.</summary>
public class CoachesHorizontalList : MonoBehaviour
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
		foreach (Coach coach in PlayerData.Coaches)
		{
			GameObject entry = Object.Instantiate(m_ButtonPrefab, m_ContentHolder.transform);
			entry.SetActive(true);
			I2.Loc.LocUtils.SetTranslatedStringOnUI(entry.transform.GetComponentsInChildren<TextMeshProUGUI>()[0], coach.Name, true);
			Coach shown = coach;
			entry.GetComponent<Button>().onClick.AddListener(() => ScreenFlowManager.Instance.ShowCoachDetailsScreen(shown, true));
		}
	}
}

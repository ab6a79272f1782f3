using UnityEngine;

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
			Coach shown = coach;
			FightersHorizontalList.AddEntry(m_ContentHolder, m_ButtonPrefab, coach.Name, () => ScreenFlowManager.Instance.ShowCoachDetailsScreen(shown, true));
		}
	}
}

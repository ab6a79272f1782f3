using System.Collections.Generic;
using TMPro;

/// <summary>The coaches for hire; a coach just hired is taken off the list.</summary>
public class HireCoachesScreen : ScreenBaseComponent
{
	private bool m_RepopulateOnOpen;
	private List<Coach> m_Removed;

	public void SetRepopulateOnOpen(bool repopulate)
	{
		m_RepopulateOnOpen = repopulate;
	}

	public void RemoveCoach(Coach coach)
	{
		if (m_Removed == null)
		{
			m_Removed = new List<Coach>();
		}
		m_Removed.Add(coach);
	}
}

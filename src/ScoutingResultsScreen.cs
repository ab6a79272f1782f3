/*
 * Lists each prospect's full name from the gym settings, one per line, and keeps the given
 * scouting level index.
 */
using TMPro;

/// <summary>The prospects that scouting found.</summary>
public class ScoutingResultsScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private int m_ScoutingLevelIndex;

	public void PopulateProspects(int scoutingLevelIndex)
	{
		m_ScoutingLevelIndex = scoutingLevelIndex;
		ShowLines(m_Details, PlayerData.Raw.GymSettings.Prospects.ConvertAll(prospect => prospect.NameFull).ToArray());
	}
}

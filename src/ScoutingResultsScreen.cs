using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>The prospects that scouting found.</summary>
public class ScoutingResultsScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private int m_ScoutingLevelIndex;

	public void PopulateProspects(int scoutingLevelIndex)
	{
		m_ScoutingLevelIndex = scoutingLevelIndex;
		ShowLines(PlayerData.Raw.GymSettings.Prospects.ConvertAll(prospect => prospect.NameFull).ToArray());
	}

	private void ShowLines(params string[] lines)
	{
		LocUtils.SetTranslatedStringOnUI(m_Details, string.Join("\n", lines), true);
	}
}

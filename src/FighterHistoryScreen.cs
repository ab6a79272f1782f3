/*
 * Keeps the fighter and shows the full name and a record line built from the history's total wins
 * and losses.
 */
using TMPro;

/// <summary>A fighter's record.</summary>
public class FighterHistoryScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;

	public void SetFighter(PlayerFighterInfo fighter)
	{
		m_Fighter = fighter;
		ShowLines(m_Details, fighter.NameFull, Format("FighterRecordFormat", fighter.History.TotalWins, fighter.History.TotalLosses));
	}
}

/*
 * Keeps the fighter, the return screen and the prospect flag. Shows the name, age, capped level,
 * translated current league, win-loss record and happiness as formatted lines, with the record
 * counting every fight in the history.
 */
using TMPro;

/// <summary>A fighter's details: name, age, level, league, record and happiness.</summary>
public class FighterDetailsScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;
	private EScreen m_ReturnScreen;
	private bool m_IsProspect;

	public void SetupData(PlayerFighterInfo fighter, EScreen returnScreen, bool isProspect)
	{
		m_Fighter = fighter;
		m_ReturnScreen = returnScreen;
		m_IsProspect = isProspect;
		ShowLines(m_Details, fighter.NameFull, Format("FighterAgeFormat", fighter.Fighter.Age), Format("FighterLevelFormat", fighter.Fighter.Level), BalanceDatabase.GetLeagueNameTranslated(fighter.CurrentLeague), Format("FighterRecordFormat", fighter.History.TotalWins, fighter.History.TotalLosses), Format("FighterHappinessFormat", fighter.HappinessForUI));
	}
}

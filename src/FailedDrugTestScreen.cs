/*
 * Keeps the fighter, the bout and whether the player won, then shows the fighter's full name and a
 * line formatted with the count of failed drug tests.
 */
using TMPro;

/// <summary>A fighter who failed a drug test after a fight.</summary>
public class FailedDrugTestScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;
	private BoutAgreement m_Agreement;
	private bool m_PlayerWon;

	public void SetFighter(PlayerFighterInfo failedFighter, BoutAgreement boutAgreement, bool playerWon)
	{
		m_Fighter = failedFighter;
		m_Agreement = boutAgreement;
		m_PlayerWon = playerWon;
		ShowLines(m_Details, failedFighter.NameFull, Format("FailedDrugTestFormat", failedFighter.FailedDrugTests));
	}
}

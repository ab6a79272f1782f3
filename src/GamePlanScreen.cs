using TMPro;

/// <summary>The game plan for a fight: the player's fighter and the opponent.</summary>
public class GamePlanScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_PlayerFighter;
	private Fighter m_Opponent;
	private BoutAgreement m_Agreement;

	public void SetupFighters(PlayerFighterInfo playerFighter, Fighter opponent, BoutAgreement agreement)
	{
		m_PlayerFighter = playerFighter;
		m_Opponent = opponent;
		m_Agreement = agreement;
		ShowLines(m_Details, playerFighter.NameFull, opponent.Forename + " " + opponent.Surname);
	}
}

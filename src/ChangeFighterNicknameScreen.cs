using TMPro;

/// <summary>The fighter whose nickname is to change, with the one now used.</summary>
public class ChangeFighterNicknameScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;

	public void SetFighterData(PlayerFighterInfo fighter)
	{
		m_Fighter = fighter;
		ShowLines(m_Details, fighter.NameFull, fighter.Nickname);
	}
}

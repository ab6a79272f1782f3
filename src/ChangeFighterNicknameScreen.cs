using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>The fighter whose nickname is to change, with the one now used.</summary>
public class ChangeFighterNicknameScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;

	public void SetFighterData(PlayerFighterInfo fighter)
	{
		m_Fighter = fighter;
		ShowLines(fighter.NameFull, fighter.Nickname);
	}

	private void ShowLines(params string[] lines)
	{
		LocUtils.SetTranslatedStringOnUI(m_Details, string.Join("\n", lines), true);
	}
}

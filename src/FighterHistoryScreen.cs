using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>A fighter's record.</summary>
public class FighterHistoryScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;

	public void SetFighter(PlayerFighterInfo fighter)
	{
		m_Fighter = fighter;
		ShowLines(fighter.NameFull, Format("FighterRecordFormat", fighter.History.TotalWins, fighter.History.TotalLosses));
	}

	private void ShowLines(params string[] lines)
	{
		LocUtils.SetTranslatedStringOnUI(m_Details, string.Join("\n", lines), true);
	}

	private static string Format(string term, params object[] values)
	{
		return LocUtils.GetTermTranslationWithUntranslatedParameters(term, new List<object>(values).ConvertAll(v => v.ToString()), false);
	}
}

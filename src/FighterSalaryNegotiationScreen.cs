using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>A fighter's contract share and the most the fighter would accept.</summary>
public class FighterSalaryNegotiationScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;
	private bool m_IsEmployee;

	public void SetFighter(PlayerFighterInfo fighter, bool isEmployee)
	{
		m_Fighter = fighter;
		m_IsEmployee = isEmployee;
		ShowLines(fighter.NameFull, Format("ContractShareFormat", fighter.ContractPercentage, fighter.MaxContractPercentage));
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

using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>A coach's name, salary and contract.</summary>
public class CoachDetailsScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private Coach m_Coach;
	private EScreen m_ReturnScreen;
	private bool m_IsEmployee;

	public void SetupData(Coach coach, EScreen returnScreen, bool isEmployee)
	{
		m_Coach = coach;
		m_ReturnScreen = returnScreen;
		m_IsEmployee = isEmployee;
		ShowLines(coach.Name, Format("CoachSalaryFormat", LocUtils.GetCostString(coach.Salary)));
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

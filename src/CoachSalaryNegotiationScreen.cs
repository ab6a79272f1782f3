/*
 * Keeps the coach, whether the coach is employed and whether the negotiation came from a dilemma,
 * and writes the coach's name and formatted salary as two lines into m_Details.
 */
using I2.Loc;
using TMPro;

/// <summary>A coach's salary negotiation.</summary>
public class CoachSalaryNegotiationScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private Coach m_Coach;
	private bool m_IsEmployee;
	private bool m_IsFromDilemma;

	public void SetCoach(Coach coach, bool isEmployee, bool isFromDilemma)
	{
		m_Coach = coach;
		m_IsEmployee = isEmployee;
		m_IsFromDilemma = isFromDilemma;
		ShowLines(m_Details, coach.Name, Format("CoachSalaryFormat", LocUtils.GetCostString(coach.Salary)));
	}
}

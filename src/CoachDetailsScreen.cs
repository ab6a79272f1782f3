/*
 * Keeps the coach, the screen to return to and whether the coach is employed, and writes the
 * coach's name and formatted salary as two lines into m_Details.
 */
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
		ShowLines(m_Details, coach.Name, Format("CoachSalaryFormat", LocUtils.GetCostString(coach.Salary)));
	}
}

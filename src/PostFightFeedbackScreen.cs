using TMPro;

/// <summary>The feedback after a fight: the result, the bonus and the popularity change.</summary>
public class PostFightFeedbackScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private BoutAgreement m_Agreement;
	private bool m_WonFight;
	private EFightResult m_ResultType;

	public void SetupScreen(BoutAgreement agreement, bool wonFight, EFightResult resultType, int perfBonus, float fighterPopChange)
	{
		m_Agreement = agreement;
		m_WonFight = wonFight;
		m_ResultType = resultType;
		ShowLines(m_Details, PostFightScreen.ResultLines(agreement, wonFight, resultType, perfBonus, fighterPopChange));
	}
}

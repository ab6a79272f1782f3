/*
 * Shows a booked bout as event name, date, the player's fighter and the opponent, and keeps
 * whether it came from the gameplan.
 */
using TMPro;

/// <summary>The booked fight before it starts: the event, the date and the two fighters.</summary>
public class TaleOfTheTapeScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private BoutAgreement m_Agreement;
	private bool m_FromGameplan;

	public void SetupData(BoutAgreement agreement, bool fromGameplan)
	{
		m_Agreement = agreement;
		m_FromGameplan = fromGameplan;
		ShowLines(m_Details, BoutLines(agreement));
	}

	internal static string[] BoutLines(BoutAgreement agreement)
	{
		PlayerFighterInfo fighter = PlayerData.GetFighter(agreement.PlayersFighterID);
		// A fighter ID that matches no fighter gives an empty third line, so there are still four
		// lines.
		return new string[] { agreement.GetEventName(), PlayerData.DateString(agreement.DateMonth, agreement.DateYear), fighter != null ? fighter.NameFull : string.Empty, agreement.GetOpponentName() };
	}
}

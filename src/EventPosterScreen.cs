using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>The poster of a league event with the player's fighter on its card.</summary>
public class EventPosterScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private BoutAgreement m_Agreement;

	public void SetAgreement(BoutAgreement agreement)
	{
		m_Agreement = agreement;
		ShowLines(BoutLines(agreement));
	}

	private void ShowLines(params string[] lines)
	{
		LocUtils.SetTranslatedStringOnUI(m_Details, string.Join("\n", lines), true);
	}

	private static string[] BoutLines(BoutAgreement agreement)
	{
		PlayerFighterInfo fighter = PlayerData.GetFighter(agreement.PlayersFighterID);
		return new string[] { agreement.GetEventName(), PlayerData.DateString(agreement.DateMonth, agreement.DateYear), fighter != null ? fighter.NameFull : string.Empty, agreement.GetOpponentName() };
	}
}

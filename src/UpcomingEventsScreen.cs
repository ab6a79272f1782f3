/*
 * Lists booked fights, either all of them or this month's, as event, player's fighter and
 * opponent. ShouldShow reports whether there are any, and Next goes to the main screen.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>The booked fights: this month's, or all of them.</summary>
public class UpcomingEventsScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	public bool ShowAllFights { get; set; }

	private List<BoutAgreement> Fights
	{
		// A null month list becomes an empty one, so Count and ConvertAll need no null check.
		get { return ShowAllFights ? PlayerData.Raw.BookedFights : (PlayerData.GetBookedFightsForMonth() ?? new List<BoutAgreement>()); }
	}

	public bool ShouldShow()
	{
		return Fights.Count > 0;
	}

	public override void Show(EScreen screenReplacing)
	{
		base.Show(screenReplacing);
		List<string> lines = Fights.ConvertAll(fight => fight.GetEventName() + ": " + PlayerData.GetFighter(fight.PlayersFighterID).NameFull + " - " + fight.GetOpponentName());
		LocUtils.SetTranslatedStringOnUI(m_Details, string.Join("\n", lines.ToArray()), true);
	}

	public override void SetupFooterButtons()
	{
		FooterButtonsControl.SetRHSButtonFull("Next", () => ScreenFlowManager.Instance.ShowScreen(EScreen.MAIN), ColourPaletteType.POSITIVE_BUTTON);
	}
}

/*
 * Shows a fighter's full name and sponsor, or the gym's name and corporate sponsor, as two
 * translated lines.
 */
using I2.Loc;
using TMPro;

/// <summary>A fighter's sponsor, or the gym's corporate sponsor.</summary>
public class SponsorsListScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;

	public void SetupFighterData(PlayerFighterInfo fighter)
	{
		m_Fighter = fighter;
		ShowLines(m_Details, fighter.NameFull, LocUtils.GetTranslationWithDefault(fighter.GetSponsorName()));
	}

	public void SetupForGym()
	{
		m_Fighter = null;
		// An ID of 0 shows the SponsorNone term without looking up the sponsor data.
		ShowLines(m_Details, PlayerData.GymName, LocUtils.GetTranslationWithDefault(PlayerData.CorporateSponsorID != 0 ? BalanceDatabase.Sponsors.GetSponsorName(PlayerData.CorporateSponsorID) : "SponsorNone"));
	}
}

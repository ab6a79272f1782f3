using System.Collections.Generic;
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
		ShowLines(fighter.NameFull, LocUtils.GetTranslationWithDefault(fighter.GetSponsorName()));
	}

	public void SetupForGym()
	{
		m_Fighter = null;
		ShowLines(PlayerData.GymName, LocUtils.GetTranslationWithDefault(PlayerData.CorporateSponsorID != 0 ? BalanceDatabase.Sponsors.GetSponsorName(PlayerData.CorporateSponsorID) : "SponsorNone"));
	}

	private void ShowLines(params string[] lines)
	{
		LocUtils.SetTranslatedStringOnUI(m_Details, string.Join("\n", lines), true);
	}
}

/*
 * Stores the fighters, the agreement and the chosen plan for a round. It lists the player's
 * fighter's full name, the opponent's forename and surname, the intensity and the location
 * preference in the details text.
 */
using TMPro;

/// <summary>A round of a fight: the fighters and the plan chosen for it.</summary>
public class RoundScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_PlayerFighter;
	private Fighter m_Opponent;
	private BoutAgreement m_Agreement;
	private EFightIntensity m_Intensity;
	private EFightLocationPreference m_LocationPreference;
	private int[] m_Techniques;

	public void SetupData(PlayerFighterInfo playerFighter, Fighter opp, BoutAgreement agreement, EFightIntensity intensity, EFightLocationPreference location_pref, ref int[] techniques)
	{
		m_PlayerFighter = playerFighter;
		m_Opponent = opp;
		m_Agreement = agreement;
		m_Intensity = intensity;
		m_LocationPreference = location_pref;
		// Holds the caller's array itself, not a copy.
		m_Techniques = techniques;
		ShowLines(m_Details, playerFighter.NameFull, opp.Forename + " " + opp.Surname, intensity.ToString(), location_pref.ToString());
	}
}

using TMPro;

/// <summary>A fighter's contract share and the most the fighter would accept.</summary>
public class FighterSalaryNegotiationScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;
	private bool m_IsEmployee;

	public void SetFighter(PlayerFighterInfo fighter, bool isEmployee)
	{
		m_Fighter = fighter;
		m_IsEmployee = isEmployee;
		ShowLines(m_Details, fighter.NameFull, Format("ContractShareFormat", fighter.ContractPercentage, fighter.MaxContractPercentage));
	}
}

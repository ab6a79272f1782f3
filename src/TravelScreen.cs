using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>The travel for a booked fight.</summary>
public class TravelScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private BoutAgreement m_Agreement;
	private List<FightOffer> m_Offers;

	public void SetBoutAgreement(BoutAgreement agreement, List<FightOffer> offers)
	{
		m_Agreement = agreement;
		m_Offers = offers;
		// Shows the sum of the three costs: 300 travel, 200 accommodation and 100 coaches give
		// 600.
		ShowLines(m_Details, agreement.Location, LocUtils.GetCostString(agreement.TravelCost + agreement.AccomodationCost + agreement.CoachesCost));
	}
}

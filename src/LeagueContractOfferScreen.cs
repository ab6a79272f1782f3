/*
 * Stores the fighter, the chosen offer and the existing offers. It then writes the details text:
 * the fighter's name, the translated league name, and the negotiated terms. The terms are
 * formatted through ContractTermsFormat with the fight count and the three card placements' pay as
 * cost strings.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>A league's contract offer: fights and pay by card placement.</summary>
public class LeagueContractOfferScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;
	private ContractOffer m_Offer;
	private Dictionary<int, ContractOffer> m_ExistingOffers;

	public void SetupData(PlayerFighterInfo fighter, ContractOffer offer, Dictionary<int, ContractOffer> existingOffers)
	{
		m_Fighter = fighter;
		m_Offer = offer;
		m_ExistingOffers = existingOffers;
		LeagueContractOffer terms = offer.Negotiation.Offer;
		ShowLines(m_Details, fighter.NameFull, BalanceDatabase.GetLeagueNameTranslated(offer.LeagueID), Format("ContractTermsFormat", terms.NumFights, LocUtils.GetCostString(terms.UnderCardPay), LocUtils.GetCostString(terms.MainCardPay), LocUtils.GetCostString(terms.MainEventPay)));
	}
}

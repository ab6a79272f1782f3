using System.Collections.Generic;
using I2.Loc;
using TMPro;

/// <summary>The fights offered to a fighter, the given ones or new ones from the fighter's league.</summary>
public class FightOffersScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;
	private List<FightOffer> m_Offers;

	public void SetFighter(PlayerFighterInfo info, List<FightOffer> existingOffers)
	{
		m_Fighter = info;
		m_Offers = existingOffers ?? PlayerData.Raw.GetFightOffers(info, BalanceDatabase.GetMiscBalanceInt("NumFightOffers", 3)) ?? new List<FightOffer>();
		List<string> lines = new List<string>() { info.NameFull };
		foreach (FightOffer offer in m_Offers)
		{
			lines.Add(PlayerData.DateString(offer.Month, offer.Year) + " " + LocUtils.GetTranslationWithDefault("Card" + offer.CardPlacement));
		}
		ShowLines(m_Details, lines.ToArray());
	}
}

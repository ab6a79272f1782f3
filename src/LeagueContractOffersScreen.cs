/*
 * Lists, under the fighter's name, every league in the balance data whose
 * WouldOfferThisFighterAContract check passes, each shown by its translated name. The existing
 * offers are only stored here.
 */
using System.Collections.Generic;
using TMPro;

/// <summary>The leagues that would offer a fighter a contract.</summary>
public class LeagueContractOffersScreen : ScreenBaseComponent
{
	public TextMeshProUGUI m_Details;

	private PlayerFighterInfo m_Fighter;
	private Dictionary<int, ContractOffer> m_ExistingOffers;

	public void SetFighter(PlayerFighterInfo info, Dictionary<int, ContractOffer> existingOffers)
	{
		m_Fighter = info;
		m_ExistingOffers = existingOffers;
		List<string> lines = new List<string>() { info.NameFull };
		// Lines follow the enumeration order of the Leagues dictionary.
		foreach (KeyValuePair<int, FightLeague> league in BalanceDatabase.FightLeagues.Leagues)
		{
			if (league.Value.WouldOfferThisFighterAContract(info, league.Key))
			{
				lines.Add(BalanceDatabase.GetLeagueNameTranslated(league.Key));
			}
		}
		ShowLines(m_Details, lines.ToArray());
	}
}

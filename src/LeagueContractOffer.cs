using System.Collections.Generic;

/// <summary>The terms a league offers a fighter: number of fights, pay by card placement, perks.</summary>
public class LeagueContractOffer
{
	public LeagueContractOffer(int numFights, int underCardPay, int mainCardPay, int mainEventPay, List<int> perks)
	{
		NumFights = numFights;
		UnderCardPay = underCardPay;
		MainCardPay = mainCardPay;
		MainEventPay = mainEventPay;
		Perks = perks;
	}

	public int NumFights { get; private set; }
	public int UnderCardPay { get; private set; }
	public int MainCardPay { get; private set; }
	public int MainEventPay { get; private set; }
	public List<int> Perks { get; private set; }
}

/// <summary>A league's contract offer as shown to the player; the round counts the offers made in the negotiation.</summary>
public class ContractOffer
{
	public ContractOffer(int leagueID, int round, LeagueContractNegotiation negotiation)
	{
		LeagueID = leagueID;
		Round = round;
		Negotiation = negotiation;
	}

	public int LeagueID { get; private set; }
	public int Round { get; private set; }
	public LeagueContractNegotiation Negotiation { get; private set; }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>A league's opening terms for a fighter: pay grows with the league's tier and the fighter's popularity.</summary>
public class LeagueContractNegotiation
{
	public LeagueContractNegotiation(int leagueID, PlayerFighterInfo fighter)
	{
		LeagueID = leagueID;
		Fighter = fighter;
		int tier = BalanceDatabase.FightLeagues.GetTierForLeague(leagueID);
		float scale = (tier + 1) * (1.0f + fighter.Popularity);
		int basePay = BalanceDatabase.GetMiscBalanceInt("LeagueBasePay", 500);
		Offer = new LeagueContractOffer(BalanceDatabase.GetMiscBalanceInt("LeagueContractFights", 4), Mathf.RoundToInt(basePay * scale), Mathf.RoundToInt(basePay * 2 * scale), Mathf.RoundToInt(basePay * 4 * scale), new List<int>());
	}

	public int LeagueID { get; private set; }
	public PlayerFighterInfo Fighter { get; private set; }
	public LeagueContractOffer Offer { get; private set; }
}

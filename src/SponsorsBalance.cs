/*
 * Sponsor rows from XML, found by ID. Pay and popularity boost count only when the league's tier
 * is in the sponsor's range, and are both zero otherwise; the name lookup ignores tiers.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class SponsorsBalance
{
	public class Sponsor
	{
		[XmlAttribute] public int m_ID;
		[XmlAttribute] public string m_Name;
		[XmlAttribute] public int m_MinTier;
		[XmlAttribute] public int m_MaxTier;
		[XmlAttribute] public int m_UnderCardPay;
		[XmlAttribute] public int m_MainCardPay;
		[XmlAttribute] public int m_MainEventPay;
		[XmlAttribute] public float m_PopularityBoost;
	}

	[XmlElement("Sponsor")] public List<Sponsor> m_Sponsors = new List<Sponsor>();

	/// <summary>A sponsor only backs fights in leagues of its tiers.</summary>
	private Sponsor GetSponsorForLeague(int sponsor, int league)
	{
		int tier = BalanceDatabase.FightLeagues.GetTierForLeague(league);
		// Bounds are inclusive, so a sponsor with tiers 2 to 3 backs a tier 2 or tier 3 league but
		// not a tier 4 one; the first matching row wins.
		return m_Sponsors.Find(s => s.m_ID == sponsor && tier >= s.m_MinTier && tier <= s.m_MaxTier);
	}

	public float GetPopularityBoost(int sponsor, int league)
	{
		Sponsor found = GetSponsorForLeague(sponsor, league);
		return found != null ? found.m_PopularityBoost : 0.0f;
	}

	public int GetSponsorPay(int sponsor, int league, ECardPlacement card_placement)
	{
		Sponsor found = GetSponsorForLeague(sponsor, league);
		if (found == null)
		{
			return 0;
		}
		switch (card_placement)
		{
			case ECardPlacement.MainEvent: return found.m_MainEventPay;
			case ECardPlacement.MainCard: return found.m_MainCardPay;
			// Any placement other than main event or main card gets the under-card pay.
			default: return found.m_UnderCardPay;
		}
	}

	public string GetSponsorName(int sponsor)
	{
		Sponsor found = m_Sponsors.Find(s => s.m_ID == sponsor);
		return found != null ? found.m_Name : "SponsorNone";
	}
}

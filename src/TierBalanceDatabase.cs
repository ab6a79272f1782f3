using System.Collections.Generic;
using System.Xml.Serialization;

public class TierBalanceDatabase
{
	[XmlElement("Tier")] public List<TierBalanceData> m_Tiers = new List<TierBalanceData>();

	public TierBalanceData GetTierBalanceData(int tier)
	{
		// Null when no entry has that tier; with duplicates, the first wins.
		return m_Tiers.Find(data => data.m_Tier == tier);
	}
}

/*
 * Perks read from repeated Perk elements. GetPerk returns the first with that ID, or null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class PerksBalance
{
	[XmlElement("Perk")] public List<Perk> m_Perks = new List<Perk>();

	public Perk GetPerk(int perkID)
	{
		return m_Perks.Find(perk => perk.m_ID == perkID);
	}
}

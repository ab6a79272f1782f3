/*
 * Perk definition read from XML attributes: its ID, type and name.
 */
using System.Xml.Serialization;

public class Perk
{
	[XmlAttribute] public int m_ID;
	[XmlAttribute] public EPerk m_Type;
	[XmlAttribute] public string m_Name;

	public EPerk PerkType { get { return m_Type; } }
}

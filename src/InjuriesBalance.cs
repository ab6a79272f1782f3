/*
 * Injury bands deserialised from Band elements and found by band value; a band with no entry
 * returns null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class InjuriesBalance
{
	[XmlElement("Band")] public List<InjuryBand> m_Bands = new List<InjuryBand>();

	public InjuryBand GetInjuryBand(EInjuryBand band)
	{
		return m_Bands.Find(b => b.m_Band == band);
	}
}

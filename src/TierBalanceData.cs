using System.Xml.Serialization;

public class TierBalanceData
{
	/// <summary>
	/// XmlSerializer names each attribute after its field, as in "m_Tier"; renaming a field changes
	/// the XML it reads.
	/// </summary>
	[XmlAttribute] public int m_Tier;
	[XmlAttribute] public int m_MinFighterLevel;
	[XmlAttribute] public int m_MinRetiralAge;
	[XmlAttribute] public int m_MaxRetiralAge;
	[XmlAttribute] public float m_MaxFighterPayPercentage;
	[XmlAttribute] public float m_ChanceOfOpponentMissingWeight;

	public int MinRetiralAge { get { return m_MinRetiralAge; } }
	public int MaxRetiralAge { get { return m_MaxRetiralAge; } }
	public float MaxFighterPayPercentage { get { return m_MaxFighterPayPercentage; } }
	public float ChanceOfOpponentMissingWeight { get { return m_ChanceOfOpponentMissingWeight; } }
}

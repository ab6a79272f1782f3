/*
 * One weight class row from XML attributes: the class, its name term and its retirement age range.
 */
using System.Xml.Serialization;

public class WeightClassData
{
	[XmlAttribute] public WeightClassEnums m_WeightClass;
	[XmlAttribute] public string m_Name;
	[XmlAttribute] public int m_MinRetiralAge;
	[XmlAttribute] public int m_MaxRetiralAge;

	public int MinRetiralAge { get { return m_MinRetiralAge; } }
	public int MaxRetiralAge { get { return m_MaxRetiralAge; } }
}

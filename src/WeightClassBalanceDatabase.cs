/*
 * Weight class rows from XML; a lookup gives the first row for the class, or null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class WeightClassBalanceDatabase
{
	[XmlElement("WeightClass")] public List<WeightClassData> m_WeightClasses = new List<WeightClassData>();

	public WeightClassData GetWeightClassData(WeightClassEnums weightClass)
	{
		return m_WeightClasses.Find(data => data.m_WeightClass == weightClass);
	}
}

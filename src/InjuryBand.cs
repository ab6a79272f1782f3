/*
 * XML-loaded settings for one injury band: months off, an optional reduction to another band at a
 * cost, a happiness hit, and names.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class InjuryBand
{
	[XmlAttribute] public EInjuryBand m_Band;
	[XmlAttribute] public int m_MinMonths;
	[XmlAttribute] public int m_MaxMonths;
	[XmlAttribute] public bool m_CanReduce;
	[XmlAttribute] public EInjuryBand m_ReduceTo;
	[XmlAttribute] public int m_CostToReduce;
	[XmlAttribute] public float m_HappinessHit;
	[XmlElement("Name")] public List<string> m_Names = new List<string>();

	public bool CanReduce { get { return m_CanReduce; } }
	public EInjuryBand ReduceTo { get { return m_ReduceTo; } }
	public int CostToReduce { get { return m_CostToReduce; } }
	public float HappinessHit { get { return m_HappinessHit; } }

	public string GetRandomInjuryName()
	{
		return m_Names[Random.Range(0, m_Names.Count)];
	}

	public int GetTimeOff()
	{
		// Unity's integer Random.Range excludes its upper bound, so the +1 makes m_MaxMonths
		// reachable. For example, 2 and 4 give 2, 3 or 4.
		return Random.Range(m_MinMonths, m_MaxMonths + 1);
	}
}

/*
 * One career goal read from balance XML, with its kind, target range, loss limit and the boosts it
 * grants, all stored as attributes.
 */
using System.Xml.Serialization;

public class CareerGoal
{
	[XmlAttribute] public ECareerGoals m_Goal;
	[XmlAttribute] public int m_MinTarget;
	[XmlAttribute] public int m_MaxTarget;
	/// <summary>RetireWithNumLosses only: the most losses allowed.</summary>
	[XmlAttribute] public int m_MaxLosses;
	[XmlAttribute] public float m_StatBoost;
	[XmlAttribute] public float m_HappinessBoost;
	[XmlAttribute] public float m_PopularityBoost;
	[XmlAttribute] public float m_GymRep;

	public float StatBoost { get { return m_StatBoost; } }
	public float HappinessBoost { get { return m_HappinessBoost; } }
	public float PopularityBoost { get { return m_PopularityBoost; } }
	public float GymRep { get { return m_GymRep; } }
}

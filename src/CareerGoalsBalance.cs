/*
 * The goals read from Goal elements; an index out of range gives null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class CareerGoalsBalance
{
	[XmlElement("Goal")] public List<CareerGoal> m_Goals = new List<CareerGoal>();

	public CareerGoal GetCareerGoal(int index)
	{
		return (index >= 0 && index < m_Goals.Count) ? m_Goals[index] : null;
	}
}

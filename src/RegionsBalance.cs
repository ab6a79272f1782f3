using System.Collections.Generic;
using System.Xml.Serialization;

public class RegionsBalance
{
	public class Region
	{
		[XmlAttribute] public string m_Name;
		/// <summary>The location codes in the region, separated by spaces.</summary>
		[XmlAttribute] public string m_Locations;
	}

	[XmlElement("Region")] public List<Region> m_Regions = new List<Region>();

	/// <summary>The region is saved as its name's hash; 0 when no region holds the location.</summary>
	public int GetRegionForLocation(ref string location)
	{
		string code = location;
		Region region = m_Regions.Find(r => new List<string>(r.m_Locations.Split(' ')).Contains(code));
		return region != null ? region.m_Name.GetHashCode() : 0;
	}
}

using UnityEngine;

/// <summary>Happiness is the share of happy interactions; one half before there are any.</summary>
public class RelationshipTracking
{
	public uint HappyInteractions { get; set; }
	public uint TotalInteractions { get; set; }

	public float Happiness { get { return TotalInteractions == 0 ? 0.5f : (float)HappyInteractions / TotalInteractions; } }
	public int HappinessForUI { get { return Mathf.RoundToInt(Happiness * 100.0f); } }

	public void RecordRelationshipInteraction(bool happy)
	{
		TotalInteractions++;
		if (happy)
		{
			HappyInteractions++;
		}
	}
}

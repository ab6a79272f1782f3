/*
 * Tracks which objectives are complete and which of five tiers are unlocked, and stores both in a
 * binary save. Unlocking a valid tier also completes the UnlockedTier objective, and PostLoadFixup
 * applies the same rule to loaded saves. Load reads in Save's order: the completed count, each
 * objective as an int, then one boolean per tier.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>The career's objectives: the tiers a fighter has unlocked and the objectives completed.</summary>
public class Objectives
{
	/// <summary>
	/// Complete adds each objective at most once. Load adds entries as read.
	/// </summary>
	private List<EObjective> m_Completed = new List<EObjective>();
	/// <summary>
	/// One flag per tier, 0 to 4. Its length fixes how many booleans Save writes and Load reads.
	/// </summary>
	private bool[] m_UnlockedTiers = new bool[5];

	public bool IsComplete(EObjective objective)
	{
		return m_Completed.Contains(objective);
	}

	public bool IsTierUnlocked(int tier)
	{
		// Out-of-range tiers such as -1 or 5 report as locked rather than throwing.
		return tier >= 0 && tier < m_UnlockedTiers.Length && m_UnlockedTiers[tier];
	}

	public void UnlockedTier(int tier)
	{
		if (tier >= 0 && tier < m_UnlockedTiers.Length)
		{
			m_UnlockedTiers[tier] = true;
			Complete(EObjective.UnlockedTier);
		}
	}

	public void Complete(EObjective objective)
	{
		if (!m_Completed.Contains(objective))
		{
			m_Completed.Add(objective);
		}
	}

	/// <summary>A save whose tiers were unlocked before the objective existed gets it completed.</summary>
	public void PostLoadFixup()
	{
		if (Array.IndexOf(m_UnlockedTiers, true) >= 0)
		{
			Complete(EObjective.UnlockedTier);
		}
	}

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_Completed.Count);
		foreach (EObjective objective in m_Completed)
		{
			bw.Write((int)objective);
		}
		foreach (bool unlocked in m_UnlockedTiers)
		{
			bw.Write(unlocked);
		}
	}

	public void Load(ref BinaryReader br)
	{
		int count = br.ReadInt32();
		// Counts outside 0–100 are treated as misaligned data. The throw comes before Clear, so
		// the current list is kept.
		if (count > 100 || count < 0)
		{
			throw new ArgumentException("Num objectives is too large or negative, save data is misaligned!");
		}
		m_Completed.Clear();
		for (int i = 0; i < count; ++i)
		{
			m_Completed.Add((EObjective)br.ReadInt32());
		}
		for (int i = 0; i < m_UnlockedTiers.Length; ++i)
		{
			m_UnlockedTiers[i] = br.ReadBoolean();
		}
	}
}

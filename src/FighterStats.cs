using System.IO;
using UnityEngine;

/// <summary>A fighter's stats, each from 0 to 1; the UI shows them scaled by 100.</summary>
public class FighterStats
{
	public const int NUM_FIGHTING_STATS = 6;
	private float[] m_Values = new float[(int)EFighterStats.Fitness + 1];

	public FighterStats()
	{
	}

	public FighterStats(FighterStats other)
	{
		m_Values = (float[])other.m_Values.Clone();
	}

	public float GetStat(EFighterStats stat)
	{
		return m_Values[(int)stat];
	}

	/// <summary>Adds amount times the multiplier; a negative amount lowers the stat. Stays in 0..1.</summary>
	public void ImproveStat(EFighterStats stat, float amount, float multiplier)
	{
		m_Values[(int)stat] = Mathf.Clamp(m_Values[(int)stat] + amount * multiplier, 0.0f, 1.0f);
	}

	public void ReduceStat(EFighterStats stat, float amount)
	{
		ImproveStat(stat, -amount, 1.0f);
	}

	/// <summary>
	/// One level for each tenth of the average fighting stat, from 1; 0 when the fighter has no
	/// fighting stats at all. Capped at 10 when asked.
	/// </summary>
	public int GetLevelImpl(bool capped)
	{
		float total = 0.0f;
		for (int i = 0; i < NUM_FIGHTING_STATS; ++i)
		{
			total += m_Values[i];
		}
		if (total <= 0.0f)
		{
			return 0;
		}
		int level = Mathf.FloorToInt(total / NUM_FIGHTING_STATS * 10.0f) + 1;
		return capped && level > 10 ? 10 : level;
	}

	public void Save(ref BinaryWriter bw)
	{
		foreach (float value in m_Values)
		{
			bw.Write(value);
		}
	}

	public void Load(ref BinaryReader br)
	{
		for (int i = 0; i < m_Values.Length; ++i)
		{
			m_Values[i] = br.ReadSingle();
		}
	}
}

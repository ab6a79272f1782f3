/*
 * Holds a fighter's identity, age, weight class and optional stats. Setup fills in the identity,
 * GenerateID takes an ID from PlayerData, and GenerateStats builds stats for a tier. Level and UI
 * stat values come from those stats and are 0 while there are none. Save and Load use a single
 * fixed field order.
 */
using System.IO;
using UnityEngine;

/// <summary>A fighter's core data, for the player's fighters and the leagues' alike.</summary>
public class Fighter
{
	private uint m_ID;
	private string m_Forename = string.Empty;
	private string m_Surname = string.Empty;
	private string m_Nickname = string.Empty;
	private bool m_Female;
	private int m_Age;
	private int m_BirthMonth = 1;
	private WeightClassEnums m_WeightClass;
	private FighterStats m_Stats;

	public uint ID { get { return m_ID; } }
	public WeightClassEnums WeightClass { get { return m_WeightClass; } }
	public int Age { get { return m_Age; } }
	public int BirthMonth { get { return m_BirthMonth; } }
	/// <summary>
	/// The level is capped at 10. For example, an average fighting stat of 0.45 gives floor(4.5) +
	/// 1 = 5.
	/// </summary>
	public int Level { get { return m_Stats != null ? m_Stats.GetLevelImpl(true) : 0; } }
	public string Forename { get { return m_Forename; } }
	public string Surname { get { return m_Surname; } }
	public string Nickname { get { return m_Nickname; } }
	public FighterStats Stats { get { return m_Stats; } }

	internal void Setup(string forename, string surname, string nickname, bool female, int age, int birthMonth, WeightClassEnums weightClass)
	{
		m_Forename = forename;
		m_Surname = surname;
		m_Nickname = nickname;
		m_Female = female;
		m_Age = age;
		m_BirthMonth = birthMonth;
		m_WeightClass = weightClass;
	}

	/// <summary>Ages the fighter a year when the month is the fighter's birth month.</summary>
	public void UpdateAge(int month)
	{
		// Adds a year whenever it is called with the birth month, so it must run exactly once per
		// month for the fighter to age once a year.
		if (month == m_BirthMonth)
		{
			m_Age++;
		}
	}

	public void GenerateID()
	{
		m_ID = PlayerData.Raw.GetIDForGeneratedFighter();
	}

	/// <summary>Fighting stats around the tier's level (0.1 to 0.25 in tier 0, 0.15 more a tier), fitness 0.5 to 0.8.</summary>
	public void GenerateStats(int tier)
	{
		m_Stats = new FighterStats();
		for (int i = 0; i < FighterStats.NUM_FIGHTING_STATS; ++i)
		{
			// Stats start at 0, so ImproveStat sets them outright. Tier 1, for example, gives each
			// fighting stat a value from 0.25 to 0.4.
			m_Stats.ImproveStat((EFighterStats)i, 0.1f + tier * 0.15f + Random.value * 0.15f, 1.0f);
		}
		m_Stats.ImproveStat(EFighterStats.Fitness, 0.5f + Random.value * 0.3f, 1.0f);
	}

	public int GetStatForUI(EFighterStats stat)
	{
		// For example, 0.456 shows as 46.
		return m_Stats != null ? Mathf.RoundToInt(m_Stats.GetStat(stat) * 100.0f) : 0;
	}

	public bool IsFemaleFighter()
	{
		return m_Female;
	}

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_ID);
		bw.Write(m_Forename);
		bw.Write(m_Surname);
		bw.Write(m_Nickname);
		bw.Write(m_Female);
		bw.Write(m_Age);
		bw.Write(m_BirthMonth);
		bw.Write((int)m_WeightClass);
		// The flag comes before the stats so Load knows whether to read them; Load must read the
		// fields in this same order.
		bw.Write(m_Stats != null);
		if (m_Stats != null)
		{
			m_Stats.Save(ref bw);
		}
	}

	public void Load(ref BinaryReader br)
	{
		m_ID = br.ReadUInt32();
		m_Forename = br.ReadString();
		m_Surname = br.ReadString();
		m_Nickname = br.ReadString();
		m_Female = br.ReadBoolean();
		m_Age = br.ReadInt32();
		m_BirthMonth = br.ReadInt32();
		m_WeightClass = (WeightClassEnums)br.ReadInt32();
		// Cleared first so that a reused fighter drops its stats when the save holds none.
		m_Stats = null;
		if (br.ReadBoolean())
		{
			m_Stats = new FighterStats();
			m_Stats.Load(ref br);
		}
	}
}

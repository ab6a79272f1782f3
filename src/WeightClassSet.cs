/*
 * The career's ordered weight classes, four by default, replaced in place and saved as a count
 * followed by one int per class.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>The career's weight classes, in order.</summary>
public class WeightClassSet
{
	private List<WeightClassEnums> m_WeightClasses = new List<WeightClassEnums>() { WeightClassEnums.Featherweight, WeightClassEnums.Lightweight, WeightClassEnums.Welterweight, WeightClassEnums.Middleweight };

	public int Count { get { return m_WeightClasses.Count; } }
	public WeightClassEnums this[int index] { get { return m_WeightClasses[index]; } }

	public void ReplaceWeightClass(WeightClassEnums old_wc, WeightClassEnums new_wc)
	{
		int index = m_WeightClasses.IndexOf(old_wc);
		// A class not in the list is ignored, and only its first match is replaced.
		if (index >= 0)
		{
			m_WeightClasses[index] = new_wc;
		}
	}

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_WeightClasses.Count);
		foreach (WeightClassEnums wc in m_WeightClasses)
		{
			bw.Write((int)wc);
		}
	}

	public void Load(ref BinaryReader br)
	{
		int count = br.ReadInt32();
		// A count outside 0 to 8 means the stream is out of step; ArgumentException is among the
		// exceptions SaveLoad.Load catches to quarantine a save.
		if (count > 8 || count < 0)
		{
			throw new ArgumentException("Num weight classes is too large or negative, save data is misaligned!");
		}
		m_WeightClasses.Clear();
		for (int i = 0; i < count; ++i)
		{
			m_WeightClasses.Add((WeightClassEnums)br.ReadInt32());
		}
	}
}

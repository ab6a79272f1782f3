/*
 * Keeps every fight, in recorded order, as an opponent, a win flag and a result type, and derives
 * totals, streaks and wins by type from that list. Separate league win and loss counters rise with
 * each recorded fight and are zeroed only by ResetLeagueRecord. Save writes the count, then the
 * entries, then both counters.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class FighterHistory
{
	private class FightEntry
	{
		public uint m_OpponentID;
		public bool m_Won;
		public EFightResult m_Result;
	}

	private const int MAX_FIGHTS = 1000;
	private List<FightEntry> m_Fights = new List<FightEntry>();
	private int m_LeagueWins;
	private int m_LeagueLosses;

	public int NumFights { get { return m_Fights.Count; } }
	public int TotalWins { get { return m_Fights.FindAll(f => f.m_Won).Count; } }
	/// <summary>
	/// Every fight counts as either a win or a loss, so losses are all the fights that aren't wins.
	/// </summary>
	public int TotalLosses { get { return NumFights - TotalWins; } }
	public bool WinningStreak { get { return m_Fights.Count > 0 && m_Fights[m_Fights.Count - 1].m_Won; } }

	/// <summary>The run of wins or of losses that the last fight belongs to.</summary>
	public int CurrentStreak
	{
		get
		{
			int streak = 0;
			// For example, W, L, W, W gives 2, because the loop walks back only while each result
			// matches the last one.
			for (int i = m_Fights.Count - 1; i >= 0 && m_Fights[i].m_Won == WinningStreak; --i)
			{
				streak++;
			}
			return streak;
		}
	}

	public void RecordFight(uint opponentID, bool won, EFightResult result)
	{
		m_Fights.Add(new FightEntry() { m_OpponentID = opponentID, m_Won = won, m_Result = result });
		if (won)
		{
			m_LeagueWins++;
		}
		else
		{
			m_LeagueLosses++;
		}
	}

	public bool HasFought(uint opponentID)
	{
		return m_Fights.Exists(f => f.m_OpponentID == opponentID);
	}

	public int GetNumWinsByType(EFightResult result)
	{
		return m_Fights.FindAll(f => f.m_Won && f.m_Result == result).Count;
	}

	public void ResetLeagueRecord()
	{
		m_LeagueWins = 0;
		m_LeagueLosses = 0;
	}

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_Fights.Count);
		foreach (FightEntry fight in m_Fights)
		{
			bw.Write(fight.m_OpponentID);
			bw.Write(fight.m_Won);
			bw.Write((int)fight.m_Result);
		}
		bw.Write(m_LeagueWins);
		bw.Write(m_LeagueLosses);
	}

	public void Load(ref BinaryReader br)
	{
		int count = br.ReadInt32();
		// A count outside 0 to 1000 means the reader is out of step with what was written, so
		// loading stops before the list is filled.
		if (count > MAX_FIGHTS || count < 0)
		{
			throw new ArgumentException("Num fights in history is too large or negative, save data is misaligned!");
		}
		m_Fights.Clear();
		for (int i = 0; i < count; ++i)
		{
			// Object initializers run from left to right, which matches the field order that Save
			// writes.
			m_Fights.Add(new FightEntry() { m_OpponentID = br.ReadUInt32(), m_Won = br.ReadBoolean(), m_Result = (EFightResult)br.ReadInt32() });
		}
		m_LeagueWins = br.ReadInt32();
		m_LeagueLosses = br.ReadInt32();
	}
}

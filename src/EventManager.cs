using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Dilemmas: one is picked from the balance data every few months at month end, and a fighter
/// unhappy with his contract raises one at once. The active one stays until it is answered.
/// </summary>
public class EventManager
{
	public class CurrentDilemma
	{
		public CurrentDilemma(string term, uint fighterID)
		{
			Term = term;
			FighterID = fighterID;
		}

		public string Term { get; private set; }
		public uint FighterID { get; private set; }
	}

	public const string CONTRACT_HAPPINESS_DILEMMA = "DilemmaContractHappiness";
	private CurrentDilemma m_ActiveDilemma;
	private int m_MonthsToNextDilemma = BalanceDatabase.GetMiscBalanceInt("MonthsBetweenDilemmas", 6);

	public CurrentDilemma ActiveDilemma { get { return m_ActiveDilemma; } }

	public void CheckForFighterContractHappinessDilemma(PlayerFighterInfo fighter)
	{
		float delta;
		if (m_ActiveDilemma == null && !fighter.IsHappyWithContractPercentage(out delta))
		{
			m_ActiveDilemma = new CurrentDilemma(CONTRACT_HAPPINESS_DILEMMA, fighter.Fighter.ID);
		}
	}

	public void EndOfMonth()
	{
		if (m_MonthsToNextDilemma > 0)
		{
			m_MonthsToNextDilemma--;
		}
	}

	/// <summary>Picks a dilemma about one of the player's fighters when one is due, or at once when forced.</summary>
	public void PossiblyPickADilemma(bool force)
	{
		List<PlayerFighterInfo> fighters = PlayerData.Fighters;
		List<string> dilemmas = BalanceDatabase.Data.m_Dilemmas;
		if (m_ActiveDilemma == null && (force || m_MonthsToNextDilemma == 0) && fighters.Count > 0 && dilemmas.Count > 0)
		{
			PlayerFighterInfo fighter = fighters[Random.Range(0, fighters.Count)];
			m_ActiveDilemma = new CurrentDilemma(dilemmas[Random.Range(0, dilemmas.Count)], fighter.Fighter.ID);
			m_MonthsToNextDilemma = BalanceDatabase.GetMiscBalanceInt("MonthsBetweenDilemmas", 6);
		}
	}

	public void ResolveActiveDilemma()
	{
		m_ActiveDilemma = null;
	}

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_MonthsToNextDilemma);
		bw.Write(m_ActiveDilemma != null);
		if (m_ActiveDilemma != null)
		{
			bw.Write(m_ActiveDilemma.Term);
			bw.Write(m_ActiveDilemma.FighterID);
		}
	}

	public void Load(ref BinaryReader br)
	{
		m_MonthsToNextDilemma = br.ReadInt32();
		m_ActiveDilemma = br.ReadBoolean() ? new CurrentDilemma(br.ReadString(), br.ReadUInt32()) : null;
	}
}

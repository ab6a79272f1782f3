/*
 * Picks a random goal entry, a target within that entry's inclusive range, and the entry's loss
 * limit. Save and Load handle these five values in one fixed order.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>A player fighter's career goal, picked from the balance data's goals.</summary>
public class FighterCareerGoal
{
	/// <summary>
	/// Stays -1 until a goal is generated or loaded.
	/// </summary>
	private int m_CareerGoalIndex = -1;
	private ECareerGoals m_CareerGoal;
	private int m_Target1;
	private int m_Target2;

	public ECareerGoals CareerGoal { get { return m_CareerGoal; } }
	public int CareerGoalIndex { get { return m_CareerGoalIndex; } }
	public int Target1 { get { return m_Target1; } }
	public int Target2 { get { return m_Target2; } }
	public bool Achieved { get; set; }

	/// <summary>For WinBeltInLeague the first target is a league other than the local one.</summary>
	public void GenerateCareerGoal()
	{
		List<CareerGoal> goals = BalanceDatabase.CareerGoals.m_Goals;
		m_CareerGoalIndex = Random.Range(0, goals.Count);
		CareerGoal goal = goals[m_CareerGoalIndex];
		m_CareerGoal = goal.m_Goal;
		// The +1 is needed because the int form of Random.Range excludes its maximum. For example,
		// a range of 3 to 5 gives 3, 4 or 5.
		m_Target1 = Random.Range(goal.m_MinTarget, goal.m_MaxTarget + 1);
		m_Target2 = goal.m_MaxLosses;
		if (m_CareerGoal == ECareerGoals.WinBeltInLeague)
		{
			// Copies the league IDs so that removing the local league leaves the shared dictionary
			// untouched.
			List<int> leagues = new List<int>(BalanceDatabase.FightLeagues.Leagues.Keys);
			leagues.Remove(BalanceDatabase.GetLocalLeagueID());
			// Here the target becomes a league ID instead of a count.
			m_Target1 = leagues[Random.Range(0, leagues.Count)];
		}
		Achieved = false;
	}

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_CareerGoalIndex);
		bw.Write((int)m_CareerGoal);
		bw.Write(m_Target1);
		bw.Write(m_Target2);
		bw.Write(Achieved);
	}

	public void Load(ref BinaryReader br)
	{
		m_CareerGoalIndex = br.ReadInt32();
		m_CareerGoal = (ECareerGoals)br.ReadInt32();
		m_Target1 = br.ReadInt32();
		m_Target2 = br.ReadInt32();
		Achieved = br.ReadBoolean();
	}
}

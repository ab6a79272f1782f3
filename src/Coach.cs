/*
 * Stores a coach's name, salary and months left; Save and Load share one field order.
 */
using System.IO;
using UnityEngine;

/// <summary>A coach on the gym's staff: paid monthly, asks for a rise when the contract runs out.</summary>
public class Coach
{
	private string m_Name = string.Empty;
	private int m_Salary;
	private int m_MonthsOnContract;

	public Coach()
	{
	}

	public Coach(string name, int salary, int months)
	{
		m_Name = name;
		m_Salary = salary;
		m_MonthsOnContract = months;
	}

	public string Name { get { return m_Name; } }
	public int Salary { get { return m_Salary; } }
	public int MonthsOnContract { get { return m_MonthsOnContract; } }

	/// <summary>
	/// Each call takes off one month. At zero or below, a salary of 1000 rises by the CoachPayRise
	/// fraction (default 0.1) to 1100, and the contract restarts at CoachContractMonths (default
	/// 12).
	/// </summary>
	public void UpdateContract()
	{
		m_MonthsOnContract--;
		if (m_MonthsOnContract <= 0)
		{
			m_Salary += Mathf.RoundToInt(m_Salary * BalanceDatabase.GetMiscBalanceFloat("CoachPayRise", 0.1f));
			m_MonthsOnContract = BalanceDatabase.GetMiscBalanceInt("CoachContractMonths", 12);
		}
	}

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_Name);
		bw.Write(m_Salary);
		bw.Write(m_MonthsOnContract);
	}

	public void Load(ref BinaryReader br)
	{
		m_Name = br.ReadString();
		m_Salary = br.ReadInt32();
		m_MonthsOnContract = br.ReadInt32();
	}
}

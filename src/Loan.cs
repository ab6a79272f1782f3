using System.IO;
using UnityEngine;

/// <summary>A loan repaid in equal monthly payments; the number of months covers the amount plus the balance data's interest.</summary>
public class Loan
{
	private int m_Amount;
	private int m_MonthlyPayment;
	private int m_TotalMonths;
	private int m_PaymentsMade;

	public Loan()
	{
	}

	public Loan(int loan_amount, int monthly_payment)
	{
		m_Amount = loan_amount;
		m_MonthlyPayment = monthly_payment;
		float owed = loan_amount * (1.0f + BalanceDatabase.GetMiscBalanceFloat("LoanInterest", 0.2f));
		m_TotalMonths = System.Math.Max(1, (int)System.Math.Ceiling(owed / monthly_payment));
	}

	public int Amount { get { return m_Amount; } }
	public int MonthlyPayment { get { return m_MonthlyPayment; } }
	public int TotalMonths { get { return m_TotalMonths; } }
	public int MonthsRemaining { get { return m_TotalMonths - m_PaymentsMade; } }
	public int AmountRepaid { get { return m_PaymentsMade * m_MonthlyPayment; } }

	/// <summary>Counts a payment; true when it was the last.</summary>
	public bool PaymentMade()
	{
		m_PaymentsMade++;
		return m_PaymentsMade >= m_TotalMonths;
	}

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_Amount);
		bw.Write(m_MonthlyPayment);
		bw.Write(m_TotalMonths);
		bw.Write(m_PaymentsMade);
	}

	public void Load(ref BinaryReader br)
	{
		m_Amount = br.ReadInt32();
		m_MonthlyPayment = br.ReadInt32();
		m_TotalMonths = br.ReadInt32();
		m_PaymentsMade = br.ReadInt32();
	}
}

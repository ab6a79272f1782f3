/// <summary>
/// One month's income entry: its reason and the amount received.
/// </summary>
public class IncomeInfo
{
	public EIncomeReason m_Reason;
	public int m_Cost;

	public IncomeInfo()
	{
	}

	public IncomeInfo(EIncomeReason reason, int cost)
	{
		m_Reason = reason;
		m_Cost = cost;
	}
}

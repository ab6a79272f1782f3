/// <summary>
/// One monthly expense: its reason and its amount.
/// </summary>
public class OutgoingsInfo
{
	public EOutgoingsReason m_Reason;
	public int m_Cost;

	public OutgoingsInfo()
	{
	}

	public OutgoingsInfo(EOutgoingsReason reason, int cost)
	{
		m_Reason = reason;
		m_Cost = cost;
	}
}

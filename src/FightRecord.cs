/// <summary>
/// Settable win and loss counts, with no checks on their values.
/// </summary>
public class FightRecord
{
	public int Wins { get; set; }
	public int Losses { get; set; }
}

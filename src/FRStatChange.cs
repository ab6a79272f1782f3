/// <summary>A stat's change this month in UI values (the stat scaled by 100).</summary>
public class FRStatChange
{
	public FRStatChange(EFighterStats stat, int from, int to)
	{
		Stat = stat;
		From = from;
		To = to;
	}

	public EFighterStats Stat { get; private set; }
	public int From { get; private set; }
	public int To { get; private set; }
}

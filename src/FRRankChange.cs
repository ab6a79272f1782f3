/// <summary>
/// Ranks before and after a change; the bullet points show 0 as champion and negatives as unranked.
/// </summary>
public class FRRankChange
{
	public FRRankChange(int oldRank, int newRank)
	{
		OldRank = oldRank;
		NewRank = newRank;
	}

	public int OldRank { get; private set; }
	public int NewRank { get; private set; }
}

/// <summary>
/// League IDs before and after a move; the bullet points translate both names.
/// </summary>
public class FRLeagueChange
{
	public FRLeagueChange(int oldLeague, int newLeague)
	{
		OldLeague = oldLeague;
		NewLeague = newLeague;
	}

	public int OldLeague { get; private set; }
	public int NewLeague { get; private set; }
}

/// <summary>A fight offered to a player's fighter: date, card placement, where, and for league offers the opponent.</summary>
public class FightOffer
{
	private int m_Month;
	private int m_Year;
	private ECardPlacement m_CardPlacement;
	private string m_Location;
	private int m_Region;

	public FightOffer(int month, int year, ECardPlacement card_placement, ref string location, int region)
	{
		m_Month = month;
		m_Year = year;
		m_CardPlacement = card_placement;
		m_Location = location;
		m_Region = region;
	}

	public int Month { get { return m_Month; } }
	public int Year { get { return m_Year; } }
	public ECardPlacement CardPlacement { get { return m_CardPlacement; } }
	public string Location { get { return m_Location; } }
	public int Region { get { return m_Region; } }
	public uint OpponentID { get; set; }
	public int LeagueID { get; set; }

	/// <summary>By date, then the bigger card placement first.</summary>
	public static int CompareFightOffersLocal(FightOffer a, FightOffer b)
	{
		int byDate = (a.m_Year * 12 + a.m_Month).CompareTo(b.m_Year * 12 + b.m_Month);
		return byDate != 0 ? byDate : b.m_CardPlacement.CompareTo(a.m_CardPlacement);
	}
}

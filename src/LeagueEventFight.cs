/*
 * Records one fight's winner and loser ids, their ranks before the fight, its card placement and
 * weight class. It also holds the ranks after the fight and the result, which are set separately.
 * Save and Load write and read the nine values in the same order, so adding a field means changing
 * both in step. The parameterless constructor gives Load an empty object to fill.
 */
using System.IO;

/// <summary>A fight on a league's event: who won, their ranks before and after.</summary>
public class LeagueEventFight
{
	private uint m_WinnerID;
	private uint m_LoserID;
	private int m_WinnerInitRank;
	private int m_LoserInitRank;
	private ECardPlacement m_CardPlacement;
	private WeightClassEnums m_WeightClass;

	public LeagueEventFight()
	{
	}

	public LeagueEventFight(Fighter winner, Fighter loser, int winnerInitRank, int loserInitRank, ECardPlacement card_placement, WeightClassEnums weight_class)
	{
		m_WinnerID = winner.ID;
		m_LoserID = loser.ID;
		m_WinnerInitRank = winnerInitRank;
		m_LoserInitRank = loserInitRank;
		m_CardPlacement = card_placement;
		m_WeightClass = weight_class;
	}

	/// <summary>
	/// Set after construction; League.SimulateEndOfMonthFights fills these with the ranks after
	/// AdjustRankingsPostFight.
	/// </summary>
	public int WinnerRank { get; set; }
	public int LoserRank { get; set; }
	public EFightResult ResultType { get; set; }

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_WinnerID);
		bw.Write(m_LoserID);
		bw.Write(m_WinnerInitRank);
		bw.Write(m_LoserInitRank);
		bw.Write((int)m_CardPlacement);
		bw.Write((int)m_WeightClass);
		bw.Write(WinnerRank);
		bw.Write(LoserRank);
		bw.Write((int)ResultType);
	}

	public void Load(ref BinaryReader br)
	{
		m_WinnerID = br.ReadUInt32();
		m_LoserID = br.ReadUInt32();
		m_WinnerInitRank = br.ReadInt32();
		m_LoserInitRank = br.ReadInt32();
		m_CardPlacement = (ECardPlacement)br.ReadInt32();
		m_WeightClass = (WeightClassEnums)br.ReadInt32();
		WinnerRank = br.ReadInt32();
		LoserRank = br.ReadInt32();
		ResultType = (EFightResult)br.ReadInt32();
	}
}

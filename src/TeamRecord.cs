using System.IO;

/// <summary>The gym's record over all its fighters' fights, and the belts it has lost.</summary>
public class TeamRecord
{
	private FightRecord m_Record = new FightRecord();

	public FightRecord Record { get { return m_Record; } }
	public int BeltsLost { get; private set; }

	public void RecordFight(bool won)
	{
		if (won)
		{
			m_Record.Wins++;
		}
		else
		{
			m_Record.Losses++;
		}
	}

	public void LostBelt()
	{
		BeltsLost++;
	}

	public void Save(ref BinaryWriter bw)
	{
		bw.Write(m_Record.Wins);
		bw.Write(m_Record.Losses);
		bw.Write(BeltsLost);
	}

	public void Load(ref BinaryReader br)
	{
		m_Record.Wins = br.ReadInt32();
		m_Record.Losses = br.ReadInt32();
		BeltsLost = br.ReadInt32();
	}
}

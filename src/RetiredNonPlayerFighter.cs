using System.IO;

/// <summary>A league fighter who left, kept while a player's fighter's history names them.</summary>
public class RetiredNonPlayerFighter
{
	private Fighter m_Fighter = new Fighter();

	public RetiredNonPlayerFighter()
	{
	}

	public RetiredNonPlayerFighter(Fighter fighter)
	{
		m_Fighter = fighter;
	}

	public uint ID { get { return m_Fighter.ID; } }
	public Fighter Fighter { get { return m_Fighter; } }

	public void Save(ref BinaryWriter bw)
	{
		m_Fighter.Save(ref bw);
	}

	public void Load(ref BinaryReader br)
	{
		m_Fighter.Load(ref br);
	}
}

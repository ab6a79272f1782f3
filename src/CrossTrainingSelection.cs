/// <summary>A fighter's pick of cross training for a stat, handed to the options screen.</summary>
public class CrossTrainingSelection
{
	public PlayerFighterInfo Fighter;
	public EFighterStats Stat;
}

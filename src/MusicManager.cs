/// <summary>Keeps the track that plays; there is no sound here.</summary>
public class MusicManager : Singleton<MusicManager>
{
	public enum TrackName
	{
		MAIN_MENU,
		FIGHT_INTRO
	}

	public TrackName CurrentTrack { get; private set; }
	public bool Looping { get; private set; }

	public void PlayTrack(TrackName track, bool loop = false)
	{
		CurrentTrack = track;
		Looping = loop;
	}
}

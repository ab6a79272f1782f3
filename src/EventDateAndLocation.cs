/// <summary>
/// Holds one event's month, year, region, location and main-event flag, each set once by the
/// constructor because every setter is private.
/// </summary>
public class EventDateAndLocation
{
	public EventDateAndLocation(int month, int year, int region, string location, bool isMainEvent)
	{
		Month = month;
		Year = year;
		Region = region;
		Location = location;
		IsMainEvent = isMainEvent;
	}

	public int Month { get; private set; }
	public int Year { get; private set; }
	public int Region { get; private set; }
	public string Location { get; private set; }
	public bool IsMainEvent { get; private set; }
}

/// <summary>
/// The starting conditions that the main menu saves as enum integers.
/// </summary>
public class Conditions
{
	public enum TimeOfDay
	{
		Dawn,
		Morning,
		Day,
		Dusk,
		Night
	}
	
	public enum Weather
	{
		Clear,
		Normal,
		Fog,
		Rain,
		Storm
	}
}

/// <summary>
/// The side of the map bounds that the plane left by.
/// </summary>
public enum MapBoundsTriggeredFrom
{
	Left,
	Right,
	Top,
	Bottom
}

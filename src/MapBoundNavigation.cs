/// <summary>
/// What MapBounds does when the plane leaves the box on one side.
/// </summary>
public enum MapBoundNavigation
{
	WrapLeft,
	WrapRight,
	WrapTop,
	WrapBottom,
	LoadNewLevel
}

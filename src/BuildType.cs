/// <summary>
/// Kind of building that CanSetBuild checks against the map's layer rules.
/// </summary>
public enum BuildType
{
	Ground,
	Normal
}

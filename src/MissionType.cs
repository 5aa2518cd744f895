/// <summary>
/// Mission kinds; Normal is the only value.
/// </summary>
public enum MissionType
{
	Normal
}

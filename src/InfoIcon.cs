/// <summary>
/// The icon argument of InfoBar.DisplayMessage; MissionSystem passes Success when a mission
/// completes.
/// </summary>
public enum InfoIcon
{
	None,
	Success,
	Fail
}

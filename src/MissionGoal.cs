/// <summary>
/// Goal kinds. MissionSystem counts every capture for Catch, and for SpecificSkinCatch only
/// captures of the mission's condition skin.
/// </summary>
public enum MissionGoal
{
	Catch,
	SpecificSkinCatch,
	Use
}

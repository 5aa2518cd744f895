/// <summary>
/// Five values, Currency through DoubleReward, implicitly numbered zero to four.
/// </summary>
public enum AdType
{
	Currency,
	HookRetry,
	NewMission,
	ReplaceMission,
	DoubleReward
}

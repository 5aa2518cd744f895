/// <summary>
/// Two values: Gift is zero, the default, and Mission is one.
/// </summary>
public enum DoubleRewardType
{
	Gift,
	Mission
}

/// <summary>
/// None is the bar's first state, so the first message or mission slides in from hiding.
/// </summary>
public enum InfoType
{
	None,
	Message,
	Mission
}

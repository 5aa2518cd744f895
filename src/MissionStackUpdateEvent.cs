/// <summary>
/// Empty event that MissionSystem publishes after the mission list or a mission's success changes.
/// </summary>
public class MissionStackUpdateEvent
{
}

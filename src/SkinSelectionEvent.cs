/// <summary>
/// Empty event that SkinSelection publishes after storing the chosen skin id.
/// </summary>
public class SkinSelectionEvent
{
}

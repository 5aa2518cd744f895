/// <summary>
/// An event with no fields; receiving one is the whole signal.
/// </summary>
public class DisplayCollectionEvent
{
}

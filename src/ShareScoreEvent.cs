/// <summary>
/// Empty event; subscribers react to its type only.
/// </summary>
public class ShareScoreEvent
{
}

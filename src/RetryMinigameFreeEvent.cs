/// <summary>
/// Empty event; handlers match on its type alone.
/// </summary>
public class RetryMinigameFreeEvent
{
}

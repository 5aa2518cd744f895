/// <summary>
/// Empty event with no fields; its type is the whole message.
/// </summary>
public class RetryMinigamePayEvent
{
}

/// <summary>
/// Empty event; a handler is chosen by its type alone, as NotificationSystem does.
/// </summary>
public class MinigameStartEvent
{
}

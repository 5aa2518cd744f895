/// <summary>
/// An event with no data; its type alone is the message.
/// </summary>
public class AudioMuteEvent
{
}

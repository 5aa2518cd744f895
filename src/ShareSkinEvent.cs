/// <summary>
/// Empty event with no data; only its type is matched.
/// </summary>
public class ShareSkinEvent
{
}

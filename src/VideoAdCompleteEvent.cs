/// <summary>
/// m_sender is the object that asked for the ad; m_complete tells whether it was watched to the end.
/// </summary>
public class VideoAdCompleteEvent
{
	public object m_sender;
	public bool m_complete;

	public VideoAdCompleteEvent(object p_sender, bool p_complete)
	{
		m_sender = p_sender;
		m_complete = p_complete;
	}
}

/// <summary>
/// An ad offer is shown to the player; m_value is what it would pay.
/// </summary>
public class DisplayAdEvent
{
	public AdType m_type;
	public int m_value;

	public DisplayAdEvent(AdType p_type, int p_value = 0)
	{
		m_type = p_type;
		m_value = p_value;
	}
}

/// <summary>
/// Event that names a skin by its id and its Availability.
/// </summary>
public class NewSkinEvent
{
	public Availability m_type;
	public int m_id;

	public NewSkinEvent(Availability p_type, int p_id)
	{
		m_type = p_type;
		m_id = p_id;
	}
}

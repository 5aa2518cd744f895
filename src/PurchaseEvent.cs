/// <summary>
/// Event that carries the string id of a purchase.
/// </summary>
public class PurchaseEvent
{
	public string m_id;

	public PurchaseEvent(string p_id)
	{
		m_id = p_id;
	}
}

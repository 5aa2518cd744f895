/// <summary>
/// Event that carries one BoidFlocking instance, set by its constructor.
/// </summary>
public class GenerateBoidEvent
{
	public BoidFlocking m_boid;

	public GenerateBoidEvent(BoidFlocking p_boid)
	{
		m_boid = p_boid;
	}
}

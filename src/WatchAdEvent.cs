/// <summary>
/// Event that carries an ad type; MissionSystem handles NewMission and DoubleReward.
/// </summary>
public class WatchAdEvent
{
	public AdType m_type;

	public WatchAdEvent(AdType p_type)
	{
		m_type = p_type;
	}
}

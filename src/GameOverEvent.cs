/// <summary>
/// Event data for a finished game: its score, timer and whether that score is a new best.
/// </summary>
public class GameOverEvent
{
	public int m_score;
	public float m_timer;
	public bool m_newBestScore;

	public GameOverEvent(int p_score, float p_timer, bool p_newBestScore)
	{
		m_score = p_score;
		m_timer = p_timer;
		m_newBestScore = p_newBestScore;
	}
}

// Stand-in for Ultimate Mobile's leaderboard: keeps the player's best score.
public class UM_Leaderboard
{
    private UM_Score m_playerScore = null;

    public void Submit(long score)
    {
        if (m_playerScore == null || m_playerScore.LongScore < score)
        {
            m_playerScore = new UM_Score(score);
        }
    }

    /// <summary>
    /// The one player's best score, whatever the span or collection; null before any submission.
    /// </summary>
    public UM_Score GetCurrentPlayerScore(UM_TimeSpan timeSpan, UM_CollectionType collection)
    {
        return m_playerScore;
    }
}

// Stand-in for Ultimate Mobile's leaderboard score.
public class UM_Score
{
    public UM_Score(long score)
    {
        LongScore = score;
    }

    public long LongScore { get; private set; }
}

// Stand-in for Ultimate Mobile's score submission result.
public class UM_LeaderboardResult : UM_BaseResult
{
    public UM_LeaderboardResult(UM_Leaderboard leaderboard, UM_Error error) : base(error)
    {
        Leaderboard = leaderboard;
    }

    public UM_Leaderboard Leaderboard { get; private set; }
}

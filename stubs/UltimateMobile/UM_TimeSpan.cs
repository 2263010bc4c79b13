// Stand-in for Ultimate Mobile's leaderboard time span.
public enum UM_TimeSpan
{
    ALL_TIME,
}

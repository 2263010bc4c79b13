// Stand-in for Ultimate Mobile's leaderboard collection type.
public enum UM_CollectionType
{
    PUBLIC,
}

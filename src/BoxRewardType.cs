/// <summary>
/// How a box was gained: a fixed reward, or a random drop of a unit.
/// </summary>
public enum BoxRewardType
{
    Fixed,
    UnitDropRandom,
}

/// <summary>
/// What a reward or a shop row gives. The order follows ShopInfoCell's icon scales (indexed by
/// the value), and the names are also the language keys of the types without a row of their own.
/// </summary>
public enum RewardType
{
    Gold,
    Diamond,
    Item,
    TowerTicket,
    Box,
    Potion,
    Material,
    Noads,
    UnlimitedAttackSpeed,
}

/// <summary>
/// Result of Weapon.onEnchant. The fail results are 1..4 in the order of the enchant table's
/// EnchantFailRate columns (Weapon.onEnchant casts column i to 1 + i): Keep leaves the level,
/// Decrement1 and Decrement2 lower it, Destroy breaks the weapon.
/// </summary>
public enum WeaponEnchantResult
{
    None = 0,
    Keep = 1,
    Decrement1 = 2,
    Decrement2 = 3,
    Destroy = 4,
    Success,
    Max,
    LackWealth,
    LackMaterial,
}

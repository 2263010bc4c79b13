/// <summary>
/// What an achievement counts.
/// </summary>
public enum AchievementType
{
    TowerClear,
    WeaponEnchant,
    WeaponEnchantFail,
}

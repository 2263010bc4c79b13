/// <summary>
/// Normal achievements level up through their goals; Repeat ones start over after each reward.
/// </summary>
public enum AchievementTab
{
    Normal,
    Repeat,
}

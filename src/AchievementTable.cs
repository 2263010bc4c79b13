/// <summary>
/// Achievement rows, read through Datas; AchievementManager builds one achievement per row.
/// </summary>
public class AchievementTable : Table<AchievementData>
{
}

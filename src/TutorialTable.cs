/// <summary>
/// Table of tutorial steps; adds no members to its Table base.
/// </summary>
public class TutorialTable : Table<TutorialData>
{
}

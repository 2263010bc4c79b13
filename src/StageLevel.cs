/// <summary>
/// A tower stage: the tower level and the step within it, as SMUser.EnterTower keeps them.
/// </summary>
public class StageLevel
{
    public int Level { get; private set; }
    public int Step { get; private set; }

    public StageLevel(int level, int step)
    {
        Level = level;
        Step = step;
    }
}

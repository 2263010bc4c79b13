/// <summary>
/// A tower stage, as TowerEnterPopupData's StartCallback receives it.
/// </summary>
public class StageLevel
{
}

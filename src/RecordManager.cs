/// <summary>
/// The player's records. The tower level record is the highest tower level cleared, taken from
/// the tower clears SMUser has loaded.
/// </summary>
public class RecordManager : DH_Singleton<RecordManager>
{
    public int TowerLevelRecord { get; private set; }

    public void LoadTowerLevelRecord()
    {
        TowerLevelRecord = SMUser.Instance.GetHighTowerClear();
    }
}

using System.Collections.Generic;

/// <summary>
/// Something the player owns in the inventory: its table row and the unique key it is kept and
/// saved under (SMUser.UseUniqueKey).
/// </summary>
public abstract class InventoryObject : Nullable
{
    protected WeaponData m_data;

    public WeaponData Data
    {
        get { return m_data; }
    }

    public int Key { get; protected set; }

    public abstract Dictionary<string, object> GetSaveData();
}

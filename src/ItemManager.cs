/// <summary>
/// The player's items: count by item id, saved under SAVE_ITEM_KEY.
/// </summary>
public class ItemManager : DH_Singleton<ItemManager>
{
    private CountStore m_items = new CountStore(Config.SAVE_ITEM_KEY);

    public void LoadDatas()
    {
        m_items.Load();
    }

    /// <summary>
    /// A negative count spends; callers check the count first.
    /// </summary>
    public void AddItem(int id, int count)
    {
        m_items.Add(id, count);
    }

    public int GetItemCount(int id)
    {
        return m_items.Get(id);
    }
}

/// <summary>
/// Base of the shop cells: keeps the shop row it shows, shows the row's name and
/// leaves the rest of the layout and the purchase to the cell types.
/// </summary>
public abstract class AbstractShopCell : RHMonoBehaviour
{
    public dhUIButton m_button = null;
    public UILabel m_nameLabel = null;

    public ShopData Data
    {
        get;
        private set;
    }

    public virtual void Show(ShopPopup popup, ShopData data, ShopLayerUI layerUI = null)
    {
        Data = data;
        cacheGameObject.SetActive(true);
        _SetLayout();
    }

    public void Hide()
    {
        cacheGameObject.SetActive(false);
    }

    /// <summary>
    /// Each cell type lays itself out again in its override.
    /// </summary>
    public virtual void Refresh()
    {
    }

    protected virtual void _SetLayout()
    {
        if (Data && m_nameLabel)
        {
            m_nameLabel.text = Data.name;
        }
    }

    public virtual void onClick()
    {
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
    }
}

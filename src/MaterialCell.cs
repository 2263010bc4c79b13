using UnityEngine;

/// <summary>
/// Pooled recipe cell of the factory: either the gold price or one material with the owned
/// count against the needed count; a shortfall is shown in the lack colour. Hidden cells are
/// free for reuse.
/// </summary>
public class MaterialCell : RHMonoBehaviour
{
    public enum Status
    {
        Hide,
        Show,
    }

    public UISprite m_bgSprite = null;
    public UISprite m_iconSprite = null;
    public UILabel m_valueLabel = null;
    public Color m_normalColor = Color.white;
    public Color m_lackColor = new Color(1f, 0f, 0f);

    private Status m_status = Status.Hide;

    public Status status
    {
        get { return m_status; }
    }

    /// <summary>
    /// Gold cell: the price, in the lack colour when the player cannot afford it.
    /// </summary>
    public void Show(int priceGold, bool lack)
    {
        show();
        if (m_bgSprite)
        {
            m_bgSprite.color = Color.white;
        }
        if (m_iconSprite)
        {
            m_iconSprite.spriteName = Util.GetRewardTypeIconFileName(RewardType.Gold);
        }
        setValue(string.Format("{0}", priceGold), lack);
    }

    /// <summary>
    /// Material cell: with showOwned the label reads "owned/needed", else only the needed count.
    /// </summary>
    public void Show(MaterialData data, int count, bool showOwned)
    {
        show();
        if (m_bgSprite)
        {
            m_bgSprite.color = data.BgColor;
        }
        if (m_iconSprite)
        {
            m_iconSprite.spriteName = data.IconFileName;
        }
        int owned = InventoryManager.Instance.GetMaterialCount(data.id);
        if (showOwned)
        {
            setValue(string.Format("{0}/{1}", owned, count), owned < count);
        }
        else
        {
            setValue(string.Format("{0}", count), owned < count);
        }
    }

    public void Hide()
    {
        m_status = Status.Hide;
        cacheGameObject.SetActive(false);
    }

    private void show()
    {
        m_status = Status.Show;
        cacheGameObject.SetActive(true);
    }

    private void setValue(string text, bool lack)
    {
        if (m_valueLabel)
        {
            m_valueLabel.text = text;
            m_valueLabel.color = lack ? m_lackColor : m_normalColor;
        }
    }
}

/*
 * Displays one purchase reward as either a Spine box animation or an icon sprite, each with a
 * count label. The PurchaseResult overload picks the box, item or potion table by reward type,
 * looks up the reward's ID and forwards to one of the two display overloads. The box overload
 * hides the icon and the icon overload hides the box, so only one visual shows at a time. Each UI
 * reference is null-checked and skipped if unassigned.
 */
using UnityEngine;

public class PurchaseResultCell : RHMonoBehaviour
{
    public Spine.Unity.SkeletonAnimation m_boxSpine;
    public UISprite m_iconSprite;
    public UILabel m_valueLabel;

    public void Show(BoxData data, int value)
    {
        if (m_boxSpine)
        {
            m_boxSpine.gameObject.SetActive(true);
            // The skin name is the box type's enum name in lowercase; Initialize(true) rebuilds
            // the skeleton so the new skin applies before the looping idle animation starts on
            // track 0.
            m_boxSpine.initialSkinName = data.type.ToString().ToLower();
            m_boxSpine.Initialize(true);
            m_boxSpine.state.SetAnimation(0, "idle", true);
        }
        if (m_iconSprite)
        {
            m_iconSprite.cachedGameObject.SetActive(false);
        }
        if (m_valueLabel)
        {
            m_valueLabel.text = string.Format("{0}", value);
        }
    }

    public void Show(string iconFileName, int value)
    {
        if (m_boxSpine)
        {
            m_boxSpine.gameObject.SetActive(false);
        }
        if (m_iconSprite)
        {
            m_iconSprite.cachedGameObject.SetActive(true);
            m_iconSprite.spriteName = iconFileName;
        }

        if (m_valueLabel)
        {
            m_valueLabel.text = string.Format("{0}", value);
        }
    }

    public void Show(PurchaseResult result)
    {
        // If the table has no entry for the ID, or the type is none of the three handled, nothing
        // is updated and the cell keeps its previous contents.
        if (result.RewardType == RewardType.Box)
        {
            BoxData data = BoxTable.GetData(result.ID);
            if (data)
            {
                Show(data, result.Value);
            }
        }
        else if (result.RewardType == RewardType.Item)
        {
            ItemData iData = ItemTable.GetData(result.ID);
            if (iData)
            {
                Show(iData.IconFileName, result.Value);
            }
        }
        else if(result.RewardType == RewardType.Potion)
        {
            PotionData pData = PotionTable.GetData(result.ID);
            if(pData)
            {
                Show(pData.IconFileName, result.Value);
            }
        }
    }
}

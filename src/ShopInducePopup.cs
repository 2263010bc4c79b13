/*
 * Shows a simple shop prompt whose title and description come from ShopInducePopupData, which only
 * subclasses can change after it is built.
 */
using UnityEngine;

public class ShopInducePopupData : PopupData
{
    public ShopInducePopupData(string title, string desc)
    {
        this.title = title;
        this.desc = desc;
    }

    public string title { get; protected set; }
    public string desc { get; protected set; }
}

public class ShopInducePopup : PopupUI
{
    public UILabel m_titleLabel;
    public UILabel m_descLabel;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as ShopInducePopupData;
        // When the cast fails, the labels keep their prefab text, but the base setup still runs.
        if(data)
        {
            if(m_titleLabel)
            {
                m_titleLabel.text = data.title;
            }

            if(m_descLabel)
            {
                m_descLabel.text = data.desc;
            }
        }

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }
}

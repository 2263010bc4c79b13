/*
 * Carries the description, OK-button text, amount and price type for a confirmation popup; the
 * constructor sets all four, and only this class or derived types can change them afterward.
 */
using UnityEngine;

public class CommonConfirmGoldPopupData : PopupData
{
    public CommonConfirmGoldPopupData(string desc, string okText, int value, PriceType priceType)
    {
        this.desc = desc;
        this.okText = okText;
        this.value = value;
        this.priceType = priceType;
    }

    public string okText
    {
        get;
        protected set;
    }

    public string desc
    {
        get;
        protected set;
    }

    public int value
    {
        get;
        protected set;
    }

    public PriceType priceType
    {
        get;
        protected set;
    }
}

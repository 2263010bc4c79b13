/*
 * Shows one shop product and runs its purchase. The popup lists the product name, one cell per
 * reward, a count of whether a one-time purchase is already owned, and the price on the buy
 * button. SetPopupInfo stores the ShopData and calls Refresh before setting m_init, so reward
 * cells are built once while later refreshes only update the labels and the button. The billing
 * path is chosen by Config.store. On success the view is refreshed and the FinishedCallback from
 * the popup data runs, so the opener can react.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopInfoPopupData : PopupData
{
    /// <summary>
    /// Runs only after a purchase succeeds; it may be null.
    /// </summary>
    public System.Action FinishedCallback;
    public ShopInfoPopupData(ShopData data, System.Action callback)
    {
        shopData = data;
        FinishedCallback = callback;
    }
    public ShopData shopData { get; protected set; }
}

public class ShopInfoPopup : PopupUI
{
    public UILabel m_titleLabel;
    public UILabel m_descLabel;
    public ScrollViewGrid m_grid;
    public dhUIButton m_button;

    ShopData Data;
    /// <summary>
    /// Stays false until the first Refresh from SetPopupInfo has built the reward cells, so later
    /// refreshes add no duplicate cells.
    /// </summary>
    bool m_init;
    ShopInfoPopupData m_popupData;


    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as ShopInfoPopupData;

        if (data)
        {
            Data = data.shopData;
            Refresh();
            m_init = true;
        }

        m_popupData = data;

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }

    public override void Refresh()
    {
        base.Refresh();

        if (Data)
        {
            if (m_titleLabel)
            {
                m_titleLabel.text = Data.name;
            }

            if (!m_init)
            {
                // The reward arrays are read in parallel, so RewardIds and RewardValues need at
                // least as many entries as rewardTypes; two reward types build two cells.
                for (int i = 0; i < Data.rewardTypes.Length; i++)
                {
                    ShopInfoCell InfoCell = createShopInfoCell();
                    if (InfoCell)
                    {
                        InfoCell.Show(Data.rewardTypes[i], Data.RewardIds[i], Data.RewardValues[i]);
                    }
                }
            }

            int count = 0;
            // count is 1 once the matching one-time purchase is owned, and then the buy button is
            // disabled; a package without an extra type stays on sale.
            if (Data.extraType == ShopData.ExtraType.Noads)
            {
                count = SMUser.Instance.Noads ? 1 : 0;
            }
            else if (Data.extraType == ShopData.ExtraType.AttackSpeed)
            {
                count = SMUser.Instance.UnlimitedAttackSpeed ? 1 : 0;
            }

            if (m_descLabel)
            {
                // The count line is visible only for one-time products; for plain packages it is
                // hidden but still filled with 0.
                m_descLabel.cachedGameObject.SetActive(Data.extraType != ShopData.ExtraType.None);
                m_descLabel.text = string.Format(LangPack.Get("PurchaseCount"), count);
            }

            if (Config.store == Config.Store.oneStore)
            {
                // On this path the price and enabled state change only when product detail is
                // found; otherwise the button keeps its earlier state.
                var detail = OneStoreIapManger.Instance.GetProductDetail(Data.oneInappID);
                if (detail != null)
                {
                    m_button.SetValue(string.Format("KRW {0}", detail.price));
                    m_button.Enabled = count < 1;
                }
            }
            else
            {
                var detail = BillingManager.GetProductDetailInfo(Data.inappID);
                if (m_button)
                {
                    // Rounds the price to two decimals after the currency code; for example, a
                    // price of 1.234 shows as 1.23.
                    m_button.SetValue(string.Format("{0} {1}", detail.priceCurrencyCode, System.Math.Round((double)detail.price, 2)));
                    m_button.Enabled = count < 1;
                }
            }
        }
    }

    private ShopInfoCell createShopInfoCell()
    {
        if (m_grid && m_grid.scrollViewItem)
        {
            // Clones the grid's template item and parents it under the grid. Scale is reset to one
            // because reparenting keeps world scale. Returns null when the grid, its template or
            // the ShopInfoCell component is absent.
            GameObject go = GameObject.Instantiate(m_grid.scrollViewItem);
            ShopInfoCell InfoCell = go.GetComponent<ShopInfoCell>();
            if (InfoCell)
            {
                InfoCell.cacheTransform.parent = m_grid.cacheTransform;
                InfoCell.cacheTransform.localScale = Vector3.one;
                return InfoCell;
            }
        }
        return null;
    }

    public void onClickBuy()
    {
        if (Config.store == Config.Store.oneStore)
        {
            CommonIndicatorManager.Show();
            // The indicator covers the whole purchase. Only success refreshes the view and calls
            // back; a failure just hides the indicator.
            OneStoreIapManger.Instance.BuyProduct(Data, (success) =>
            {
                CommonIndicatorManager.Hide();
                if (success)
                {
                    Refresh();
                    if (m_popupData && m_popupData.FinishedCallback != null)
                    {
                        m_popupData.FinishedCallback();
                    }
                }
            });
        }
        else
        {
            // The store purchase comes first, then the receipt token is sent to the server. The
            // indicator covers only the server check, and PurchaseShopCash grants the rewards only
            // after the server accepts.
            BillingManager.Purchase(Data.inappID, (result) =>
                {
                    if (result.isSuccess)
                    {
                        CommonIndicatorManager.Show();
                        SMWWW.instance.SendReceipt(Data.inappID, result.Google_PurchaseInfo.Token, (success, data) =>
                        {
                            CommonIndicatorManager.Hide();
                            if (success)
                            {
                                SMUser.Instance.PurchaseShopCash(Data);
                                SMUser.Instance.CheckRestore();
                                Refresh();
                                Debug.Log("Purchase Success");
                                if (Application.platform == RuntimePlatform.Android)
                                {
                                    // On Android the order is also reported to the analytics
                                    // plugin, in KRW with quantity 1.
                                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.purchase(result.Google_PurchaseInfo.OrderId, Data.inappID, Data.inappID, Data.Price, 1, IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, string.Empty);
                                }

                                if (m_popupData && m_popupData.FinishedCallback != null)
                                {
                                    m_popupData.FinishedCallback();
                                }
                            }
                        });
                    }
                    else
                    {
                        Debug.Log("Purchase Fail");
                    }
                });
        }
    }
}

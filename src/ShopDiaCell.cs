using UnityEngine;
using OneStore;
using System;

public class ShopDiaCell : AbstractShopCell
{
    public GameObject m_tagObject;
    public UILabel m_tagLabel;
    public UILabel m_valueLabel;

    public override void Refresh()
    {
        _SetLayout();
    }

    public override void Show(ShopPopup popup, ShopData data, ShopLayerUI layerUI = null)
    {
        base.Show(popup, data);
    }

    protected override void _SetLayout()
    {
        base._SetLayout();

        if (Data)
        {
            if (m_valueLabel)
            {
                m_valueLabel.text = Data.RewardText;
            }

            if (m_tagObject)
            {
                m_tagObject.SetActive(0 < Data.TagText.Length);
            }

            if (0 < Data.TagText.Length && m_tagLabel)
            {
                m_tagLabel.text = Data.TagText;
            }

            if (Config.store == Config.Store.oneStore)
            {
				ProductDetail detail = OneStoreIapManger.Instance.GetProductDetail(Data.oneInappID);
                if (detail != null)
                {
                    m_button.SetValue(string.Format("KRW {0}", detail.price));
                }
            }
            else
            {
                BillingManager.ProductDetailInfo detail = BillingManager.GetProductDetailInfo(Data.inappID);
                if (m_button)
                {
                    m_button.SetValue(string.Format("{0} {1}", detail.priceCurrencyCode, System.Math.Round(detail.price, 2)));
                }
            }
        }
    }

    public override void onClick()
    {
        base.onClick();

        Debug.Log("Shop Dia Cell Click");

        if (Config.store == Config.Store.oneStore)
        {
			CommonIndicatorManager.Show();
            OneStoreIapManger.Instance.BuyProduct(Data, delegate (bool success) {
                CommonIndicatorManager.Hide();
                if (success)
                    Refresh();
            });
        }
        else
        {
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
                            Refresh();

                            Debug.Log("Purchase Success");

#if UNITY_ANDROID
                            if (Application.platform == RuntimePlatform.Android)
                            {
                                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.purchase(result.Google_PurchaseInfo.OrderId, Data.inappID, Data.inappID, (double)Data.Price, 1, IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, string.Empty);
                            }
#endif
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

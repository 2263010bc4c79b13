// Stand-in for the ONE store billing front: the user never pays, so nothing is sold or owned.
using System;
using System.Collections.Generic;

public class OneStoreIapManger : DH_Singleton<OneStoreIapManger>
{
    /// <summary>
    /// The products owned, by product id: none.
    /// </summary>
    public Dictionary<string, object> Products = new Dictionary<string, object>();

    private bool m_isConnected = false;
    private bool m_hasDetails = false;

    public void Init()
    {
        m_isConnected = true;
    }

    public void getProductDetails()
    {
        m_hasDetails = m_isConnected;
    }

    public void getPurchases(Action<bool> callback)
    {
        callback(m_isConnected);
    }

    /// <summary>
    /// Null until the details have loaded; this store lists no prices, so a product is listed
    /// with no price.
    /// </summary>
    public OneStore.ProductDetail GetProductDetail(string productId)
    {
        if (!m_hasDetails)
        {
            return null;
        }

        OneStore.ProductDetail detail = new OneStore.ProductDetail();
        detail.price = string.Empty;
        return detail;
    }

    /// <summary>
    /// Fails: the user does not pay.
    /// </summary>
    public void BuyProduct(ShopData data, Action<bool> callback)
    {
        callback(false);
    }
}

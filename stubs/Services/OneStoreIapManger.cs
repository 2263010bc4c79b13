// Stand-in for the ONE store billing front: nothing is sold unless a test approves the next purchase of a product (ApproveNextPurchase, never called by the game).
using System;
using System.Collections.Generic;

public class OneStoreIapManger
{
    private static OneStoreIapManger m_instance = null;

    public static OneStoreIapManger Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new OneStoreIapManger();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The products owned, by product id, each with its purchase token.
    /// </summary>
    public Dictionary<string, object> Products = new Dictionary<string, object>();

    private bool m_isConnected = false;
    private bool m_hasDetails = false;
    private HashSet<string> m_approved = new HashSet<string>();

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
    /// with its id and no price.
    /// </summary>
    public OneStore.ProductDetail GetProductDetail(string productId)
    {
        if (!m_hasDetails)
        {
            return null;
        }

        OneStore.ProductDetail detail = new OneStore.ProductDetail();
        detail.productId = productId;
        detail.price = string.Empty;
        return detail;
    }

    /// <summary>
    /// Fails (the user does not pay) unless a test approved this product; an approved purchase is
    /// owned and its rewards granted before the callback.
    /// </summary>
    public void BuyProduct(ShopData data, Action<bool> callback)
    {
        if (!m_approved.Remove(data.oneInappID))
        {
            callback(false);
            return;
        }

        Products[data.oneInappID] = Guid.NewGuid().ToString("N");
        SMUser.Instance.PurchaseShopCash(data);
        SMUser.Instance.CheckRestore();
        callback(true);
    }

    /// <summary>
    /// Stand-in only, for tests: lets the next purchase of this product go through.
    /// </summary>
    public void ApproveNextPurchase(string productId)
    {
        m_approved.Add(productId);
    }
}

// Stand-in for the Google Play billing front: nothing is sold unless a test approves the next purchase of a product (ApproveNextPurchase, never called by the game).
using System;
using System.Collections.Generic;

public class BillingManager
{
    public class ProductDetailInfo
    {
        public string priceCurrencyCode;
        public double price;
    }

    private static HashSet<string> m_approved = new HashSet<string>();
    private static List<GooglePurchaseTemplate> m_purchases = new List<GooglePurchaseTemplate>();

    public static void init(Action<bool> callback)
    {
        callback(true);
    }

    /// <summary>
    /// This store lists no prices: a product asked for is listed with no price.
    /// </summary>
    public static ProductDetailInfo GetProductDetailInfo(string productId)
    {
        ProductDetailInfo detail = new ProductDetailInfo();
        detail.priceCurrencyCode = string.Empty;
        return detail;
    }

    /// <summary>
    /// Fails (the user does not pay) unless a test approved this product; an approved purchase
    /// issues a token that SMWWW.SendReceipt accepts.
    /// </summary>
    public static void Purchase(string productId, Action<BillingPurchaseResult> callback)
    {
        if (!m_approved.Remove(productId))
        {
            callback(new BillingPurchaseResult(false, null));
            return;
        }

        string token = Guid.NewGuid().ToString("N");
        GooglePurchaseTemplate info = new GooglePurchaseTemplate(productId, "GPA." + (m_purchases.Count + 1), token);
        m_purchases.Add(info);
        callback(new BillingPurchaseResult(true, info));
    }

    /// <summary>
    /// Stand-in only, for tests: lets the next purchase of this product go through.
    /// </summary>
    public static void ApproveNextPurchase(string productId)
    {
        m_approved.Add(productId);
    }

    public static bool IsIssued(string productId, string token)
    {
        return m_purchases.Exists(p => p.SKU == productId && p.Token == token);
    }

    public static bool IsPurchased(string productId)
    {
        return m_purchases.Exists(p => p.SKU == productId);
    }
}

// Stand-in for the billing front's purchase result.
public class BillingPurchaseResult
{
    public BillingPurchaseResult(bool isSuccess, GooglePurchaseTemplate purchaseInfo)
    {
        this.isSuccess = isSuccess;
        Google_PurchaseInfo = purchaseInfo;
    }

    public bool isSuccess { get; private set; }
    public GooglePurchaseTemplate Google_PurchaseInfo { get; private set; }
}

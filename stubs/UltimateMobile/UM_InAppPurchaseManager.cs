// Stand-in for Ultimate Mobile's in-app purchase manager: its client reports what the billing stand-in sold.
public class UM_InAppPurchaseManager
{
    private static UM_InAppClient m_client = new UM_InAppClient();

    public static UM_InAppClient Client
    {
        get { return m_client; }
    }
}

// Stand-in for Ultimate Mobile's in-app client: a product is purchased only if the billing stand-in sold it.
public class UM_InAppClient
{
    public bool IsProductPurchased(string productId)
    {
        return BillingManager.IsPurchased(productId);
    }
}

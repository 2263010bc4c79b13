// Stand-in for Stan's Android Native purchase record: the product, its order id and purchase token.
public class GooglePurchaseTemplate
{
    public GooglePurchaseTemplate(string sku, string orderId, string token)
    {
        SKU = sku;
        OrderId = orderId;
        Token = token;
    }

    public string SKU { get; private set; }
    public string OrderId { get; private set; }
    public string Token { get; private set; }
}

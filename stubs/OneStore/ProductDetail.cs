// Stand-in for the ONE store IAP SDK's product detail: the product id and its listed price.
namespace OneStore
{
    public class ProductDetail
    {
        public string productId;
        public string price;
    }
}

// Stand-in for the ONE store IAP SDK's product detail: its listed price.
namespace OneStore
{
    public class ProductDetail
    {
        public string price;
    }
}

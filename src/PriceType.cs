/// <summary>
/// What a shop row costs: gold, diamonds, watching an ad, or real money through the store.
/// </summary>
public enum PriceType
{
    Gold,
    Diamond,
    AD,
    Cash,
}

/// <summary>
/// Kind of reward box; its lower-case name is the box skeleton's skin. An Ad box opens after an ad.
/// </summary>
public enum BoxType
{
    Normal,
    Rare,
    Epic,
    Ad,
}

/// <summary>
/// Coupon popup opened from the settings; its prefab holds the content.
/// </summary>
public class CouponPopup : PopupUI
{
}

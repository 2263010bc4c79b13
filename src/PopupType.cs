/// <summary>
/// Kinds of popups; each name is also its prefab (Popup/<name>) and its view class.
/// </summary>
public enum PopupType
{
    CommonMessagePopup,
    CommonYesNoPopup,
    CommonConfirmGoldPopup,
    ShopPopup,
    ShopInducePopup,
    ShopInfoPopup,
    PurchaseResultPopup,
    OfflineRewardPopup,
    AttendancePopup,
    SettingPopup,
    CouponPopup,
    HelpBookPopup,
    HelpPopup,
    MakeWeaponResultPopup,
    WeaponInfoPopup,
    TutoriaButtonGuidePopup,
    TutorialTouchGuidePopup,
    PermissionPopup,
    QuitPopup,
}

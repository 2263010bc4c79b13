/// <summary>
/// Data for the weapon info popup: the weapon row to show.
/// </summary>
public class WeaponInfoPopupData : PopupData
{
    public WeaponInfoPopupData(WeaponData data)
    {
        weaponData = data;
    }

    public WeaponData weaponData { get; protected set; }
}

/// <summary>
/// Shows the weapon row in a WeaponInfoUI.
/// </summary>
public class WeaponInfoPopup : PopupUI
{
    public WeaponInfoUI m_weaponInfoUI;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as WeaponInfoPopupData;
        if (data && m_weaponInfoUI)
        {
            m_weaponInfoUI.Show(data.weaponData);
        }

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }
}

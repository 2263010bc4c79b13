/// <summary>
/// Data for the make-weapon result popup: the weapon just made.
/// </summary>
public class MakeWeaponResultPopupData : PopupData
{
    public MakeWeaponResultPopupData(Weapon weapon)
    {
        this.weapon = weapon;
    }

    public Weapon weapon { get; protected set; }
}

/// <summary>
/// Shows the made weapon, with its rolled attack and skills, in a WeaponInfoUI.
/// </summary>
public class MakeWeaponResultPopup : PopupUI
{
    public WeaponInfoUI m_weaponInfoUI;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as MakeWeaponResultPopupData;
        if (data && m_weaponInfoUI)
        {
            m_weaponInfoUI.Show(data.weapon);
        }

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }
}

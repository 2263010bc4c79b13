/*
 * Shows one weapon in a cell of the factory list and passes taps to the factory UI that owns it.
 * Show stores the weapon and the owner, sets the colour and icon, and sets the select mark. Hide
 * clears the weapon. onClick plays the button sound and hands this cell to the owner.
 */
using UnityEngine;

/// <summary>
/// Weapon cell of the factory list: shows the weapon's colour and icon; a tap selects it in
/// the factory, which marks it with the select object.
/// </summary>
public class InventoryCell : RHMonoBehaviour
{
    public UISprite m_bgSprite = null;
    public UISprite m_iconSprite = null;
    public GameObject m_selectObject = null;

    private WeaponData m_weaponData = null;
    private WeaponFactoryUI m_owner = null;

    public WeaponData WeaponData
    {
        get { return m_weaponData; }
    }

    public void Show(WeaponData data, WeaponFactoryUI owner)
    {
        m_weaponData = data;
        m_owner = owner;
        cacheGameObject.SetActive(true);
        if (m_bgSprite)
        {
            m_bgSprite.color = data.BgColor;
        }
        if (m_iconSprite)
        {
            m_iconSprite.spriteName = data.IconFileName;
        }
        if (m_selectObject)
        {
            // Checked against the owner's current choice on every Show, so a reused cell never
            // keeps the mark from its previous weapon.
            m_selectObject.SetActive(owner.SelectData == data);
        }
    }

    public void Hide()
    {
        // A hidden cell's WeaponData reads null afterwards.
        m_weaponData = null;
        cacheGameObject.SetActive(false);
    }

    public void Select()
    {
        if (m_selectObject)
        {
            m_selectObject.SetActive(true);
        }
    }

    public void Unselect()
    {
        if (m_selectObject)
        {
            m_selectObject.SetActive(false);
        }
    }

    public void onClick()
    {
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
        // The cell itself is passed, not only its weapon, so the owner can reach its Select and
        // Unselect.
        m_owner.Select(this);
    }
}

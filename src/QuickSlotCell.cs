/*
 * Shows one weapon slot in a quick-slot bar and passes clicks to its owning QuickSlotUI. Show
 * tints the background and sets the icon from the weapon's data. It lights the equip marker only
 * when viewEquip is set and the weapon is the current character's equipped one. Select and
 * Unselect toggle that same marker, so a later Show call overwrites the selection display.
 */
using UnityEngine;
using System;

public class QuickSlotCell : MonoBehaviour
{
    public UISprite m_bgSprite;
    public UISprite m_iconSprite;
    public GameObject m_equipObject;
    public QuickSlotUI m_quickSlotUI;
    public int Index;

    public void Show(Weapon weapon, bool viewEquip)
    {
        if (weapon)
        {
            if (m_bgSprite)
            {
                m_bgSprite.color = weapon.Data.BgColor;
            }

            if (m_iconSprite)
            {
                m_iconSprite.spriteName = weapon.Data.IconFileName;
            }            
        }

        if(m_iconSprite)
        {
            // Converting the weapon to bool hides the icon for a null or destroyed weapon; the
            // background keeps its previous color then.
            m_iconSprite.cachedGameObject.SetActive(weapon);
        }

        if (m_equipObject)
        {
            m_equipObject.SetActive(viewEquip && weapon == SMUser.Instance.EquipCharacter.equipWeapon);
        }
    }

    public void Select()
    {
        if (m_equipObject)
        {
            m_equipObject.SetActive(true);
        }
    }

    public void Unselect()
    {
        if (m_equipObject)
        {
            m_equipObject.SetActive(false);
        }
    }

    public void onClick()
    {
        SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());

        if (m_quickSlotUI)
        {
            // The cell itself only plays the click sound; QuickSlotUI decides what selecting this
            // cell does.
            m_quickSlotUI.Select(this);
        }
    }
}

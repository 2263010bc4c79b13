/*
 * Hosts a tabbed shop in which a toggle row chooses which entry of m_layers is visible; a tab's
 * ShopTabMenu value is also its toggle index and its layer's array index. SetPopupInfo wires the
 * toggle handlers, selects the requested tab, then loads every layer and shows the selected one.
 * The popup also owns one looping sound effect that layers can start, and it stops that sound when
 * destroyed.
 */
using UnityEngine;

public class ShopPopupData : PopupData
{
    public ShopPopup.ShopTabMenu TabMenu;
    public ShopPopupData(ShopPopup.ShopTabMenu tab)
    {
        TabMenu = tab;
    }
}

public class ShopPopup : PopupUI
{
    public enum ShopTabMenu
    {
        Item,
        Gold,
        Dia,
        Package,
        /// <summary>
        /// None has index 4, so picking it shows a layer only if m_layers has a fifth entry;
        /// otherwise the change handler hides every layer.
        /// </summary>
        None,
    }

    public dhToggleButtonsB m_toggleButtons;
    public ShopLayerUI[] m_layers;

    bool isPlayLoopSound;
    string m_loopSound;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as ShopPopupData;

        if(m_toggleButtons)
        {
            m_toggleButtons.OnChange = (index) =>
                                        {
                                            // Shows the selected layer at one above the popup's
                                            // lowest depth and hides every other layer, so at most
                                            // one layer is visible.
                                            for (int i = 0; i < m_layers.Length; i++)
                                            {
                                                if (i == index)
                                                {
                                                    m_layers[i].Show(LowDepth + 1);
                                                }
                                                else
                                                {
                                                    m_layers[i].Hide();
                                                }
                                            }
                                        };
            m_toggleButtons.OnClick = () =>
                                        {
                                            SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
                                        };
        }

        // Without data, the first tab (Item, index 0) is selected.
        int select = 0;
        if (data)
        {
            // SetTabMenu runs OnChange here, before any layer is loaded; the loop below then loads
            // every layer and shows the selected one again.
            SetTabMenu(data.TabMenu);
            select = (int) data.TabMenu;
        }
        else if(m_toggleButtons)
        {
            m_toggleButtons.SetSelectIndex(0);
        }

        for (int i = 0; i < m_layers.Length; i++)
        {
            m_layers[i].Load(this, LowDepth + 1);
            if (i == select)
            {
                m_layers[i].Show(LowDepth + 1);
            }
        }

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Stopping here keeps a looping effect from outliving the popup.
        StopLoopSound();
    }

    public void SetTabMenu(ShopTabMenu tab)
    {
        if (m_toggleButtons)
        {
            m_toggleButtons.SetSelectIndex((int)tab);
            if (m_toggleButtons.OnChange != null)
            {
                m_toggleButtons.OnChange((int)tab);
            }
        }
    }

    public void PlayLoopSound(string soundName)
    {
        // Only one loop plays at a time. A call while one is playing is ignored rather than
        // replacing it, and StopLoopSound stops the stored name.
        if (!isPlayLoopSound)
        {
            m_loopSound = soundName;
            isPlayLoopSound = true;
            SoundManager.instance.PlaySound(SoundManager.SoundType.effect, m_loopSound, true);
        }
    }

    public void StopLoopSound()
    {
        if (isPlayLoopSound)
        {
            SoundManager.instance.StopSound(SoundManager.SoundType.effect, m_loopSound);
            isPlayLoopSound = false;
        }
    }
}

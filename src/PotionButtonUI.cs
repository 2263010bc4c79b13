/*
 * Shows one potion's count, name, animation and auto toggle, and runs its countdown. Init stores
 * the potion and, if time is left, starts the timer with TimeDelegate, which subtracts each tick's
 * elapsed time from the potion's remainTime, so the potion object holds the countdown. When that
 * time reaches zero, endPotion ends the potion and clears the timer text. It is reached through
 * the timer's finished callback set in Start or through the check in Update, and with auto on it
 * tries the next use at once. Clicks use a potion or toggle auto; with no potions left they open a
 * shortage popup that leads to the shop.
 */
using UnityEngine;
using Spine.Unity;

public class PotionButtonUI : MonoBehaviour
{
    /// <summary>
    /// Null until Init; the public members do nothing while it is null.
    /// </summary>
    private Potion m_item = null;
    public UILabel m_valueLabel = null;
    public UILabel m_nameLabel = null;
    public SkeletonAnimation m_spine = null;
    public SkeletonAnimation m_autoSpine = null;
    public TimerUI m_timerUI = null;

    public Potion item { get { return m_item; } }

    public void Init(Potion item)
    {
        m_item = item;
        if (m_item)
        {
            if (m_nameLabel)
            {
                m_nameLabel.text = item.Data.name;
            }
            // Only a potion with time left resumes its countdown; with remainTime 0 or less the
            // timer stays idle.
            if (0 < m_item.remainTime)
            {
                if (m_timerUI)
                {
                    m_timerUI.Reset();
                    m_timerUI.startTimer(TimeDelegate);
                }
            }
        }
        Refresh();
    }

    /// <summary>
    /// Timer callback: lowers remainTime by the elapsed seconds and returns the whole seconds left,
    /// truncated toward zero; 10.4 minus 0.5 leaves 9.9 and returns 9.
    /// </summary>
    private long TimeDelegate(float dt)
    {
        m_item.remainTime -= dt;
        return (long)m_item.remainTime;
    }

    //언어변경
    public void OnChangeLang()
    {
        if (m_nameLabel)
        {
            if (m_item)
            {
                m_nameLabel.text = m_item.Data.name;
            }
        }
    }

    private void Start()
    {
        if (m_timerUI)
        {
            // Besides the Update check, the timer's own finish also ends the potion.
            m_timerUI.setTextType(TimerUI.TextType.MMSS);
            m_timerUI.setFinishedCallback(() =>
            {
                endPotion();
            });
        }
    }

    private void Update()
    {
        if (m_item)
        {
            // Catches a potion that ran out while in use or on auto, even when no timer UI is
            // assigned.
            if (m_item.auto || m_item.isUse)
            {
                if (m_item.remainTime <= 0.0f)
                {
                    endPotion();
                }
            }
        }
    }

    private void endPotion()
    {
        m_item.End();
        if (m_timerUI)
        {
            m_timerUI.stopTimer();
            // "-" stands for no countdown running.
            m_timerUI.m_timerLabel.text = "-";
        }
        // Auto chains the next use immediately; if that use fails, ItemUse turns auto off instead.
        if (m_item.auto)
        {
            ItemUse();
        }
        Refresh();
    }

    public void Refresh()
    {
        refreshPotion();
        refreshAuto();
    }

    private void refreshPotion()
    {
        if (m_item)
        {
            if (m_valueLabel)
            {
                m_valueLabel.text = string.Format("{0}", m_item.count);
            }
            if (m_spine)
            {
                // Initialize(true) rebuilds the skeleton so the new skin applies; a potion in use
                // plays "auto_" plus its skin, so skin "red" plays "auto_red", otherwise
                // "default".
                m_spine.initialSkinName = m_item.Data.Skin;
                m_spine.Initialize(true);
                m_spine.state.SetAnimation(0, (m_item.isUse) ? string.Format("auto_{0}", item.Data.Skin) : "default", true);
            }
        }
    }


    private void refreshAuto()
    {
        if (m_item)
        {
            if (m_autoSpine)
            {
                // Skin "on" or "off" mirrors the auto flag.
                m_autoSpine.initialSkinName = (m_item.auto) ? "on" : "off";
                m_autoSpine.Initialize(true);
                m_autoSpine.state.SetAnimation(0, "animation", true);
            }
        }
    }

    public void Auto()
    {
        if (m_item)
        {
            m_item.Auto();
            refreshAuto();
        }
    }

    public void ReleaseAuto()
    {
        if (m_item)
        {
            m_item.ReleaseAuto();
            refreshAuto();
        }
    }

    public void ItemUse()
    {
        // Use() decides success; only then does the sound play and the countdown restart from
        // remainTime. Any failure, including having no item, releases auto.
        if (m_item && m_item.Use())
        {
            SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.use_item.ToString());

            //타이머 실행
            if (m_timerUI)
            {
                m_timerUI.Reset();
                m_timerUI.startTimer(TimeDelegate);
            }
        }
        else
        {
            ReleaseAuto();
        }
    }

    /// <summary>
    /// Warns that potions ran out, then opens the shop on its Item tab; when that shop popup is
    /// destroyed the button refreshes to show bought potions and the shop is released.
    /// </summary>
    private void showLackPotionPopup()
    {
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, "btn_fail");
        ShopInducePopupData shopInducePopupData = new ShopInducePopupData("WARNING", LangPack.Get("LackPotion"));
        PopupUI.ShowPopup(PopupType.ShopInducePopup, shopInducePopupData, () =>
        {
            ShopPopupData shopPopupData = new ShopPopupData(ShopPopup.ShopTabMenu.Item);
            PopupUI popup = SMUser.Instance.ShowShopPopup(shopPopupData);
            popup.onDestoryCallback = () =>
            {
                Refresh();
                SMUser.Instance.DestoryShopPopup();
            };
        });
    }

    public void onClick()
    {
        if (m_item)
        {
            Debug.Log(m_item.Data.name);
            // With a count of 0 or less the shortage popup opens instead; a potion already in use
            // ignores the click apart from the sound.
            if (0 < m_item.count)
            {
                SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
                if (!m_item.isUse)
                {
                    ItemUse();
                    refreshPotion();
                }
            }
            else
            {
                showLackPotionPopup();
            }
        }
    }

    public void onClickAuto()
    {
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
        if (m_item)
        {
            if (m_item.auto)
            {
                ReleaseAuto();
            }
            else
            {
                // Auto can only be turned on with at least one potion; turning it off needs none.
                if (0 < m_item.count)
                {
                    Auto();
                }
                else
                {
                    showLackPotionPopup();
                }
            }
            refreshAuto();
        }
    }
}

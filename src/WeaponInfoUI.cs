/*
 * Fills an info panel for either a weapon type or an owned Weapon, and hides the panel when given
 * nothing. The Weapon overload first shows the type, then overwrites the attack, level, gauge and
 * ability labels with the owned values. m_weaponData keeps the last type shown, which Refresh and
 * the info popup button use.
 */
using UnityEngine;

public class WeaponInfoUI : RHMonoBehaviour
{
    public UITexture m_iconTexture;
    public UISprite m_equipSprite;
    public UILabel m_nameLabel;
    public UILabel m_descLabel;
    public UILabel m_levelLabel;

    public UILabel m_attackValueLabel;
    public UILabel m_abilityValueLabel;

    public LevelGaugeUI m_levelGaugeUI;

    // Buff 

    public bool isCollect;

    [Header("Buff")]
    public UILabel m_collectBuffLabel;
    public UILabel m_maxBuffLabel;

    /// <summary>
    /// Set by every call to Show(WeaponData), including the one made from Show(Weapon).
    /// </summary>
    WeaponData m_weaponData;

    public void Show(Weapon weapon)
    {
        // SetActive takes the weapon through an implicit bool conversion, so a weapon that tests
        // false hides the panel and nothing else changes.
        this.cacheGameObject.SetActive(weapon);
        if (weapon)
        {
            Show(weapon.WeaponData);
            if (m_attackValueLabel)
            {
                // Shows the additive attack skill bonus after the base attack, rounded to an int;
                // attack 120 with a bonus of 14.6 shows 120 and +15. Without a positive bonus,
                // only the base attack appears.
                float bonus = weapon.GetSkillValue(SkillType.Attack, Lorneren.Operator.Adds);
                if (0 < bonus)
                {
                    m_attackValueLabel.text = string.Format("[03f496]{0}[-] [03f496]+{1}[-]", weapon.Attack, Mathf.RoundToInt(bonus));
                }
                else 
                {
                    m_attackValueLabel.text = string.Format("[03f496]{0}[-]", weapon.Attack);
                }
            }
            if (m_levelLabel)
            {
                m_levelLabel.text = string.Format("LV.[03f496]{0}[-]", weapon.Enchant);
            }
            if (m_levelGaugeUI)
            {
                if (weapon.isMaxEnchant)
                {
                    m_levelGaugeUI.Max();
                }
                else
                {
                    m_levelGaugeUI.Show(weapon.Enchant);
                }
            }
            if (m_abilityValueLabel)
            {
                // Only the first skill's description is shown; with no skills, the label keeps the
                // placeholder set by Show(WeaponData).
                if (0 < weapon.Skills.Count)
                {
                    m_abilityValueLabel.text = weapon.GetSkillDesc(0);
                }
            }
        }
    }

    /// <summary>
    /// Shows type-level values (the attack range, level 0 and an empty gauge), plus the collection
    /// and max-enchant buff descriptions when isCollect is set.
    /// </summary>
    public void Show(WeaponData data)
    {
        m_weaponData = data;
        this.cacheGameObject.SetActive(data);
        if (data)
        {
            if (m_iconTexture)
            {
                Texture2D tex = ResourcesManager.LoadAsset<Texture2D>(AssetManager.AssetBundleType.Texture, string.Format("UITexture/sword/sword_{0}", data.id));
                m_iconTexture.mainTexture = tex;
            }
            if (m_nameLabel)
            {
                m_nameLabel.text = data.name;
            }
            if (m_descLabel)
            {
                m_descLabel.text = data.descript;
            }
            if (m_attackValueLabel)
            {
                m_attackValueLabel.text = string.Format("{0}~{1}", data.MinAttack, data.MaxAttack);
            }
            if (m_abilityValueLabel)
            {
                m_abilityValueLabel.text = "[03f496]-[-]";
            }
            if (m_levelLabel)
            {
                m_levelLabel.text = string.Format("LV.[03f496]{0}[-]", 0);
            }
            if (m_levelGaugeUI)
            {
                m_levelGaugeUI.Show(0);
            }
		if (isCollect) {
			if (m_collectBuffLabel) {
				m_collectBuffLabel.text = data.GetCollectBuffDesc();
			}
			if (m_maxBuffLabel) {
				m_maxBuffLabel.text = data.Get20EnchantBuffDesc();
			}
		}
        }
    }

    public void Refresh()
    {
        if (m_weaponData)
        {
            Show(m_weaponData);
        }
    }

    public void onClickInfo()
    {
        SoundManager.instance.PlayUISound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
        if (m_weaponData)
        {
            WeaponInfoPopupData data = new WeaponInfoPopupData(m_weaponData);
            PopupUI.ShowPopup(PopupType.WeaponInfoPopup, data);
        }
    }
}

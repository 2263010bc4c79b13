/*
 * Shows a character's stats and enchant levels, and previews what those stats would become with a
 * different awakening. Show stores the character and fills the value and enchant labels.
 * SelectAwaken then takes the stored character's stats, removes the current awakening's totals and
 * adds the chosen one's, writing the results to the Select labels. Without a stored character or a
 * chosen awakening, every Select label shows "?". Any label left unassigned is skipped.
 */
using UnityEngine;

public class StatusUI : MonoBehaviour
{
    [Header("Value")]
    public UILabel m_AwakenValueLabel = null;
    public UILabel m_AttackValueLabel = null;
    public UILabel m_AttackSpeedValueLabel = null;
    public UILabel m_HpValueLabel = null;
    public UILabel m_CriticalDamageValueLabel = null;
    public UILabel m_CriticalValueLabel = null;
    
    [Header("Enchant")]
    public UILabel m_AwakenEnchantLabel = null;
    public UILabel m_AttackEnchantLabel = null;
    public UILabel m_AttackSpeedEnchantLabel = null;
    public UILabel m_HpEnchantLabel = null;
    public UILabel m_CriticalDamageEnchantLabel = null;
    public UILabel m_CriticalEnchantLabel = null;

    [Header("Select")]
    public UILabel m_selectAwakenValueLabel= null;
    public UILabel m_selectAttackValueLabel = null;
    public UILabel m_selectAttackSpeedValueLabel = null;
    public UILabel m_selectHpValueLabel = null;
    public UILabel m_selectCriticalDamageValueLabel = null;
    public UILabel m_selectCriticalValueLabel = null;
    
    Character m_character = null;
    public void Show(Character character)
    {
        // Kept for SelectAwaken, which builds its preview from this character.
        m_character = character;
        // Only the awakening name needs AwakenData; the other stats are shown either way.
        if (m_AwakenValueLabel && character.AwakenData)
        {
            m_AwakenValueLabel.text = character.AwakenData.name;
        }
        if (m_AttackValueLabel)
        {
            m_AttackValueLabel.text = string.Format("{0}", character.Attack);
        }
        if (m_AttackSpeedValueLabel)
        {
            // Three decimals, so an attack speed of 1.25 shows "1.250".
            m_AttackSpeedValueLabel.text = string.Format("{0:0.000}", character.AttackSpeed);
        }
        if (m_HpValueLabel)
        {
            m_HpValueLabel.text = string.Format("{0}", character.HP);
        }
        if (m_CriticalDamageValueLabel)
        {
            // Multiplied by 100 for a percentage with at most two decimals, so 0.155 shows
            // "15.5%".
            m_CriticalDamageValueLabel.text = string.Format("{0:0.##}%", character.CriticalDamage * 100);
        }
        if (m_CriticalValueLabel)
        {
            m_CriticalValueLabel.text = string.Format("{0:0.##}%", character.CriticalRate * 100);
        }
        if (m_AttackEnchantLabel)
        {
            // Enchant levels read "LV." plus the level, for example "LV.3".
            m_AttackEnchantLabel.text = string.Format("LV.{0}", character.AttackEnchant);
        }
        if (m_AttackSpeedEnchantLabel)
        {
            m_AttackSpeedEnchantLabel.text = string.Format("LV.{0}", character.AttackSpeedEnchant);
        }
        if (m_HpEnchantLabel)
        {
            m_HpEnchantLabel.text = string.Format("LV.{0}", character.HPEnchant);
        }
        if (m_CriticalDamageEnchantLabel)
        {
            m_CriticalDamageEnchantLabel.text = string.Format("LV.{0}", character.CriticalDamageEnchant);
        }
        if (m_CriticalEnchantLabel)
        {
            m_CriticalEnchantLabel.text = string.Format("LV.{0}", character.CriticalRateEnchant);
        }
    }
    public void SelectAwaken(AwakenData awakenData)
    {
        // Requires Show to have been called first; a character with no awakening data counts its
        // bonus as 0, as Character does.
        if (m_character && awakenData)
        {
            // The character's current awakening, whose totals are already part of its stats and
            // are removed before the chosen one's are added.
            AwakenData awaken = m_character.AwakenData;
            if (m_selectAwakenValueLabel)
            {
                m_selectAwakenValueLabel.text = awakenData.name;
            }
            if (m_selectAttackValueLabel)
            {
                // Attack 500 with a current TotalAttack of 100 and a chosen TotalAttack of 150
                // previews 500 - 100 + 150 = 550.
                m_selectAttackValueLabel.text = string.Format("{0}", m_character.Attack - (awaken ? awaken.TotalAttack : 0) + awakenData.TotalAttack);
            }
            if (m_selectAttackSpeedValueLabel)
            {
                m_selectAttackSpeedValueLabel.text = string.Format("{0:0.000}", m_character.AttackSpeed - (awaken ? awaken.TotalAttackSpeed : 0f) + awakenData.TotalAttackSpeed);
            }
            if (m_selectHpValueLabel)
            {
                m_selectHpValueLabel.text = string.Format("{0}", m_character.HP - (awaken ? awaken.TotalHP : 0) + awakenData.TotalHP);
            }
            if (m_selectCriticalDamageValueLabel)
            {
                // The swap is done before scaling, so 1.5 - 0.2 + 0.3 = 1.6 shows "160%".
                m_selectCriticalDamageValueLabel.text = string.Format("{0:0.##}%", (m_character.CriticalDamage - (awaken ? awaken.TotalCriticalDamage : 0f) + awakenData.TotalCriticalDamage) * 100);
            }
            if (m_selectCriticalValueLabel)
            {
                m_selectCriticalValueLabel.text = string.Format("{0:0.##}%", (m_character.CriticalRate - (awaken ? awaken.TotalCriticalRate : 0f) + awakenData.TotalCriticalRate) * 100);
            }
        }
        else
        {
            // With nothing to compare against, every preview label shows "?".
            if (m_selectAwakenValueLabel)
            {
                m_selectAwakenValueLabel.text = "?";
            }
            if (m_selectAttackValueLabel)
            {
                m_selectAttackValueLabel.text = "?";
            }
            if (m_selectAttackSpeedValueLabel)
            {
                m_selectAttackSpeedValueLabel.text = "?";
            }
            if (m_selectHpValueLabel)
            {
                m_selectHpValueLabel.text = "?";
            }
            if (m_selectCriticalDamageValueLabel)
            {
                m_selectCriticalDamageValueLabel.text = "?";
            }
            if (m_selectCriticalValueLabel)
            {
                m_selectCriticalValueLabel.text = "?";
            }
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's character: its row, its awakening level, its stat enchant levels and the weapon
/// it holds. Its stats add the row, the awakening's totals, the enchant rows of its levels and
/// the weapon with its skills; an additive skill adds its value, a multiplying one raises attack by
/// its fraction.
/// </summary>
public class Character : Nullable
{
    private CharacterData m_data;
    private int m_awakenLevel = 0;
    private Weapon m_equipWeapon = null;

    public int AttackEnchant { get; private set; }
    public int AttackSpeedEnchant { get; private set; }
    public int HPEnchant { get; private set; }
    public int CriticalDamageEnchant { get; private set; }
    public int CriticalRateEnchant { get; private set; }

    /// <summary>
    /// A new character, before any awakening or enchant, holding that weapon (or none).
    /// </summary>
    public Character(CharacterData data, Weapon weapon)
    {
        m_data = data;
        m_equipWeapon = weapon;
    }

    /// <summary>
    /// Load path: the keys match getSaveData; numbers come back from MiniJSON as long. The weapon
    /// is found by its unique key, so the weapons must be loaded first.
    /// </summary>
    public Character(Dictionary<string, object> dict)
    {
        m_data = CharacterTable.GetData((int)(long)dict["ID"]);
        m_awakenLevel = (int)(long)dict["Awaken"];
        AttackEnchant = (int)(long)dict["AttackEnchant"];
        AttackSpeedEnchant = (int)(long)dict["AttackSpeedEnchant"];
        HPEnchant = (int)(long)dict["HPEnchant"];
        CriticalDamageEnchant = (int)(long)dict["CriticalDamageEnchant"];
        CriticalRateEnchant = (int)(long)dict["CriticalRateEnchant"];
        if (dict.ContainsKey("WeaponKey"))
        {
            m_equipWeapon = InventoryManager.Instance.GetWeapon((int)(long)dict["WeaponKey"]);
        }
    }

    public Dictionary<string, object> getSaveData()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("ID", m_data.id);
        dict.Add("Awaken", m_awakenLevel);
        dict.Add("AttackEnchant", AttackEnchant);
        dict.Add("AttackSpeedEnchant", AttackSpeedEnchant);
        dict.Add("HPEnchant", HPEnchant);
        dict.Add("CriticalDamageEnchant", CriticalDamageEnchant);
        dict.Add("CriticalRateEnchant", CriticalRateEnchant);
        if (m_equipWeapon)
        {
            dict.Add("WeaponKey", m_equipWeapon.Key);
        }
        return dict;
    }

    public Weapon equipWeapon
    {
        get { return m_equipWeapon; }
    }

    /// <summary>
    /// Holds the weapon; saves the character unless told not to (the first run saves once after),
    /// then sends OnChangeEquipWeapon to every live object so the views showing it redraw.
    /// </summary>
    public void EquipWeapon(Weapon weapon, bool save = true)
    {
        m_equipWeapon = weapon;
        if (save)
        {
            SMUser.Instance.SaveCharacterData();
        }
        Util.SendMessageToAll("OnChangeEquipWeapon");
    }

    /// <summary>
    /// The current awakening, or null past the character's last one (then it adds nothing).
    /// </summary>
    public AwakenData AwakenData
    {
        get { return AwakenTable.GetData(m_data.id, m_awakenLevel); }
    }

    /// <summary>
    /// Example: row 10, awakening 20 and weapon 15 with an additive skill of 5 make 50; a
    /// multiplying skill of 0.1 on top makes 55.
    /// </summary>
    public long Attack
    {
        get
        {
            AwakenData awaken = AwakenData;
            EnchantData enchant = EnchantTable.GetData(AttackEnchant);
            float attack = m_data.Attack + (awaken ? awaken.TotalAttack : 0) + (enchant ? enchant.Attack : 0);
            float rate = 1f;
            if (m_equipWeapon)
            {
                attack += m_equipWeapon.Attack + m_equipWeapon.GetSkillValue(SkillType.Attack, Lorneren.Operator.Adds);
                rate += m_equipWeapon.GetSkillValue(SkillType.Attack, Lorneren.Operator.Multiplies);
            }
            return (long)Mathf.Round(attack * rate);
        }
    }

    /// <summary>
    /// Attacks per second.
    /// </summary>
    public float AttackSpeed
    {
        get
        {
            AwakenData awaken = AwakenData;
            EnchantData enchant = EnchantTable.GetData(AttackSpeedEnchant);
            float speed = m_data.AttackSpeed + (awaken ? awaken.TotalAttackSpeed : 0f) + (enchant ? enchant.AttackSpeed : 0f);
            if (m_equipWeapon)
            {
                speed += m_equipWeapon.AttackSpeed;
            }
            return speed;
        }
    }

    public long HP
    {
        get
        {
            AwakenData awaken = AwakenData;
            EnchantData enchant = EnchantTable.GetData(HPEnchant);
            long hp = m_data.HP + (awaken ? awaken.TotalHP : 0) + (enchant ? enchant.HP : 0);
            if (m_equipWeapon)
            {
                hp += m_equipWeapon.HP;
            }
            return hp;
        }
    }

    /// <summary>
    /// The damage of a critical hit as a multiple of a normal one (1.5 deals 150%).
    /// </summary>
    public float CriticalDamage
    {
        get
        {
            AwakenData awaken = AwakenData;
            EnchantData enchant = EnchantTable.GetData(CriticalDamageEnchant);
            float damage = m_data.CriticalDamage + (awaken ? awaken.TotalCriticalDamage : 0f) + (enchant ? enchant.CriticalDamage : 0f);
            if (m_equipWeapon)
            {
                damage += m_equipWeapon.CriticalDamage;
            }
            return damage;
        }
    }

    /// <summary>
    /// The chance of a critical hit, as a fraction; critical skills add to it.
    /// </summary>
    public float CriticalRate
    {
        get
        {
            AwakenData awaken = AwakenData;
            EnchantData enchant = EnchantTable.GetData(CriticalRateEnchant);
            float rate = m_data.CriticalRate + (awaken ? awaken.TotalCriticalRate : 0f) + (enchant ? enchant.CriticalRate : 0f);
            if (m_equipWeapon)
            {
                rate += m_equipWeapon.CriticalRate + m_equipWeapon.GetSkillValue(SkillType.Critical, Lorneren.Operator.Adds);
            }
            return rate;
        }
    }

    /// <summary>
    /// Damage per second on average: attack times attacks per second, with critical hits weighed
    /// in. Example: attack 100, speed 1.0, rate 0.1 and damage 1.5 give 100 * 1.05 = 105.
    /// </summary>
    public double DPS
    {
        get
        {
            return (double)Attack * AttackSpeed * (1.0 + CriticalRate * (CriticalDamage - 1.0));
        }
    }
}

/*
 * Represents one owned weapon: its base data, a rolled attack, an enchant level, its skills, and
 * the attack it held at earlier enchant levels. A weapon is either rolled fresh from WeaponData,
 * rebuilt from given fields, or read from a dictionary in the shape GetSaveData writes, where
 * skills and attack history are nested JSON strings. onEnchant checks and spends gold, cash,
 * materials and items, rolls for success, and on failure may lower the level and restore the
 * matching earlier attack before saving the inventory.
 */
using UnityEngine;
using System.Collections.Generic;

public class Weapon : InventoryObject
{
    private WeaponData m_weaponData;
    private long m_attack;
    /// <summary>
    /// Maps an enchant level to the attack the weapon had at that level just before a success
    /// raised it. Failed enchants that lower the level read the attack back from here.
    /// </summary>
    private Dictionary<int, long> m_preAttackDict = new Dictionary<int, long>();

    public static int MAX_ENCHANT = 20;

    public List<Skill> Skills = new List<Skill>();

    public Weapon(WeaponData data, int key)
    {
        m_data = data;
        m_weaponData = data;

        Key = key;
        // Unity's integer Random.Range excludes its upper bound, so the +1 makes MaxAttack
        // reachable: MinAttack 10 and MaxAttack 15 give a value from 10 to 15.
        m_attack = Random.Range(data.MinAttack, data.MaxAttack+1);
        SetSkills();
    }

    public Weapon(WeaponData data, int key, List<Skill> skills, int enchant, long attack)
    {
        m_data = data;
        m_weaponData = data;

        Key = key;
        m_attack = attack;
        Enchant = enchant;
        // Keeps the passed list itself as Skills, so Clone leaves both weapons sharing one skill
        // list.
        Skills = skills;
    }


    public Weapon(Dictionary<string, object> dict)
    {
        // Values are unboxed as long before narrowing, because unboxing a boxed long straight to
        // int throws.
        Key = (int)(long)dict["Key"];
        m_attack = (long)dict["Attack"];
        Enchant = (int)(long)dict["Enchant"];

        int id = (int)(long)dict["ID"];
        m_weaponData = WeaponTable.GetData(id);
        m_data = m_weaponData;

        if (dict.ContainsKey("Skills"))
        {
            List<object> skillList = MiniJSON.Json.Deserialize((string)dict["Skills"]) as List<object>;
            foreach (Dictionary<string, object> skillDict in skillList)
            {
                Skills.Add(new Skill(skillDict));
            }
        }

        if (dict.ContainsKey("PreAttack"))
        {
            m_preAttackDict.Clear();
            List<object> preAttackList = MiniJSON.Json.Deserialize((string)dict["PreAttack"]) as List<object>;
            foreach (Dictionary<string, object> preAttackDict in preAttackList)
            {
                m_preAttackDict.Add((int)(long)preAttackDict["Enchant"], (long)preAttackDict["Value"]);
            }
        }
    }

    public WeaponData WeaponData { get { return m_weaponData; } }

    public Weapon Clone()
    {
        return new Weapon(this.WeaponData, this.Key, this.Skills, this.Enchant, this.m_attack);
    }

    #region overrides

    /// <summary>
    /// Produces the dictionary the third constructor reads. Skills and PreAttack appear only when
    /// non-empty, serialized as JSON strings to match the ContainsKey checks and string casts on
    /// load.
    /// </summary>
    public override Dictionary<string, object> GetSaveData()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("ID", Data.id);
        dict.Add("Key", Key);
        dict.Add("Attack", m_attack);
        dict.Add("Enchant", Enchant);

        if (0 < Skills.Count)
        {
            List<Dictionary<string, object>> skillDictList = new List<Dictionary<string, object>>();
            for (int i = 0; i < Skills.Count; i++)
            {
                skillDictList.Add(Skills[i].GetSaveData());
            }
            dict.Add("Skills", MiniJSON.Json.Serialize(skillDictList));
        }

        if (0 < m_preAttackDict.Count)
        {
            List<Dictionary<string, object>> preAttackDictList = new List<Dictionary<string, object>>();
            foreach (KeyValuePair<int, long> pair in m_preAttackDict)
            {
                Dictionary<string, object> preAttackDict = new Dictionary<string, object>();
                preAttackDict.Add("Enchant", pair.Key);
                preAttackDict.Add("Value", pair.Value);
                preAttackDictList.Add(preAttackDict);
            }
            dict.Add("PreAttack", MiniJSON.Json.Serialize(preAttackDictList));
        }

        return dict;
    }

    #endregion

    public long Attack
    {
        get
        {
            return m_attack;
        }
    }

    public float AttackSpeed { get { return WeaponData != null ? 0 : 0; } }
    public float CriticalRate { get { return WeaponData != null ? 0 : 0; } }
    public float CriticalDamage { get { return WeaponData != null ? 0 : 0; } }

    public int HP { get { return WeaponData != null ? 0 : 0; } }
    public int Enchant { get; protected set; }

    public bool isMaxEnchant
    {
        get
        {
            return MAX_ENCHANT <= Enchant;
        }
    }

    /// <summary>
    /// Sums the Value of every skill whose type and operator both match, and returns 0 when none
    /// match.
    /// </summary>
    public float GetSkillValue(SkillType type, Lorneren.Operator oper)
    {
        float value = 0;
        for (int i = 0; i < Skills.Count; i++)
        {
            if (Skills[i].SkillData.skillType == type && Skills[i].SkillData.Operator == oper)
            {
                value += Skills[i].Value;
            }
        }
        return value;
    }

    /// <summary>
    /// One random draw picks at most one skill, treating SkillGainRates as consecutive slices.
    /// Example: with rates 0.2 and 0.3 and a draw of 0.35, the first check 0.2 &gt; 0.35 fails, the
    /// draw drops to 0.15, and 0.3 &gt; 0.15 adds skill 2. A draw beyond the rates' sum adds
    /// nothing. The paired min/max arrays must be at least as long as SkillGainRates.
    /// </summary>
    public void SetSkills()
    {
        if (WeaponData)
        {
            float rand = Random.Range(0f, 1f);

            for (int i = 0; i < WeaponData.SkillGainRates.Length; i++)
            {
                if (WeaponData.SkillGainRates[i] > rand)
                {
                    Skills.Add(new Skill(SkillTable.GetData(WeaponData.SkillIDs[i]), Random.Range(WeaponData.SkillMinValues[i], WeaponData.SkillMaxValues[i]), Random.Range(WeaponData.SkillMinChances[i],WeaponData.SkillMaxChances[i])));
                    Debug.Log(string.Format("Set Skill Complete {0}", WeaponData.SkillIDs[i]));
                    return;
                }
                rand -= WeaponData.SkillGainRates[i];
            }
        }
    }

    /// <summary>
    /// Returns null when index is past the list or the skill fails its truth test; otherwise it
    /// fills the description's {0} with the skill value.
    /// </summary>
    public string GetSkillDesc(int index)
    {
        if (index < Skills.Count)
        {
            Skill skill = Skills[index];
            if (skill)
            {
                return string.Format(skill.SkillData.descript, skill.Value);
            }
        }
        return null;
    }

    /// <summary>
    /// Returns Max at the cap, None without WeaponData or next-level enchant data, LackWealth when
    /// gold or cash is short, and LackMaterial when any material or item count is short. All of
    /// these return before anything is spent. After spending, a success raises Enchant by one along
    /// with the attack, and a failure picks a fail outcome.
    /// </summary>
    public WeaponEnchantResult onEnchant(float addRate, int enchantTicketPrice)
    {
        if (MAX_ENCHANT <= Enchant)
        {
            return WeaponEnchantResult.Max;
        }
        if (WeaponData)
        {
            // Lack Wealth 체크
            int goldPrice = 0;
            WeaponEnchantData enchantData = WeaponEnchantTable.GetData(Enchant + 1);
            if (enchantData)
            {
                goldPrice = enchantData.GetEnchantPrice(WeaponData.EnchantPrice);
                if (goldPrice > Wealth.Instance.Gold)
                {
                    return WeaponEnchantResult.LackWealth;
                }
            }
            else
            {
                return WeaponEnchantResult.None;
            }

            // Check Cash
            if (enchantTicketPrice > Wealth.Instance.Cash)
            {
                return WeaponEnchantResult.LackWealth;
            }

            // 재료 Check
            Dictionary<MaterialData, int> materialDict = new Dictionary<MaterialData, int>();
            for (int i = 0; i < WeaponData.EnchantMaterialIDs.Length; i++)
            {
                MaterialData materialData = MaterialTable.GetData(WeaponData.EnchantMaterialIDs[i]);
                if (materialData)
                {
                    // The material slot is passed 1-based together with the target level, and a
                    // count of 0 or less means that material is not required at this level.
                    int count = WeaponEnchantTable.GetMaterialCount(i + 1, Enchant + 1, WeaponData.EnchantMaterialCounts[i]);
                    if (0 < count)
                    {
                        int myCount = InventoryManager.Instance.GetMaterialCount(materialData.id);
                        if (count <= myCount)
                        {
                            materialDict.Add(materialData, count);
                        }
                        else
                        {
                            return WeaponEnchantResult.LackMaterial;
                        }
                    }
                }
            }

            Dictionary<ItemData, int> itemDict = new Dictionary<ItemData, int>();
            for (int i = 0; i < WeaponData.EnchantItemIDs.Length; i++)
            {
                ItemData itemData = ItemTable.GetData(WeaponData.EnchantItemIDs[i]);
                if (itemData)
                {
                    int count = WeaponEnchantTable.GetItemCount(i + 1, Enchant + 1, WeaponData.EnchantItemValues[i]);
                    if (0 < count)
                    {
  
                        int myCount = ItemManager.Instance.GetItemCount(itemData.id);
                        if (count <= myCount)
                        {
                            itemDict.Add(itemData, count);
                        
                        }
                        else
                        {
                            return WeaponEnchantResult.LackMaterial;
                        }
                    }
                }
            }

            Wealth.Instance.UseCash(enchantTicketPrice);
            Wealth.Instance.UseGold(goldPrice);
            
            WeaponEnchantResult result = WeaponEnchantResult.None;

            foreach (KeyValuePair<MaterialData, int> pair in materialDict)
            {
                InventoryManager.Instance.AddMaterial(pair.Key.id, -pair.Value);
            }
            foreach (KeyValuePair<ItemData, int> pair in itemDict)
            {
                ItemManager.Instance.AddItem(pair.Key.id, -pair.Value);     
            }

            float rand = Random.Range(0f, 1f);
            // Example: a table rate of 0.5, a weapon rate of 0.8 and addRate 0.1 give 0.5 * 0.8 +
            // 0.1 = 0.5, so the enchant succeeds when the draw is below 0.5.
            float rate = enchantData.EnchantRate * WeaponData.EnchantRate + addRate;
            if (rate > rand)
            {
                //enchant Success
                if (enchantData)
                {
                    // Records the attack at the level being left, so a later drop back to this
                    // level restores it exactly.
                    if (m_preAttackDict.ContainsKey(Enchant))
                    {
                        m_preAttackDict[Enchant] = m_attack;
                    }
                    else
                    {
                        m_preAttackDict.Add(Enchant, m_attack);
                    }
                    // The increase is MinAttack times a random factor, rounded up: MinAttack 10
                    // with a factor of 1.23 adds ceil(12.3) = 13.
                    m_attack += (long)Mathf.Ceil(WeaponData.MinAttack * Random.Range(enchantData.MinIncrement, enchantData.MaxIncrement));
                }
                Enchant++;
                result = WeaponEnchantResult.Success;

                // 업적
                if (isMaxEnchant)
                {
                    AchievementManager.Instance.AddAchievementValue(AchievementType.WeaponEnchant, 1);
                }
            }
            else
            {
                // enchant Fail
                // 업적
                AchievementManager.Instance.AddAchievementValue(AchievementType.WeaponEnchantFail, 1);

                float failRand = Random.value;
                // Walks EnchantFailRate as consecutive slices, the same way SetSkills does, and
                // maps fail index i to result 1 + i, so the WeaponEnchantResult members must
                // follow that order. A draw past every slice leaves the result None and the level
                // unchanged.
                for (int i = 0; i < enchantData.EnchantFailRate.Length; i++)
                {
                    Debug.Log(string.Format("failRand {0}", failRand));
                    if (enchantData.EnchantFailRate[i] > failRand)
                    {
                        result = (WeaponEnchantResult)(1+i);
                        break;
                    }
                    failRand -= enchantData.EnchantFailRate[i];

                }
                // Destroy only notifies the quick slot manager here, and the switch below leaves
                // Enchant and attack as they are.
                if (result == WeaponEnchantResult.Destroy)
                {
                    QuickSlotManager.Instance.CheckDestroyWeapon(this);
                }
                switch (result)
                {
                    // The level is clamped at 0, so level 1 losing two levels lands on 0. The
                    // attack is restored only if an earlier success recorded the new level;
                    // otherwise it keeps its current value.
                    case WeaponEnchantResult.Decrement1:
                        Enchant = Mathf.Max(0, Enchant - 1);
                        if (m_preAttackDict.ContainsKey(Enchant))
                        {
                            m_attack = m_preAttackDict[Enchant];
                        }
                        break;
                    case WeaponEnchantResult.Decrement2:
                        Enchant = Mathf.Max(0, Enchant - 2);
                        if (m_preAttackDict.ContainsKey(Enchant))
                        {
                            m_attack = m_preAttackDict[Enchant];
                        }
                        break;
                    default: break;
                }

            }
            Debug.Log(string.Format("확률:{0}, 랜덤값:{1} result {2}", rate, rand, result));
            // Reached on both success and failure, once resources have been spent.
            InventoryManager.Instance.SaveWeapon();

            return result;
        }
        return WeaponEnchantResult.None;
    }
}

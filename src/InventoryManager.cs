using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's materials (count by material id, under SAVE_MATERIAL_KEY) and weapons (one list
/// under SAVE_WEAPON_KEY, each weapon under its unique key), and the highest weapon id ever
/// gained (SAVE_HIGH_WEAPON_ID_KEY).
/// </summary>
public class InventoryManager : DH_Singleton<InventoryManager>
{
    private CountStore m_materials = new CountStore(Config.SAVE_MATERIAL_KEY);
    private List<Weapon> m_weapons = new List<Weapon>();

    public int HighWeaponID { get; private set; }

    #region Material
    public void LoadMaterial()
    {
        m_materials.Load();
    }

    /// <summary>
    /// A negative count spends; callers check the count first.
    /// </summary>
    public void AddMaterial(int id, int count)
    {
        m_materials.Add(id, count);
    }

    public int GetMaterialCount(int id)
    {
        return m_materials.Get(id);
    }

    /// <summary>
    /// True when every material of the recipe is held in its amount, and, with checkGold, the
    /// recipe's gold too.
    /// </summary>
    public bool CheckMaterialWithRecipe(RecipeData recipe, bool checkGold)
    {
        if (checkGold && recipe.PriceGold > Wealth.Instance.Gold)
        {
            return false;
        }

        if (recipe.MaterialIDs != null)
        {
            for (int i = 0; i < recipe.MaterialIDs.Length; i++)
            {
                if (recipe.MaterialValues[i] > GetMaterialCount(recipe.MaterialIDs[i]))
                {
                    return false;
                }
            }
        }

        return true;
    }
    #endregion

    #region Weapon
    /// <summary>
    /// Cleared first so that loading twice does not duplicate weapons.
    /// </summary>
    public void LoadWeapon()
    {
        m_weapons.Clear();
        HighWeaponID = PlayerPrefs.GetInt(Config.SAVE_HIGH_WEAPON_ID_KEY, 0);

        List<object> saveDicts = Util.ReadSave(Config.SAVE_WEAPON_KEY) as List<object>;
        if (saveDicts != null)
        {
            foreach (Dictionary<string, object> elem in saveDicts)
            {
                m_weapons.Add(new Weapon(elem));
            }
        }
    }

    public void SaveWeapon()
    {
        List<Dictionary<string, object>> saveData = new List<Dictionary<string, object>>();
        for (int i = 0; i < m_weapons.Count; i++)
        {
            saveData.Add(m_weapons[i].GetSaveData());
        }

        Util.WriteSave(Config.SAVE_WEAPON_KEY, saveData);
    }

    /// <summary>
    /// A new weapon of that row under a new unique key, saved at once.
    /// </summary>
    public Weapon AddWeapon(WeaponData data)
    {
        Weapon weapon = new Weapon(data, SMUser.Instance.UseUniqueKey);
        m_weapons.Add(weapon);

        if (HighWeaponID < data.id)
        {
            HighWeaponID = data.id;
            PlayerPrefs.SetInt(Config.SAVE_HIGH_WEAPON_ID_KEY, HighWeaponID);
        }

        SaveWeapon();
        return weapon;
    }

    /// <summary>
    /// The weapon held under that unique key, or null.
    /// </summary>
    public Weapon GetWeapon(int key)
    {
        return m_weapons.Find(weapon => weapon.Key == key);
    }

    /// <summary>
    /// Makes a weapon by its recipe. Null, with nothing spent, when the recipe's gold or
    /// materials are short; otherwise both are spent, the weapon is added and the make is
    /// counted in the record.
    /// </summary>
    public Weapon MakeWeapon(WeaponData data)
    {
        RecipeData recipe = RecipeTable.GetData(data.RecipeID);
        if (!recipe || !CheckMaterialWithRecipe(recipe, true))
        {
            return null;
        }

        Wealth.Instance.UseGold(recipe.PriceGold);
        if (recipe.MaterialIDs != null)
        {
            for (int i = 0; i < recipe.MaterialIDs.Length; i++)
            {
                AddMaterial(recipe.MaterialIDs[i], -recipe.MaterialValues[i]);
            }
        }

        Weapon weapon = AddWeapon(data);
        AchievementManager.Instance.AddMakeWeaponRecord(data.id);
        return weapon;
    }
    #endregion
}

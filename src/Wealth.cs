/*
 * Holds the player's gold, cash and tower tickets in a lazily created singleton, each kept in an
 * SGuard secure variable and saved to PlayerPrefs as an encrypted decimal string. The first
 * Instance access builds the object and loads all three values. Each Use method checks the balance
 * before subtracting. Every Use or Add then calls the matching Save method, which notifies
 * listeners or UI before writing the new value.
 */
using System;
using UnityEngine;

public class Wealth : Nullable
{
    private const string DEFAULT_GOLD = "0";
    private const string DEFAULT_TOWER_TICKET = "0";

    protected SGuard.CSecureVar<long> se_gold = new SGuard.CSecureVar<long>(0);
    protected SGuard.CSecureVar<long> se_cash = new SGuard.CSecureVar<long>(0);
    protected SGuard.CSecureVar<long> se_towerTicket = new SGuard.CSecureVar<long>(0);

    private static Wealth _instance = null;

    public static Wealth Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new Wealth();
                _instance.LoadLocalDatas();
            }
            return _instance;
        }
    }

    public void LoadLocalDatas()
    {
        LoadGoldData();
        LoadCashData();
        LoadTowerTicketData();
    }

    //--------------------------------------------------
    // Gold
    public long Gold
    {
        set 
        {
            se_gold.Set(value);
        }
        get
        {
            return se_gold.Get();
        }
    }
    public event Action ChangeGold;

    /// <summary>
    /// A missing key starts gold at 0, and a stored string that fails to parse after decrypting
    /// also leaves it at 0, since TryParse writes 0 to its out value on failure.
    /// </summary>
    public void LoadGoldData()
    {
        if (PlayerPrefs.HasKey(Config.SAVE_GOLD_KEY))
        {
            long gold = 0;
            long.TryParse(Util.Decrypt(PlayerPrefs.GetString(Config.SAVE_GOLD_KEY, DEFAULT_GOLD)), out gold);
            this.Gold = gold;
        }
        else 
        {
            this.Gold = 0;
        }
    }

    /// <summary>
    /// Runs the badge update and the ChangeGold listeners, then stores the encrypted value. Changes
    /// made through UseGold or AddGold pass through here, while setting Gold directly skips both
    /// the notification and the save.
    /// </summary>
    public void SaveGoldData()
    {
        UI_Singleton<BadgeManager>.Instance.UpdateAwaken();
        if (ChangeGold != null)
        {
            ChangeGold();
        }
        PlayerPrefs.SetString(Config.SAVE_GOLD_KEY, Util.Encrypt(Gold.ToString()));
    }

    /// <summary>
    /// Returns false and changes nothing when the balance is short. For example, with Gold at 50, v
    /// = 80 fails, while v = 50 succeeds and leaves 0. A negative v always passes the check and
    /// raises the balance.
    /// </summary>
    public bool UseGold(int v)
    {
        if (this.Gold >= v)
        {
            this.Gold -= v;
            SaveGoldData();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void AddGold(int v)
    {
        this.Gold += v;
        SaveGoldData();
    }

    //--------------------------------------------------
    // Cash
    public long Cash
    {
        set
        {
            se_cash.Set(value);
        }
        get
        {
            return se_cash.Get();
        }
    }
    public event Action ChangeCash;

    public void LoadCashData()
    {
        if (PlayerPrefs.HasKey(Config.SAVE_CASH_KEY))
        {
            long cash = 0;
            long.TryParse(Util.Decrypt(PlayerPrefs.GetString(Config.SAVE_CASH_KEY, DEFAULT_GOLD)), out cash);
            this.Cash = cash;
        }
        else
        {
            this.Cash = 0;
        }
    }

    /// <summary>
    /// Follows the same order as gold: the ChangeCash listeners run first, then the encrypted
    /// write, but there is no badge update.
    /// </summary>
    public void SaveCashData()
    {
        if (ChangeCash != null)
        {
            ChangeCash();
        }
        PlayerPrefs.SetString(Config.SAVE_CASH_KEY, Util.Encrypt(Cash.ToString()));
    }

    public bool UseCash(int v)
    {
        if (this.Cash >= v)
        {
            this.Cash -= v;
            SaveCashData();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void AddCash(int v)
    {
        this.Cash += v;
        SaveCashData();
    }

    //--------------------------------------------------
    // Tickets

    public long TowerTicket
    {
        set
        {
            se_towerTicket.Set(value);
        }
        get
        {
            return se_towerTicket.Get();
        }
    }

    public void LoadTowerTicketData()
    {
        if (PlayerPrefs.HasKey(Config.SAVE_TOWER_TICKET_KEY))
        {
            long ticket = 0;
            long.TryParse(Util.Decrypt(PlayerPrefs.GetString(Config.SAVE_TOWER_TICKET_KEY, DEFAULT_TOWER_TICKET)), out ticket);
            this.TowerTicket = ticket;
        }
        else
        {
            this.TowerTicket = 0;
        }
    }

    /// <summary>
    /// Refreshes the WealthUI ticket label directly instead of raising an event, then writes the
    /// encrypted count.
    /// </summary>
    public void SaveTowerTicketData()
    {
        WealthUI.Instance.UpdateTowerTicketLabel();
        PlayerPrefs.SetString(Config.SAVE_TOWER_TICKET_KEY, Util.Encrypt(TowerTicket.ToString()));
    }

    public bool UseTowerTicket(int v)
    {
        if (this.TowerTicket >= v)
        {
            this.TowerTicket -= v;
            SaveTowerTicketData();
            return true;
        }
        else
        {
            return false;
        }
    }

    public void AddTowerTicket(int v)
    {
        this.TowerTicket += v;
        SaveTowerTicketData();
    }
}

/*
 * Checks that each part of the saved profile survives a reload, and the rules for spending,
 * enchanting, achievements, offline rewards, tower records, menu ads and backup. Most tests log in
 * through the base class, change state through the managers, call LoadDatas or LoadLocalDatas to
 * reread what was stored, and compare. Values such as the starter pack's 2000 gold and 10 potions
 * come from the first-run grant and recur in the sums below.
 */
using System;
using MiniJSON;
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
    [Fact]
    public void FirstRunGrantsStarterPackAndEveryPartComesBackEncrypted()
    {
        Login();
        SMUser user = SMUser.Instance;
        Weapon first = user.EquipCharacter.equipWeapon;
        // A first run equips weapon 1 and grants 3 of material 1, 10 of potion 3 and 2000 gold.
        Assert.Equal(1, first.Data.id);
        Assert.Equal(3, InventoryManager.Instance.GetMaterialCount(1));
        Assert.Equal(10, PotionManager.Instance.GetPotion(3).count);
        Assert.Equal(2000, Wealth.Instance.Gold);

        // Each following line changes a different part of the profile, so the loop below has
        // something stored under every key.
        Weapon second = InventoryManager.Instance.AddWeapon(WeaponTable.GetData(2));
        ItemManager.Instance.AddItem(2, 4);
        PotionManager.Instance.GetPotion(1).Use();
        QuickSlotManager.Instance.SetSlot(1, second);
        user.AddBox(new Box(BoxTable.GetData(2), 2, BoxRewardType.Fixed), true);
        AchievementManager.Instance.AddAchievementValue(AchievementType.TowerClear, 1);
        TutorialManager.Instance.TutorialID = 4;
        TutorialManager.Instance.SaveData();
        user.GainReward(RewardType.Noads, 0, 0, 0);
        foreach (string key in new[] { Config.SAVE_GOLD_KEY, Config.SAVE_CHARACTER_KEY, Config.SAVE_WEAPON_KEY, Config.SAVE_MATERIAL_KEY, Config.SAVE_ITEM_KEY,
            Config.SAVE_POTION_KEY, Config.SAVE_QUICK_SLOT_KEY, Config.SAVE_BOX_KEY, Config.SAVE_ACHIEVEMENTS_KEY, Config.SAVE_USER_INFO_KEY })
        {
            // Each save key must hold text that Util.Decrypt turns back into something non-empty.
            Assert.NotEmpty(Util.Decrypt(PlayerPrefs.GetString(key)));
        }

        user.LoadDatas();
        Assert.Equal(2000, Wealth.Instance.Gold);
        Assert.Equal(4, ItemManager.Instance.GetItemCount(2));
        Assert.Equal(3, InventoryManager.Instance.GetMaterialCount(1));
        Potion potion = PotionManager.Instance.GetPotion(1);
        // Using potion 1 drops its count from 10 to 9 and starts its 60-unit timer, and all three
        // survive the reload.
        Assert.True(potion.isUse && potion.count == 9 && potion.remainTime == 60);
        Assert.Equal(first.Key, user.EquipCharacter.equipWeapon.Key);
        Assert.Equal(second.Attack, QuickSlotManager.Instance.GetSlot(1).Attack);
        Assert.Equal(1, user.GetBoxCount(2));
        Assert.Equal(Achievement.Status.Complete, AchievementManager.Instance.GetAchievement(1).status);
        Assert.Equal(4, TutorialManager.Instance.TutorialID);
        Assert.True(user.Noads);
        // The next weapon gets key 3, after keys 1 and 2, so the key counter survives the reload
        // too.
        Assert.Equal(3, InventoryManager.Instance.AddWeapon(WeaponTable.GetData(1)).Key);
        user.CheckRestore();
    }

    [Fact]
    public void WealthSpendsOnlyWhatIsHeldAndKeepsIt()
    {
        Login();
        Wealth wealth = Wealth.Instance;
        wealth.AddCash(30);
        // Starting from 2000 gold, spending 1500 leaves 500, so a 501 spend is refused; 31
        // diamonds exceed the 30 held.
        Assert.True(wealth.UseGold(1500));
        Assert.False(wealth.UseGold(501));
        Assert.False(wealth.UseCash(31));
        // Rereading local data gives the same values, so the spends were already stored.
        wealth.LoadLocalDatas();
        Assert.Equal(500, wealth.Gold);
        Assert.Equal(30, wealth.Cash);
    }

    [Fact]
    public void WeaponEnchantChecksCostsFirstThenRaisesAttackAndIsKeptWithSkills()
    {
        Login();
        // A fixed seed keeps the enchant's random outcome the same on every run.
        UnityEngine.Random.InitState(1);
        Weapon weapon = InventoryManager.Instance.AddWeapon(WeaponTable.GetData(2));
        long attack = weapon.Attack;
        InventoryManager.Instance.AddMaterial(1, -3);
        // With all 3 of material 1 removed, the enchant fails on material. After they return and
        // gold is cut to 150, it fails on wealth, and neither failure takes anything.
        Assert.Equal(WeaponEnchantResult.LackMaterial, weapon.onEnchant(0f, 0));
        InventoryManager.Instance.AddMaterial(1, 3);
        Wealth.Instance.UseGold(1850);
        Assert.Equal(WeaponEnchantResult.LackWealth, weapon.onEnchant(0f, 0));
        Assert.Equal(150, Wealth.Instance.Gold);
        Assert.Equal(3, InventoryManager.Instance.GetMaterialCount(1));

        Wealth.Instance.AddGold(1850);
        // With gold back at 2000, a success costs 200 gold and one material, leaving 1800 and 2,
        // and raises attack.
        Assert.Equal(WeaponEnchantResult.Success, weapon.onEnchant(0f, 0));
        Assert.Equal(1800, Wealth.Instance.Gold);
        Assert.Equal(2, InventoryManager.Instance.GetMaterialCount(1));
        Assert.True(weapon.Enchant == 1 && weapon.Attack > attack);

        SMUser.Instance.LoadDatas();
        Weapon loaded = InventoryManager.Instance.GetWeapon(weapon.Key);
        Assert.Single(loaded.Skills);
        // After the reload the weapon has one skill and serializes the same as before.
        Assert.Equal(Json.Serialize(weapon.GetSaveData()), Json.Serialize(loaded.GetSaveData()));
    }

    [Fact]
    public void AchievementCompletesPaysLevelsUpOrRestartsAndIsKept()
    {
        Login();
        AchievementManager manager = AchievementManager.Instance;
        manager.AddAchievementValue(AchievementType.TowerClear, 3);
        // Three tower clears let both achievements pay out: together 10 diamonds and 1 tower
        // ticket.
        Assert.True(manager.GetAchievement(1).onReward());
        Assert.True(manager.GetAchievement(5).onReward());
        Assert.Equal(10, Wealth.Instance.Cash);
        Assert.Equal(1, Wealth.Instance.TowerTicket);

        SMUser.Instance.LoadDatas();
        Achievement normal = manager.GetAchievement(1);
        Achievement repeat = manager.GetAchievement(5);
        // After the reload the normal achievement sits at level 1 with value 3 awaiting its next
        // reward, while the repeat one has restarted at 0.
        Assert.Equal((1, 3, Achievement.Status.Reward), (normal.level, normal.value, normal.status));
        Assert.Equal((0, Achievement.Status.Progress), (repeat.value, repeat.status));
        // Two more clears complete the normal achievement but leave the repeat one in progress.
        manager.AddAchievementValue(AchievementType.TowerClear, 2);
        Assert.Equal(Achievement.Status.Complete, normal.status);
        Assert.Equal(Achievement.Status.Progress, repeat.status);
    }

    [Fact]
    public void OfflineRewardPaysByTierAndHoursThenCallsBackWhenItsPopupCloses()
    {
        Lobby();
        Host.RegisterPrefab("Popup/OfflineRewardPopup", () =>
        {
            var prefab = Make<OfflineRewardPopup>();
            prefab.m_grid = InfoGrid(prefab);
            return prefab.gameObject;
        });
        SMUser user = SMUser.Instance;
        user.EquipCharacter.EquipWeapon(InventoryManager.Instance.AddWeapon(WeaponTable.GetData(5)));
        // 3.5 hours away pays for 3 whole hours: 300 gold each with weapon 5 equipped, plus 1
        // diamond and 1 potion 1, which goes from 10 to 11.
        user.LastConnectTime = DateTime.Now.AddHours(-3.5);
        bool called = false;
        user.ShowOfflineReward(() => called = true);
        Assert.Equal(2000 + 3 * 300, Wealth.Instance.Gold);
        Assert.Equal(1, Wealth.Instance.Cash);
        Assert.Equal(11, PotionManager.Instance.GetPotion(1).count);
        var popup = Assert.IsType<OfflineRewardPopup>(Assert.Single(PopupUI.popupStack));
        var cells = popup.m_grid.GetComponentsInChildren<ShopInfoCell>();
        Assert.Equal("1", Assert.Single(cells, c => c.m_iconSprite.spriteName == PotionTable.GetData(1).IconFileName).m_valueLabel.text);
        Assert.Equal("1", Assert.Single(cells, c => c.m_iconSprite.spriteName == "icon_diamond").m_valueLabel.text);
        // The callback waits for the popup: it runs only after OK and one frame.
        Assert.False(called);
        popup.onClickOK();
        Host.Step(0.1f);
        Assert.True(called);

        // Pausing stores the last connect time and schedules exactly one notification.
        Host.Pause(true);
        Assert.True(PlayerPrefs.HasKey(Config.SAVE_LAST_CONNECT_TIME_KEY));
        Assert.Single(UM_NotificationController.Instance.ScheduledNotifications);
    }

    [Fact]
    public void TowerClearsAndEntersAreKeptAndCountForTheAchievement()
    {
        Login();
        SMUser user = SMUser.Instance;
        // Clears count per tower and the highest tower cleared is 5. Entering tower 5 twice keeps
        // the last value, 7, not a sum.
        user.ClearTower(2);
        user.ClearTower(2);
        user.ClearTower(5);
        user.EnterTower(5, 3);
        user.EnterTower(5, 7);
        user.LoadDatas();
        Assert.Equal((2, 0, 5), (user.GetTowerClear(2), user.GetTowerClear(3), user.GetHighTowerClear()));
        Assert.Equal(7, user.GetTowerEnter(5));
        // The three clears also feed achievement 1.
        Assert.Equal(3, AchievementManager.Instance.GetAchievement(1).value);
    }

    [Fact]
    public void MoveMenuPlaysAnInterstitialEveryFewMovesThenCallsBack()
    {
        // With the move count reset, the first WATCH_AD_MENU_MOVE_COUNT - 1 moves call back at
        // once.
        SMUser.Instance.ClearMoveMenuCount();
        int calls = 0;
        for (int i = 1; i < Config.WATCH_AD_MENU_MOVE_COUNT; i++)
        {
            SMUser.Instance.MoveMenu(() => calls++);
        }
        Assert.Equal(Config.WATCH_AD_MENU_MOVE_COUNT - 1, calls);
        // The move that reaches the count starts an ad and holds its callback until a frame has
        // passed. The move after calls back at once again.
        SMUser.Instance.MoveMenu(() => calls++);
        Assert.True(SMUser.isShowAd);
        Assert.Equal(Config.WATCH_AD_MENU_MOVE_COUNT - 1, calls);
        Host.Step(0.1f);
        Assert.Equal(Config.WATCH_AD_MENU_MOVE_COUNT, calls);
        SMUser.Instance.MoveMenu(() => calls++);
        Assert.Equal(Config.WATCH_AD_MENU_MOVE_COUNT + 1, calls);
    }

    [Fact]
    public void CloudBackupAndRestoreKeepsTheNextUniqueKeyAboveRestoredWeapons()
    {
        Login();
        Weapon made = InventoryManager.Instance.AddWeapon(WeaponTable.GetData(2));
        // Round-tripping all save data through a backup and reloading must keep the next weapon
        // key above every restored weapon's key.
        SMUser.Instance.loadAllDatas(SMUser.Instance.getAllSaveDatas());
        SMUser.Instance.LoadDatas();
        Assert.True(InventoryManager.Instance.AddWeapon(WeaponTable.GetData(2)).Key > made.Key);
    }
}

/*
 * Tests game rules on profile data after a login or a lobby load, which starts with 2000 gold. The
 * rules are weapon enchant outcomes, achievement rewards, offline rewards, what a pause saves and
 * how character stats add up. Fixed Random seeds pick which failure branch an enchant at rate 0
 * takes. A character's save data is round-tripped through MiniJSON before fields are edited.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using Xunit;

public class ProfileRuleTests : GameTest
{
    [Fact]
    public void EnchantFailureKeepsLowersOrDestroysByTheTableAndMaxStops()
    {
        Login();
        // Gold, materials 1–3 and items 1–3 pay for every enchant below.
        Wealth.Instance.AddGold(100000);
        for (int id = 1; id <= 3; id++)
        {
            InventoryManager.Instance.AddMaterial(id, 100);
            ItemManager.Instance.AddItem(id, 100);
        }
        // Enchant 15 with attack 100.
        Weapon weapon = new Weapon(WeaponTable.GetData(1), 0, new List<Skill>(), 15, 100);
        QuickSlotManager.Instance.SetSlot(0, weapon);
        // Rate 1 succeeds, raising the enchant to 16.
        Assert.Equal(WeaponEnchantResult.Success, weapon.onEnchant(1f, 0));
        // With seed 2, a failure lowers the enchant by one, back to 15, and attack returns to 100.
        UnityEngine.Random.InitState(2);
        Assert.Equal(WeaponEnchantResult.Decrement1, weapon.onEnchant(0f, 0));
        Assert.Equal((15, 100L), (weapon.Enchant, weapon.Attack));
        // Seed 5 keeps the enchant and seed 4 destroys the weapon, which also empties quick slot
        // 0.
        UnityEngine.Random.InitState(5);
        Assert.Equal(WeaponEnchantResult.Keep, weapon.onEnchant(0f, 0));
        Assert.Equal(15, weapon.Enchant);
        UnityEngine.Random.InitState(4);
        Assert.Equal(WeaponEnchantResult.Destroy, weapon.onEnchant(0f, 0));
        Assert.Null(QuickSlotManager.Instance.GetSlot(0));
        // The failure achievement counts the three failures above.
        Assert.Equal(3, AchievementManager.Instance.GetAchievement(4).value);

        // From 19, one success reaches the top and the next call returns Max.
        Weapon top = new Weapon(WeaponTable.GetData(1), 0, new List<Skill>(), 19, 100);
        Assert.Equal(WeaponEnchantResult.Success, top.onEnchant(1f, 0));
        Assert.Equal(WeaponEnchantResult.Max, top.onEnchant(1f, 0));
        Assert.Equal(Achievement.Status.Complete, AchievementManager.Instance.GetAchievement(2).status);
    }

    [Fact]
    public void AchievementPaysOnlyWhenCompleteCarriesNormalProgressAndCapsRepeat()
    {
        Login();
        AchievementManager manager = AchievementManager.Instance;
        Achievement normal = manager.GetAchievement(2);
        Achievement repeat = manager.GetAchievement(4);
        // Nothing is paid before the achievement is complete.
        Assert.False(normal.onReward());
        // Three enchants and 25 failures complete both achievements.
        manager.AddAchievementValue(AchievementType.WeaponEnchant, 3);
        manager.AddAchievementValue(AchievementType.WeaponEnchantFail, 25);
        Assert.True(normal.onReward());
        Assert.Equal(Achievement.Status.Complete, normal.status);
        // A normal achievement can be rewarded again because its progress carries on to the next
        // level; five more enchants finish all of its levels.
        Assert.True(normal.onReward());
        manager.AddAchievementValue(AchievementType.WeaponEnchant, 5);
        Assert.True(normal.isAllComplete);
        Assert.Equal(3, ItemManager.Instance.GetItemCount(1));

        // 25 failures leave the repeat achievement at 10, its cap.
        Assert.Equal(10, repeat.value);
        Assert.True(repeat.onReward());
        // The starting 2000 gold plus the 5000 and 1000 rewards paid above.
        Assert.Equal(2000 + 5000 + 1000, Wealth.Instance.Gold);
        // After payment the repeat achievement starts over: one failure gives value 1 with
        // Progress status.
        manager.AddAchievementValue(AchievementType.WeaponEnchantFail, 1);
        Assert.Equal((1, Achievement.Status.Progress), (repeat.value, repeat.status));
    }

    [Fact]
    public void OfflineRewardUnderAnHourCallsBackAtOnceAndCountsAtMostMaxHours()
    {
        Lobby();
        SMUser user = SMUser.Instance;
        int calls = 0;
        // Under an hour, the callback runs at once, no popup shows and the gold stays at 2000.
        user.LastConnectTime = DateTime.Now.AddMinutes(-59);
        user.ShowOfflineReward(() => calls++);
        Assert.Equal(1, calls);
        Assert.Empty(PopupUI.popupStack);
        Assert.Equal(2000, Wealth.Instance.Gold);

        // After 30 hours, only MaxHour hours at 100 gold each are paid.
        user.LastConnectTime = DateTime.Now.AddHours(-30);
        user.ShowOfflineReward(null);
        Assert.Equal(2000 + OfflineRewardInfoTable.MaxHour * 100, Wealth.Instance.Gold);
    }

    [Fact]
    public void PauseForAnAdSavesNothingAndPushOffSchedulesNone()
    {
        Lobby();
        // A pause while an ad shows saves no connection time.
        SMUser.isShowAd = true;
        Host.Pause(true);
        Assert.False(PlayerPrefs.HasKey(Config.SAVE_LAST_CONNECT_TIME_KEY));
        Host.Pause(false);
        // With push turned off, a pause saves the time but schedules no notification.
        PlayerPrefsManager.SetServerPush(false);
        Host.Pause(true);
        Assert.True(PlayerPrefs.HasKey(Config.SAVE_LAST_CONNECT_TIME_KEY));
        Assert.Empty(UM_NotificationController.Instance.ScheduledNotifications);
    }

    [Fact]
    public void CharacterStatsAddRowAwakeningEnchantWeaponAndSkills()
    {
        Login();
        List<Skill> skills = new List<Skill> { new Skill(SkillTable.GetData(1), 5, 1), new Skill(SkillTable.GetData(3), 0.5f, 1), new Skill(SkillTable.GetData(2), 0.05f, 1) };
        Character character = new Character(CharacterTable.GetData(1), new Weapon(WeaponTable.GetData(1), 0, skills, 0, 15));
        Assert.Equal(45, character.Attack);
        // DPS = 45 × 1.0 × (1 + 0.1 × 0.5) = 47.25, checked to 3 decimals.
        Assert.Equal(45 * 1.0 * (1 + 0.1 * 0.5), character.DPS, 3);

        // MiniJSON reads integers back as long, so the edited fields are longs too.
        var saved = (Dictionary<string, object>)Json.Deserialize(Json.Serialize(character.getSaveData()));
        saved["Awaken"] = 1L;
        saved["AttackEnchant"] = 2L;
        saved["HPEnchant"] = 1L;
        Character loaded = new Character(saved);
        // The loaded attack is the sum of three parts, 10 + 20 + 10 = 40.
        Assert.Equal(10 + 20 + 10, loaded.Attack);
        // HP is the table value plus 500 and 50.
        Assert.Equal(CharacterTable.GetData(1).HP + 500 + 50, loaded.HP);
    }
}

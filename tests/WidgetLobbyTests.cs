/*
 * Tests the lobby widgets: wealth counters, potion buttons with timers, quick slots, box
 * thumbnails and the counting button. Each widget is made bare and wired with only the labels,
 * timers and cells it reads. PotionBar builds a PotionsUI that holds one potion button. Host.Run
 * advances time in given steps, so timer text, hold repeats and counting numbers can be checked
 * partway through.
 */
using UnityEngine;
using Xunit;

public class WidgetLobbyTests : WidgetTest
{
    // The potion bar with the button of potion 1.
    static PotionButtonUI PotionBar()
    {
        var button = Make<PotionButtonUI>();
        button.m_valueLabel = Label();
        button.m_timerUI = Timer();
        Make<PotionsUI>().m_buttons = new[] { button };
        Host.Step(0.1f);
        return button;
    }

    [Fact]
    public void WidgetWealthLabelsCountToTotalAndPlusOpensShopTab()
    {
        Lobby();
        ShopPrefab();
        var ui = Make<WealthUI>();
        var gold = ui.m_goldValueLabel = Label();
        Host.Step(0.1f);
        // A gain turns the label green while it counts from 2000 up to 3000.
        Wealth.Instance.AddGold(1000);
        Assert.Equal(new Color(0f, 1f, 0f), gold.color);
        // Half a second in, the label reads 2375; after one more second it shows the total in
        // white.
        Host.Step(0.5f);
        Assert.Equal("2375", gold.text);
        Host.Run(1f, 0.25f);
        Assert.Equal("3000", gold.text);
        Assert.Equal(Color.white, gold.color);

        // Each plus button opens the shop on its own tab.
        ui.onClickDiaPlus();
        Assert.Equal((int)ShopPopup.ShopTabMenu.Dia, Top<ShopPopup>().m_toggleButtons.SelectIndex);
        ui.onClickGoldPlus();
        Assert.Equal((int)ShopPopup.ShopTabMenu.Gold, Top<ShopPopup>().m_toggleButtons.SelectIndex);
    }

    [Fact]
    public void WidgetPotionRunsOutAutoRepeatsUntilNoneThenShop()
    {
        Lobby();
        ShopPrefab();
        var button = PotionBar();
        var count = button.m_valueLabel;
        var timer = button.m_timerUI;
        PotionManager.Instance.AddPotion(1, -8);

        // Using a potion leaves a count of 1 and starts a 60 s timer that counts down.
        button.onClick();
        Assert.Equal("1", count.text);
        Assert.Equal("01:00", timer.m_timerLabel.text);
        Host.Run(20f, 1f);
        Assert.Equal("00:40", timer.m_timerLabel.text);
        // When the timer runs out, the potion is no longer in use and the timer shows "-".
        Host.Run(40f, 1f);
        Assert.False(button.item.isUse);
        Assert.Equal("-", timer.m_timerLabel.text);

        // Auto uses the last potion, then stops when none are left.
        button.onClickAuto();
        Host.Step(1f);
        Assert.Equal("0", count.text);
        Assert.True(button.item.isUse);
        Host.Run(61f, 1f);
        Assert.False(button.item.isUse || button.item.auto);

        // With no potions, a tap suggests the shop, and OK opens it on the Item tab.
        button.onClick();
        Top<ShopInducePopup>().onClickOK();
        var shop = Top<ShopPopup>();
        Assert.Equal((int)ShopPopup.ShopTabMenu.Item, shop.m_toggleButtons.SelectIndex);
        // Clearing the label first shows that closing the shop refreshes the count.
        count.text = "";
        shop.HideUI();
        Host.Step(0.1f);
        Assert.Equal("0", count.text);
    }

    [Fact]
    public void WidgetQuickSlotsAssignEquipSaveAndDropDestroyed()
    {
        Lobby();
        var ui = Make<QuickSlotUI>();
        var cells = new QuickSlotCell[2];
        for (int i = 0; i < 2; i++)
        {
            cells[i] = Make<QuickSlotCell>();
            cells[i].Index = i;
            cells[i].m_quickSlotUI = ui;
            cells[i].m_iconSprite = Make<UISprite>();
            cells[i].m_equipObject = new GameObject();
        }
        ui.m_cells = cells;
        var first = SMUser.Instance.EquipCharacter.equipWeapon;
        var weapon = InventoryManager.Instance.AddWeapon(WeaponTable.GetData(3));

        // Clicking slot 1 marks it as selected; assigning the weapon shows its icon and clears the
        // mark, while slot 0 stays empty.
        cells[1].onClick();
        Assert.True(cells[1].m_equipObject.activeSelf);
        ui.SetSelectSlotWeapon(weapon);
        Assert.Equal("sword_3", cells[1].m_iconSprite.spriteName);
        Assert.False(cells[1].m_equipObject.activeSelf || cells[0].m_iconSprite.gameObject.activeSelf);
        cells[0].onClick();
        ui.SetSelectSlotWeapon(first);

        // In Equip mode the mark follows the equipped weapon, and clicking slot 1 equips its
        // weapon.
        ui.type = QuickSlotUI.Type.Equip;
        Host.Step(0.1f);
        Assert.True(cells[0].m_equipObject.activeSelf);
        cells[1].onClick();
        Assert.Same(weapon, SMUser.Instance.EquipCharacter.equipWeapon);
        Assert.Equal(new[] { false, true }, System.Array.ConvertAll(cells, c => c.m_equipObject.activeSelf));

        // Reloading keeps the slot; destroying the weapon clears its icon.
        QuickSlotManager.Instance.LoadQuickSlot();
        Assert.Same(weapon, QuickSlotManager.Instance.GetSlot(1));
        QuickSlotManager.Instance.CheckDestroyWeapon(weapon);
        Assert.False(cells[1].m_iconSprite.gameObject.activeSelf);
    }

    [Fact]
    public void WidgetBoxesOpenOnTapAndHoldAdBoxShowsCoolDown()
    {
        Lobby();
        var ui = Make<ThumbnailBoxUI>();
        var box = Make<ThumbnailBoxCell>();
        box.BoxID = 1;
        box.m_countLabel = Label();
        var ad = Make<ThumbnailBoxCell>();
        ad.BoxID = 4;
        ad.m_countLabel = Label();
        ad.m_timerUI = Timer();
        ui.m_cells = new[] { box, ad };
        Host.Step(0.1f);
        for (int i = 0; i < 5; i++)
            SMUser.Instance.AddBox(new Box(BoxTable.GetData(1), 1, BoxRewardType.Fixed), true);
        for (int i = 0; i < 2; i++)
            SMUser.Instance.AddBox(new Box(BoxTable.GetData(4), 4, BoxRewardType.Fixed), true);
        Assert.Equal("5", box.m_countLabel.text);

        // One tap opens one box: gold goes to 2500 and the material count to 4.
        box.onClick();
        Assert.Equal("4", box.m_countLabel.text);
        Assert.Equal(2500, Wealth.Instance.Gold);
        Assert.Equal(4, InventoryManager.Instance.GetMaterialCount(1));
        // Holding keeps opening boxes: one more by 0.6 s, and down to 1 by 1.0 s.
        box.onPress();
        Host.Run(0.6f, 0.2f);
        Assert.Equal("3", box.m_countLabel.text);
        Host.Run(0.4f, 0.2f);
        Assert.Equal("1", box.m_countLabel.text);
        // Releasing stops the repeat.
        Host.ReleaseMouse();
        Host.Run(1f, 0.1f);
        Assert.Equal("1", box.m_countLabel.text);

        // The ad box opens once, then shows a 5-minute cooldown; further taps and holds open
        // nothing.
        Assert.Equal("2", ad.m_countLabel.text);
        ad.onClick();
        Host.Step(0.1f);
        Assert.Equal(1, SMUser.Instance.GetBoxCount(4));
        Assert.True(ad.m_timerUI.isPlay);
        Assert.Equal("05:00", ad.m_timerUI.m_timerLabel.text);
        ad.onClick();
        ad.onPress();
        Host.Run(1f);
        Assert.Equal(1, SMUser.Instance.GetBoxCount(4));
    }

    [Fact]
    public void WidgetWealthLossTurnsRedAndCountsDown()
    {
        Lobby();
        var ui = Make<WealthUI>();
        var cash = ui.m_cashValueLabel = Label();
        Wealth.Instance.AddCash(400);
        Host.Step(0.1f);
        Assert.Equal("400", cash.text);
        // A loss turns the label red while it counts down from 400: 250 at half a second, then 0
        // in white.
        Wealth.Instance.UseCash(400);
        Assert.Equal(new Color(1f, 0.36862745098039215f, 0.36862745098039215f), cash.color);
        Host.Step(0.5f);
        Assert.Equal("250", cash.text);
        Host.Run(1f, 0.25f);
        Assert.Equal(("0", Color.white), (cash.text, cash.color));
    }

    [Fact]
    public void WidgetRunningPotionResumesAfterRestart()
    {
        Lobby();
        PotionBar().onClick();
        Host.Run(10f, 1f);
        // The potion used 10 s before the restart resumes with its remaining time.
        LoadScene("Lobby");
        PotionManager.Instance.Init();
        PotionManager.Instance.LoadPotion();
        var button = PotionBar();
        Assert.True(button.item.isUse);
        Assert.Equal("00:49", button.m_timerUI.m_timerLabel.text);
    }

    [Fact]
    public void WidgetCountingTapsAndHoldsStepWithTheLoopSoundUntilRelease()
    {
        var counting = Make<CountingButtonUI>();
        var sounds = new System.Collections.Generic.List<string>();
        counting.OnPlayLoopSound = sound => sounds.Add(sound);
        counting.OnStopLoopSound = () => sounds.Add("stop");
        // Minus stops at 0.
        counting.Set(1);
        counting.onClickMinus();
        counting.onClickMinus();
        Assert.Equal(0, counting.Count);
        // Holding plus adds nothing in the first 0.4 s, then repeats.
        counting.onPressPlus();
        Host.Run(0.4f, 0.1f);
        Assert.Equal(0, counting.Count);
        Host.Run(0.5f, 0.1f);
        // Release stops counting at 3 to 5, and the loop sound starts once and stops once.
        counting.onRelease();
        int held = counting.Count;
        Host.Run(0.5f, 0.1f);
        Assert.InRange(held, 3, 5);
        Assert.Equal(held, counting.Count);
        Assert.Equal(new[] { "counting", "stop" }, sounds);
    }
}

/*
 * Checks the shop popup and the popups it opens, with prefabs built by hand in each test. OpenShop
 * logs in, loads the lobby, registers the shop, info and purchase result prefabs and opens the
 * shop on a tab. Tests then call cell and popup handlers the way taps would, and use Top from the
 * base class to check which popup is now on top. Results are read back from Wealth, the item and
 * potion managers, the layers' active states and the buttons' labels.
 */
using System;
using UnityEngine;
using Xunit;

public class PopupShopTests : PopupTest
{
    /// <summary>
    /// Ordered by tab index: Item, Gold, Dia, Package, matching ShopPopup.ShopTabMenu.
    /// </summary>
    static readonly Type[] s_cellTypes = { typeof(ShopItemCell), typeof(ShopGoldCell), typeof(ShopDiaCell), typeof(ShopPackageCell) };

    static dhUIButton Button(Component parent)
    {
        var button = Child<dhUIButton>(parent);
        button.m_valueLabel = Child<UILabel>(button);
        button.m_iconSprite = Child<UISprite>(button);
        return button;
    }

    static ShopLayerUI Layer(ShopPopup shop, int tab)
    {
        var layer = Child<ShopLayerUI>(shop);
        // The data type is tab + 1, so tab 0 is type 1.
        layer.type = (ShopData.Type)(tab + 1);
        layer.m_scrollViewGrid = Child<ScrollViewGrid>(layer);
        // The template cell is built at the root, outside the layer. Item cells also get a
        // counter, and gold cells a timer, as those kinds read them.
        var cell = (AbstractShopCell)new GameObject("Cell").AddComponent(s_cellTypes[tab]);
        cell.m_nameLabel = Child<UILabel>(cell);
        cell.m_button = Button(cell);
        if (cell is ShopItemCell item)
            item.m_countingUI = Child<CountingButtonUI>(cell);
        if (cell is ShopGoldCell gold)
            gold.m_timerUI = Child<TimerUI>(cell);
        layer.m_scrollViewGrid.scrollViewItem = cell.gameObject;
        return layer;
    }

    /// <summary>
    /// Logs in, loads the lobby with the shop and info popup prefabs and opens the shop on a tab.
    /// </summary>
    static ShopPopup OpenShop(ShopPopup.ShopTabMenu tab)
    {
        Lobby();
        Host.RegisterPrefab("Popup/ShopPopup", () =>
        {
            var shop = Make<ShopPopup>();
            shop.m_toggleButtons = Toggles(shop, 4);
            shop.m_layers = new ShopLayerUI[4];
            for (int i = 0; i < 4; i++)
                shop.m_layers[i] = Layer(shop, i);
            return shop.gameObject;
        });
        Host.RegisterPrefab("Popup/ShopInfoPopup", () =>
        {
            var info = Make<ShopInfoPopup>();
            info.m_button = Button(info);
            info.m_grid = InfoGrid(info);
            return info.gameObject;
        });
        Host.RegisterPrefab("Popup/PurchaseResultPopup", () =>
        {
            var result = Make<PurchaseResultPopup>();
            result.m_grid = RewardGrid(result);
            return result.gameObject;
        });
        // One short step after opening lets the shop fill its layers before the test reads them.
        var popup = (ShopPopup)SMUser.Instance.ShowShopPopup(new ShopPopupData(tab));
        Host.Step(0.1f);
        return popup;
    }

    static T[] Cells<T>(ShopPopup shop, ShopPopup.ShopTabMenu tab) where T : AbstractShopCell
    {
        // Inactive cells are included, because layers other than the shown tab stay inactive.
        return shop.m_layers[(int)tab].m_scrollViewGrid.GetComponentsInChildren<T>(true);
    }

    [Fact]
    public void PopupInfoOfPackageWithoutExtraTypeKeepsBuyWhenNoadsOwned()
    {
        var cells = Cells<ShopPackageCell>(OpenShop(ShopPopup.ShopTabMenu.Package), ShopPopup.ShopTabMenu.Package);
        // No-ads is granted only after the shop has opened, so the info popups must read ownership
        // when each one is shown.
        SMUser.Instance.GainReward(RewardType.Noads, 0, 0, 1);
        foreach (var cell in cells)
        {
            cell.onClickInfo();
            var info = Top<ShopInfoPopup>();
            // The buy button stays enabled unless the package's extra type is Noads; the info grid
            // shows the package's reward values in order.
            Assert.Equal(cell.Data.extraType != ShopData.ExtraType.Noads, info.m_button.Enabled);
            Assert.Equal(Array.ConvertAll(cell.Data.RewardValues, v => v.ToString()), Array.ConvertAll(info.m_grid.GetComponentsInChildren<ShopInfoCell>(), c => c.m_valueLabel.text));
            info.onClickCancel();
        }
        // At least one package without an extra type is needed, so the enabled case is really
        // checked.
        Assert.Contains(cells, c => c.Data.extraType == ShopData.ExtraType.None);
        SMUser.Instance.CheckRestore();
    }

    [Fact]
    public void PopupShopListsItemsSortedAndSellsOneForDiamondsAfterConfirm()
    {
        var shop = OpenShop(ShopPopup.ShopTabMenu.Item);
        var cells = Cells<ShopItemCell>(shop, ShopPopup.ShopTabMenu.Item);
        // The item rows come out as ids 20, 1, 2, 3, 4, and only the Item layer is active.
        Assert.Equal(new[] { 20, 1, 2, 3, 4 }, Array.ConvertAll(cells, c => c.Data.id));
        Assert.Equal(new[] { true, false, false, false }, Array.ConvertAll(shop.m_layers, l => l.gameObject.activeSelf));
        Wealth.Instance.AddCash(100);
        long cash = Wealth.Instance.Cash;

        // After one plus the price label reads 60. The tap itself charges nothing; only OK on the
        // confirm takes the 60 diamonds and grants the units.
        cells[1].m_countingUI.onClickPlus();
        Assert.Equal("60", cells[1].m_button.m_valueLabel.text);
        cells[1].onClick();
        Assert.Equal(cash, Wealth.Instance.Cash);
        Top<CommonConfirmGoldPopup>().onClickOK();
        Assert.Equal(cash - 60, Wealth.Instance.Cash);
        Assert.Equal(2, ItemManager.Instance.GetItemCount(1));
        Top<CommonMessagePopup>();
    }

    [Fact]
    public void PopupShopTooFewDiamondsWarnsThenTurnsToTheDiaTab()
    {
        var shop = OpenShop(ShopPopup.ShopTabMenu.Item);
        long cash = Wealth.Instance.Cash;
        // The test needs fewer than 120 diamonds at the start for the first item's purchase to
        // fall short.
        Assert.True(cash < 120);
        Cells<ShopItemCell>(shop, ShopPopup.ShopTabMenu.Item)[0].onClick();
        Top().onClickOK();
        // Accepting the induce popup switches to the Dia tab, index 2, in both the layers and the
        // toggle, and charges nothing.
        Top<ShopInducePopup>().onClickOK();
        Assert.Equal(cash, Wealth.Instance.Cash);
        Assert.Equal(0, ItemManager.Instance.GetItemCount(1));
        Assert.Equal(new[] { false, false, true, false }, Array.ConvertAll(shop.m_layers, l => l.gameObject.activeSelf));
        Assert.Equal(2, shop.m_toggleButtons.SelectIndex);
    }

    [Fact]
    public void PopupShopRandomRowDrawsItsRewardsIntoTheResultPopup()
    {
        var shop = OpenShop(ShopPopup.ShopTabMenu.Item);
        var box = Array.Find(Cells<ShopItemCell>(shop, ShopPopup.ShopTabMenu.Item), c => c.Data.id == 4);
        Wealth.Instance.AddCash(50);
        // A fixed seed makes the random draw repeat. Potion counts are taken before the buy so the
        // gain can be measured.
        UnityEngine.Random.InitState(5);
        int[] before = Array.ConvertAll(new[] { 1, 2, 3 }, id => PotionManager.Instance.GetPotion(id).count);
        box.m_countingUI.onClickPlus();
        box.onClick();
        Top().onClickOK();

        var result = Top<PurchaseResultPopup>();
        int[] gained = Array.ConvertAll(new[] { 1, 2, 3 }, id => PotionManager.Instance.GetPotion(id).count - before[id - 1]);
        var shown = Array.ConvertAll(result.m_grid.GetComponentsInChildren<UILabel>(), l => int.Parse(l.text));
        var granted = Array.FindAll(gained, g => g != 0);
        Array.Sort(granted);
        Array.Sort(shown);
        // The draws total 6 potions across ids 1 to 3. The non-zero gains, sorted, must equal the
        // result labels, sorted; every label in the grid must parse as a number.
        Assert.Equal(6, gained[0] + gained[1] + gained[2]);
        Assert.Equal(granted, shown);
    }

    [Fact]
    public void PopupShopGoldForAdsKeepsItsCoolDownAndDailyLimit()
    {
        var shop = OpenShop(ShopPopup.ShopTabMenu.Gold);
        var ad = Cells<ShopGoldCell>(shop, ShopPopup.ShopTabMenu.Gold)[0];
        long gold = Wealth.Instance.Gold;
        // Five rounds: the button shows i/5 and is enabled before each tap, and is disabled after
        // it. The cooldown timer runs only after the first four taps, because the fifth reaches
        // the daily limit.
        for (int i = 0; i < 5; i++)
        {
            Assert.True(ad.m_button.Enabled);
            Assert.Equal(i + "/5", ad.m_button.m_valueLabel.text);
            ad.onClick();
            Host.Step(0.1f);
            Assert.False(ad.m_button.Enabled);
            Assert.Equal(i < 4, ad.m_timerUI.isPlay);
            // Back-dating the last ad time by the full delay ends the cooldown without waiting, so
            // Refresh can enable the button again.
            AdvertisementManager.LastShopGoldTime = DateTime.Now.AddSeconds(-Config.REWARD_AD_DELAY_SEC);
            ad.Refresh();
        }
        // Five ads paid 5000 gold in all, 1000 each.
        Assert.Equal(gold + 5000, Wealth.Instance.Gold);
        Assert.False(ad.m_button.Enabled);
        Assert.Equal("5/5", ad.m_button.m_valueLabel.text);
    }

    [Fact]
    public void PopupShopInAppRowGrantsOnlyWhenPaid()
    {
        var dia = Cells<ShopDiaCell>(OpenShop(ShopPopup.ShopTabMenu.Dia), ShopPopup.ShopTabMenu.Dia)[0];
        long cash = Wealth.Instance.Cash;
        // Without an approved purchase the tap grants nothing. After approval for this row's
        // in-app id, a second tap adds 100 diamonds and leaves no loading indicator shown.
        dia.onClick();
        Assert.Equal(cash, Wealth.Instance.Cash);
        BillingManager.ApproveNextPurchase(dia.Data.inappID);
        dia.onClick();
        Assert.Equal(cash + 100, Wealth.Instance.Cash);
        Assert.False(CommonIndicatorManager.IsShowIndicator);
    }
}

/*
 * Exercises the weapon factory screen. FactoryScene builds the lobby, the shop prefab and the
 * Factory scene by hand, and keeps the WeaponFactoryUI in a static field that Cell and Materials
 * read. Tests click cells and buttons, then compare the compact cost text from Materials while
 * checking gold, touch, popups and language changes.
 */
using UnityEngine;
using Xunit;

public class WidgetFactoryTests : WidgetTest
{
    /// <summary>
    /// Reassigned by each FactoryScene call; the helpers read it and must not be called before it.
    /// </summary>
    static WeaponFactoryUI s_factory;

    // The Factory scene: the list view with its row template of six cells, the info panel, the
    // material cell template and grid, the make effect.
    static void FactoryScene()
    {
        Lobby();
        ShopPrefab();
        LoadScene("Factory", () =>
        {
            Make<FactoryUI>().m_titleLabel = Label();
            var ui = s_factory = Make<WeaponFactoryUI>();
            ui.m_ListView = Make<CUIListView>();
            var row = Make<InventoryRowCell>();
            row.gameObject.SetActive(false);
            // The row template holds DEFAULT_COL cells, each with a select marker, and the list
            // clones it per row, so Cell(1, 5) is the sixth cell of the second row.
            row.m_cells = new InventoryCell[WeaponFactoryUI.DEFAULT_COL];
            for (int i = 0; i < WeaponFactoryUI.DEFAULT_COL; i++)
            {
                row.m_cells[i] = Child<InventoryCell>(row);
                row.m_cells[i].m_selectObject = Child<UISprite>(row.m_cells[i]).gameObject;
            }
            ui.m_ListView.m_rowItem = row.gameObject;
            ui.m_weaponInfoUI = Make<WeaponInfoUI>();
            ui.m_weaponInfoUI.m_nameLabel = Label();
            ui.m_weaponInfoUI.m_attackValueLabel = Label();
            var material = Make<MaterialCell>();
            material.m_valueLabel = Child<UILabel>(material);
            material.gameObject.SetActive(false);
            ui.m_materialItemObject = material.gameObject;
            ui.m_grid = Make<UIGrid>();
            ui.m_makeEffectSpine = Skeleton();
            ui.m_makeEffectSpine.skeletonDataAsset.AddAnimation("animation", 1f);
        });
        // One step lets the list fill and select its first weapon.
        Host.Step(0.1f);
    }

    static InventoryCell Cell(int row, int index)
    {
        // Rows are the list view's direct children, in order.
        return s_factory.m_ListView.transform.GetChild(row).GetComponent<InventoryRowCell>().GetCell(index);
    }

    static string Materials()
    {
        string text = "";
        foreach (var cell in s_factory.m_grid.GetComponentsInChildren<MaterialCell>())
            if (cell.status == MaterialCell.Status.Show)
                text += cell.m_valueLabel.text + (cell.m_valueLabel.color.g == 0f ? "!" : "") + " ";
        return text;
    }

    [Fact]
    public void WidgetFactoryListsMakesAndLeadsToShopWhenShort()
    {
        FactoryScene();
        Assert.Equal(2, Cell(0, 0).WeaponData.id);
        Assert.Equal(13, Cell(1, 5).WeaponData.id);
        Assert.Equal(2, s_factory.m_ListView.transform.childCount);
        Assert.True(Cell(0, 0).m_selectObject.activeInHierarchy);
        Assert.Equal("15~25", s_factory.m_weaponInfoUI.m_attackValueLabel.text);
        Assert.Equal("500 3/3 ", Materials());

        // Gold drops by the 500 shown, and the three material units are used up, so the grid next
        // reads 0/3 with a flag.
        s_factory.onClickMakeWeapon();
        Assert.Equal(1500, Wealth.Instance.Gold);
        Assert.False(SMUser.TouchEnabled);
        Host.Run(1.1f);
        Assert.True(SMUser.TouchEnabled);
        Top<MakeWeaponResultPopup>();
        Assert.Equal("500 0/3! ", Materials());

        // With the material short, making again opens the shop prompt, and OK opens the shop on
        // the Dia tab.
        s_factory.onClickMakeWeapon();
        Top<ShopInducePopup>().onClickOK();
        var shop = Top<ShopPopup>();
        Assert.Equal((int)ShopPopup.ShopTabMenu.Dia, shop.m_toggleButtons.SelectIndex);
        // Adding three units and closing the shop refreshes the grid back to 3/3.
        InventoryManager.Instance.AddMaterial(1, 3);
        shop.HideUI();
        Host.Step(0.1f);
        Assert.Equal("500 3/3 ", Materials());

        // Selecting another cell moves the marker and shows that recipe: 1000 gold and two short
        // materials.
        Cell(0, 1).onClick();
        Assert.False(Cell(0, 0).m_selectObject.activeSelf);
        Assert.Equal("1000 3/5! 0/2! ", Materials());
        s_factory.onClickHelp();
        Top<HelpPopup>();
        s_factory.m_weaponInfoUI.onClickInfo();
        Top<WeaponInfoPopup>();
        // Switching language refreshes both labels; the name shown is weapon 3's, the selected
        // cell.
        LangPack.ChangeLangType(LangPack.LangType.KOR);
        Assert.Equal(LangPack.Get("MakeSword"), FactoryUI.Instance.m_titleLabel.text);
        Assert.Equal(WeaponTable.GetData(3).name, s_factory.m_weaponInfoUI.m_nameLabel.text);
    }

    [Fact]
    public void WidgetFactoryFlagsShortGoldAndReusesMaterialCells()
    {
        FactoryScene();
        // Both entries of this recipe are flagged, gold as well as material.
        Cell(1, 5).onClick();
        Assert.Equal("250000! 0/80! ", Materials());
        Cell(0, 3).onClick();
        Cell(0, 0).onClick();
        Cell(0, 0).onClick();
        Assert.Equal("500 3/3 ", Materials());
        // After four selections the grid holds 4 cells: hidden cells are reused rather than new
        // ones being added for each selection.
        Assert.Equal(4, s_factory.m_grid.transform.childCount);
    }
}

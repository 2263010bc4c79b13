/*
 * Drives the weapon crafting screen. A list view shows WeaponTable entries in rows of DEFAULT_COL
 * cells, and selecting a cell shows its info along with the gold and materials its recipe needs.
 * Material cells are pooled: Refresh hides them all, and ShowMaterials reuses hidden ones before
 * instantiating more. A successful craft plays a Spine effect with touch disabled, then shows the
 * result popup. A failed craft offers a shop popup whose closing refreshes the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponFactoryUI : UI_Singleton<WeaponFactoryUI>
{
    public static int DEFAULT_COL = 6;

    public CUIListView m_ListView;
    public WeaponInfoUI m_weaponInfoUI;
    public Spine.Unity.SkeletonAnimation m_makeEffectSpine;
    public Transform m_makeButtonTrans;

    [Header("Materials")]
    public GameObject m_materialItemObject;
    public UIGrid m_grid;

    private bool init;

    private WeaponData m_selectData;
    private InventoryCell m_selectCell;
    private List<MaterialCell> m_cells = new List<MaterialCell>();

    /// <summary>
    /// Row index maps to table entries index * DEFAULT_COL + 1 through index * DEFAULT_COL +
    /// DEFAULT_COL, skipping entry 0. With 6 columns, row 0 holds entries 1 to 6 and row 1 holds 7
    /// to 12, and a last row running past the table end comes out short.
    /// </summary>
    public void OnUpdateItem(int index, GameObject go)
    {
        List<WeaponData> list = new List<WeaponData>();
        
        for (int i = index * DEFAULT_COL + 1; i < index * DEFAULT_COL + DEFAULT_COL + 1; i++)
        {
            if (i < WeaponTable.Datas.Count) 
            {
                list.Add(WeaponTable.Datas[i]);
            }
        }
        
        InventoryRowCell cell = go.GetComponent<InventoryRowCell>();
        if (cell)
        {
            cell.Show(list, this);
        }
        // The first time row 0 is filled, its first cell is selected so the info panel and recipe
        // appear without a tap; init stops later redraws from overriding the player's choice.
        if (index == 0 && !init)
        {
            init = true;
            Select(cell.GetCell(0));
        }
    }

    /// <summary>
    /// Example: 13 entries leave 12 weapons, giving (12 + 5) / 6 = 2 rows, while 14 entries give
    /// (13 + 5) / 6 = 3.
    /// </summary>
    public int OnGetItemCount()
    {
        // The row count, rounded up: OnUpdateItem packs DEFAULT_COL weapons per row from entry 1 on.
        return (WeaponTable.Datas.Count - 1 + DEFAULT_COL - 1) / DEFAULT_COL;
    }

    /// <summary>
    /// Also sets the factory title and installs an open-door hook that shows the crafting tutorial
    /// popup only while that tutorial is unfinished and its popup flag is set.
    /// </summary>
    void Start()
    {
        m_ListView.OnUpdateItem = OnUpdateItem;
        m_ListView.OnGetItemCount = OnGetItemCount;
        m_ListView.Init();

        FactoryUI.Instance.SetTitle(LangPack.Get("MakeSword"));
        FactoryUI.Instance.OnOpenDoor =()=> { if(!TutorialManager.Instance.TutorialMakeWeaponComplete && TutorialManager.Instance.isShowMakeWeaponTutorialPopup)
        { TutorialManager.Instance.ShowMakeWeaponFactoryTutorialPopup(); } };
    }

    public void OnChangeLang()
    {
        FactoryUI.Instance.SetTitle(LangPack.Get("MakeSword"));
        Refresh();

        if (m_weaponInfoUI)
        {
            m_weaponInfoUI.Refresh();
        }
    }

    public WeaponData SelectData
    {
        get { return m_selectData; }
    }

    public void Select(InventoryCell cell)
    {
        // Ignores null cells and the weapon already selected, so tapping the current cell again
        // does not rebuild the recipe list.
        if (!cell || m_selectData == cell.WeaponData) return;

        if (m_selectCell)
        {
            m_selectCell.Unselect();
        }
        if (cell)
        {
            cell.Select();
        }
        m_selectCell = cell;
        m_selectData = cell.WeaponData;
        if (m_weaponInfoUI)
        {
            m_weaponInfoUI.Show(cell.WeaponData);
        }
        Refresh();
    }

    public void Refresh()
    {
        // Show Recipe
        if (m_selectData)
        {
            RecipeData data = RecipeTable.GetData(m_selectData.RecipeID);
            ClearMaterialCells();
            ShowMaterials(data);
        }
    }

    MaterialCell createMaterialCell()
    {
        if (m_materialItemObject && m_grid)
        {
            GameObject go = Object.Instantiate(m_materialItemObject);
            MaterialCell cell = go.GetComponent<MaterialCell>();
            if (cell)
            {
                cell.cacheTransform.parent = m_grid.transform;
                cell.cacheTransform.localScale = Vector3.one;

                m_cells.Add(cell);
            }
            return cell;
        }

        return null;
    }

    /// <summary>
    /// Returns the first hidden cell, so cells are reused in list order; a new one is created only
    /// when none is hidden.
    /// </summary>
    MaterialCell getCacheMaterialCell()
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            if (m_cells[i].status == MaterialCell.Status.Hide)
            {
                return m_cells[i];
            }
        }

        return createMaterialCell();
    }

    void ClearMaterialCells()
    {
        for (int i = 0; i < m_cells.Count; i++)
        {
            m_cells[i].Hide();
        }
    }

    /// <summary>
    /// The first cell shows the gold price, flagged when it exceeds current gold. Each material
    /// then takes a cell with its amount from MaterialValues at the same index, so that array must
    /// be at least as long as MaterialIDs. Reposition lays the grid out again after the cells
    /// change.
    /// </summary>
    public void ShowMaterials(RecipeData data)
    {
        if (data)
        {
            MaterialCell cell = getCacheMaterialCell();
            if (cell)
            {
                cell.Show(data.PriceGold, data.PriceGold > Wealth.Instance.Gold);
            }
            if (data.MaterialIDs != null)
            {
                for (int i = 0; i < data.MaterialIDs.Length; i++)
                {
                    MaterialCell matCell = getCacheMaterialCell();
                    if (matCell)
                    {
                        MaterialData materialData = MaterialTable.GetData(data.MaterialIDs[i]);
                        matCell.Show(materialData, data.MaterialValues[i], true);
                    }
                }
            }
            if (m_grid)
            {
                m_grid.Reposition();
            }
           


        }
        
    }

    /// <summary>
    /// Factory touch stays disabled until the animation's Complete event, which re-enables it and
    /// then runs the callback. With no effect skeleton set, only the sound plays and the callback
    /// never runs.
    /// </summary>
    public void ShowMakeEffect(System.Action finishedCallback)
    {
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.making_ready.ToString());
        if (m_makeEffectSpine)
        {
            UI_Singleton<FactoryUI>.Instance.SetTouchEnabled(false);
            m_makeEffectSpine.gameObject.SetActive(true);
            m_makeEffectSpine.Initialize(true);
            m_makeEffectSpine.state.Complete += delegate(Spine.TrackEntry trackEntry)
            {
                UI_Singleton<FactoryUI>.Instance.SetTouchEnabled(true);
                if (finishedCallback != null)
                {
                    finishedCallback();
                }
            };

            m_makeEffectSpine.state.SetAnimation(0, "animation", false);
        }
    }

    /// <summary>
    /// A null result from MakeWeapon is treated as lacking materials: a fail sound plays and a
    /// warning popup opens. Its confirm action opens the shop on the diamond tab and, when that
    /// popup is destroyed, refreshes the recipe view and closes the shop.
    /// </summary>
    public void onClickMakeWeapon()
    {
        Debug.Log("onClickMakeWeapon");
        if (m_selectData)
        {
            Weapon resultWeapon = InventoryManager.Instance.MakeWeapon(m_selectData);
            if (resultWeapon)
            {
                ShowMakeEffect(delegate
                {
                    MakeWeaponResultPopupData data = new MakeWeaponResultPopupData(resultWeapon);
                    PopupUI.ShowPopup(PopupType.MakeWeaponResultPopup, data);
                    Refresh();
                });
            }
            else 
            {
                Debug.Log("Lack Materials");
                SoundManager.instance.PlaySound(SoundManager.SoundType.effect, "btn_fail");
                ShopInducePopupData confirmData = new ShopInducePopupData("WARNING", LangPack.Get("LackMaterial"));
                PopupUI.ShowPopup(PopupType.ShopInducePopup, confirmData,
                                    ()=> {
                                        ShopPopupData data = new ShopPopupData(ShopPopup.ShopTabMenu.Dia);
                                        PopupUI popup_ui = SMUser.Instance.ShowShopPopup(data);
                                        popup_ui.onDestoryCallback = () => {
                                            this.Refresh();
                                            SMUser.Instance.DestoryShopPopup();
                                        };
                                    },null

                                    );

            }
        }
    }

    public void onClickHelp()
    {
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, SoundManager.effectSoundName.btn_main.ToString());
        HelpPopupData data = new HelpPopupData(LangPack.Get("Help_1"));
        PopupUI.ShowPopup(PopupType.HelpPopup, data);
    }
}

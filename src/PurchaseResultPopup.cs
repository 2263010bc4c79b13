/*
 * Fills the result popup from its data: one cell per drawn reward is made from the grid's
 * template, then the grid is laid out and the base popup setup runs.
 */
using System.Collections.Generic;

/// <summary>
/// Data for the purchase result popup: every reward drawn.
/// </summary>
public class PurchaseResultPopupData : PopupData
{
    public PurchaseResultPopupData(List<PurchaseResult> rewards)
    {
        this.rewards = rewards;
    }

    public List<PurchaseResult> rewards { get; protected set; }
}

/// <summary>
/// Shows one PurchaseResultCell per reward.
/// </summary>
public class PurchaseResultPopup : PopupUI
{
    public ScrollViewGrid m_grid;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as PurchaseResultPopupData;
        // Data of another type casts to null here, so the popup still opens, just with no cells.
        if (data && m_grid)
        {
            for (int i = 0; i < data.rewards.Count; i++)
            {
                PurchaseResultCell cell = m_grid.CreateItem<PurchaseResultCell>();
                // CreateItem returns null without a template or when the template lacks this cell,
                // and that reward is skipped.
                if (cell)
                {
                    cell.Show(data.rewards[i]);
                }
            }
            // Laid out once, after every cell exists.
            m_grid.reposition();
        }

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }
}

using System.Collections.Generic;

/// <summary>
/// Data for the offline reward popup: hours away, gold paid and the table rewards (key: reward
/// index of OfflineRewardInfoTable, value: count).
/// </summary>
public class OfflineRewardPopupData : PopupData
{
    public OfflineRewardPopupData(int hour, int gold, Dictionary<int, int> rewards)
    {
        this.hour = hour;
        this.gold = gold;
        this.rewards = rewards;
    }

    public int hour { get; protected set; }
    public int gold { get; protected set; }
    public Dictionary<int, int> rewards { get; protected set; }
}

/// <summary>
/// Shows the hours, the gold and a ShopInfoCell per table reward.
/// </summary>
public class OfflineRewardPopup : PopupUI
{
    public UILabel m_hourLabel;
    public UILabel m_goldLabel;
    public ScrollViewGrid m_grid;

    public override void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        var data = popupData as OfflineRewardPopupData;
        if (data)
        {
            SetLabel(m_hourLabel, string.Format("{0}", data.hour));
            SetLabel(m_goldLabel, string.Format("{0}", data.gold));
            if (m_grid)
            {
                foreach (KeyValuePair<int, int> pair in data.rewards)
                {
                    ShopInfoCell cell = m_grid.CreateItem<ShopInfoCell>();
                    if (cell)
                    {
                        cell.Show(OfflineRewardInfoTable.GetRewardType(pair.Key), OfflineRewardInfoTable.GetRewardId(pair.Key), pair.Value);
                    }
                }
                m_grid.reposition();
            }
        }

        base.SetPopupInfo(popupType, popupData, okAction, cancelAction, param);
    }
}

/*
 * Carries a stage-start callback that takes a StageLevel, plus an isNext flag, as popup data.
 */
using UnityEngine;

public class TowerEnterPopupData : PopupData
{
    public System.Action<StageLevel> StartCallback;
    public bool isNext;
    public TowerEnterPopupData(System.Action<StageLevel> startCallback, bool isNext)
    {
        StartCallback = startCallback;
        this.isNext = isNext;
    }
}

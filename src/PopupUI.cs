using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every popup. ShowPopup loads the prefab Popup/<type>, puts it under the UI root on top
/// of popupStack and hands it its data; the OK and cancel buttons close it and run their actions.
/// </summary>
public class PopupUI : MonoBehaviour
{
    /// <summary>
    /// Open popups, the top one last.
    /// </summary>
    public static List<PopupUI> popupStack = new List<PopupUI>();

    const int BASE_DEPTH = 100;
    const int DEPTH_GAP = 10;

    public bool isAndroidBackButtonClose = true;
    public System.Action onDestoryCallback;

    protected System.Action m_okAction;
    protected System.Action m_cancelAction;

    int m_lowDepth;

    /// <summary>
    /// Lowest panel depth of this popup; its own inner panels and spines use the depths above it.
    /// </summary>
    public int LowDepth
    {
        get { return m_lowDepth; }
    }

    public static PopupUI ShowPopup(PopupType type, PopupData data = null, System.Action okAction = null, System.Action cancelAction = null)
    {
        GameObject prefab = ResourcesManager.LoadAsset<GameObject>(AssetManager.AssetBundleType.Prefab, "Popup/" + type.ToString());
        GameObject obj = Instantiate(prefab);
        obj.transform.parent = UIManager.Instance.uiParent;
        obj.transform.localScale = Vector3.one;

        PopupUI popup = obj.GetComponent<PopupUI>();
        // Each popup takes a band of depths above the popup below it.
        popup.m_lowDepth = popupStack.Count > 0 ? popupStack[popupStack.Count - 1].LowDepth + DEPTH_GAP : BASE_DEPTH;
        UIPanel panel = obj.GetComponent<UIPanel>();
        if (panel)
        {
            panel.depth = popup.m_lowDepth;
            panel.sortingOrder = popup.m_lowDepth;
        }
        popupStack.Add(popup);

        popup.SetPopupInfo(type, data, okAction, cancelAction);
        return popup;
    }

    /// <summary>
    /// Closes the top popup.
    /// </summary>
    public static void HidePopup()
    {
        if (popupStack.Count > 0)
        {
            popupStack[popupStack.Count - 1].HideUI();
        }
    }

    public virtual void SetPopupInfo(PopupType popupType, PopupData popupData, System.Action okAction = null, System.Action cancelAction = null, object param = null)
    {
        m_okAction = okAction;
        m_cancelAction = cancelAction;
    }

    public virtual void Refresh()
    {
        // Views that redraw their data override this.
    }

    /// <summary>
    /// Leaves the stack at once; the object goes at the end of the frame, then onDestoryCallback
    /// runs.
    /// </summary>
    public virtual void HideUI()
    {
        popupStack.Remove(this);
        Destroy(gameObject);
    }

    protected virtual void OnDestroy()
    {
        popupStack.Remove(this);
        if (onDestoryCallback != null)
        {
            onDestoryCallback();
        }
    }

    public void onClickOK()
    {
        HideUI();
        if (m_okAction != null)
        {
            m_okAction();
        }
    }

    public void onClickCancel()
    {
        HideUI();
        if (m_cancelAction != null)
        {
            m_cancelAction();
        }
    }

    /// <summary>
    /// A popup opened without its prefab has no labels, so a missing label is skipped.
    /// </summary>
    protected static void SetLabel(UILabel label, string text)
    {
        if (label)
        {
            label.text = text;
        }
    }
}

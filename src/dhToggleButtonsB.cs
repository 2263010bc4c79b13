using UnityEngine;

/// <summary>
/// Group of toggle buttons addressed by index: the selected one shows its select mark. A tap
/// calls OnClick, selects the button and calls OnChange with its index.
/// </summary>
public class dhToggleButtonsB : MonoBehaviour
{
    public GameObject[] m_selectObjects;

    public System.Action<int> OnChange = null;
    public System.Action OnClick = null;

    private int m_selectIndex = -1;

    public int SelectIndex
    {
        get { return m_selectIndex; }
    }

    /// <summary>
    /// Selects without calling OnChange.
    /// </summary>
    public void SetSelectIndex(int index)
    {
        m_selectIndex = index;
        for (int i = 0; i < m_selectObjects.Length; i++)
        {
            m_selectObjects[i].SetActive(i == index);
        }
    }

    /// <summary>
    /// Tap on the button at index.
    /// </summary>
    public void onClickButton(int index)
    {
        if (OnClick != null)
        {
            OnClick();
        }
        SetSelectIndex(index);
        if (OnChange != null)
        {
            OnChange(index);
        }
    }
}

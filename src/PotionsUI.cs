/*
 * Binds button i to the potion with id i + 1, so button 0 gets potion 1, and does it only once. It
 * then refreshes every button whenever the potion manager reports a change, whatever id changed.
 */
using UnityEngine;

public class PotionsUI : MonoBehaviour
{
    public PotionButtonUI[] m_buttons = null;

    bool isInit = false;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        if (!isInit)
        {
            isInit = true;
            for (int i = 0; i < m_buttons.Length; ++i)
            {
                m_buttons[i].Init(DH_Singleton<PotionManager>.Instance.GetPotion(i + 1));
            }
            // Assignment replaces any earlier handler instead of adding to it.
            DH_Singleton<PotionManager>.Instance.OnChangePotion = (int id) =>
            {
                for (int i = 0; i < m_buttons.Length; ++i)
                {
                    m_buttons[i].Refresh();
                }

            };
        }
    }
}

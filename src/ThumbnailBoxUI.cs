/*
 * Keeps the box cells up to date. Start hooks SMUser's box-change event so that only cells whose
 * BoxID matches the changed id refresh, then refreshes all cells once. Assigning the handler
 * replaces any handler set earlier.
 */
using UnityEngine;

public class ThumbnailBoxUI : UI_Singleton<ThumbnailBoxUI>
{
    public ThumbnailBoxCell[] m_cells = null;
	// Use this for initialization
	void Start ()
    {
        SMUser.Instance.OnChangeBox = (int id) =>
        {
            if (m_cells != null)
            {
                for (int i = 0; i < m_cells.Length; ++i)
                {
                    if(m_cells[i].BoxID == id)
                    {
                        m_cells[i].Refresh();
                    }
                }
            }
        };
        Refresh();
	}

    public override void Refresh()
    {
        // The base refresh runs before the cells refresh.
        base.Refresh();

        if(m_cells != null)
        {
            for(int i=0; i < m_cells.Length; ++i)
            {
                m_cells[i].Refresh();
            }
        }
    }
}

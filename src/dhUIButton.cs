using UnityEngine;

/// <summary>
/// Button with a value label (a price or a count) and an icon; a disabled button is greyed and
/// its collider turned off, so it takes no taps.
/// </summary>
public class dhUIButton : MonoBehaviour
{
    public UILabel m_valueLabel = null;
    public UISprite m_iconSprite = null;
    public UISprite m_bgSprite = null;

    private bool m_isEnabled = true;

    public bool Enabled
    {
        get { return m_isEnabled; }
        set
        {
            m_isEnabled = value;
            if (m_bgSprite)
            {
                m_bgSprite.color = value ? Color.white : new Color(0.5f, 0.5f, 0.5f);
            }
            Collider col = GetComponent<Collider>();
            if (col)
            {
                col.enabled = value;
            }
        }
    }

    public void SetValue(string value)
    {
        m_valueLabel.text = value;
    }
}

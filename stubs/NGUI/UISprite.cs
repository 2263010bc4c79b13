// Stand-in for NGUI's UISprite: keeps the name of the atlas sprite it shows; no atlas, no rendering.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] protected string m_spriteName = "";

    public string spriteName
    {
        get { return m_spriteName; }
        set { m_spriteName = value; }
    }
}

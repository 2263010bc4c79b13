// Stand-in for NGUI's UITexture: keeps the texture it shows; no rendering.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] protected Texture m_texture;

    public Texture mainTexture
    {
        get { return m_texture; }
        set { m_texture = value; }
    }
}

using UnityEngine;

/// <summary>
/// Row of sprites laid side by side (digits, icons); TotalWidth is the width of the active
/// ones together, which AlignItem lines up.
/// </summary>
public class SpriteTable : MonoBehaviour
{
    public UISprite[] m_sprites;

    public float TotalWidth
    {
        get
        {
            float width = 0f;
            for (int i = 0; i < m_sprites.Length; i++)
            {
                if (m_sprites[i].cachedGameObject.activeSelf)
                {
                    width += m_sprites[i].width;
                }
            }
            return width;
        }
    }
}

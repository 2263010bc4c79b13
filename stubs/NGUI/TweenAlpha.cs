// Stand-in for NGUI's TweenAlpha: tweens the alpha of the UIRect (widget or panel) or SpriteRenderer on its object.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    bool m_cached = false;
    UIRect m_rect;
    SpriteRenderer m_spriteRenderer;

    void Cache()
    {
        m_cached = true;
        m_rect = GetComponent<UIRect>();
        m_spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// The alpha on its object; an object with neither a UIRect nor a SpriteRenderer reads 1 and
    /// ignores writes, as in NGUI.
    /// </summary>
    public float value
    {
        get
        {
            if (!m_cached)
            {
                Cache();
            }
            if (m_rect)
            {
                return m_rect.alpha;
            }
            if (m_spriteRenderer)
            {
                return m_spriteRenderer.color.a;
            }
            return 1f;
        }
        set
        {
            if (!m_cached)
            {
                Cache();
            }
            if (m_rect)
            {
                m_rect.alpha = value;
            }
            else if (m_spriteRenderer)
            {
                Color c = m_spriteRenderer.color;
                c.a = value;
                m_spriteRenderer.color = c;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}

/*
 * Plays a flip-book animation on a UISprite: every speed milliseconds it steps through spriteList,
 * sets the sprite name to prefix plus the entry and makes the sprite pixel-perfect. Auto mode
 * starts playing in Start, while Once and Loop wait for Play. Once stops after one pass; Loop
 * stops after LoopCount + 1 passes when LoopCount is positive, and otherwise Loop and Auto repeat
 * without end. Stop restores defaultSpriteName and, with isHide set, deactivates the object.
 */
using UnityEngine;

public class AutoNguiSpriteAnim : MonoBehaviour
{
    public bool isHide = false;
    public enum PlayMode
    {
        Once,   // 한번만
        Auto,   // 활성화시 자동 플레이
        Loop,   // 반복
    }

    public string prefix;
    public string[] spriteList;
    public float speed;
    public int currentIndex;
    private UISprite targetSprite;

    public string defaultSpriteName = string.Empty;

    public PlayMode m_playMode = PlayMode.Auto;
    public int LoopCount = -1;
    private int m_loopCount;

    private bool m_isPlaying = false;
    public bool IsPlaying
    {
        get { return m_isPlaying; }
    }

    private float m_currentTime;

    public void Start()
    {
        if (m_playMode == PlayMode.Auto)
        {
            m_isPlaying = true;
        }

        targetSprite = GetComponent<UISprite>();
        currentIndex = 0;
        if (defaultSpriteName == string.Empty && spriteList.Length > 0)
        {
            targetSprite.spriteName = prefix + spriteList[currentIndex];
        }
        else
        {
            targetSprite.spriteName = defaultSpriteName;
        }
        targetSprite.MakePixelPerfect();
    }

    public void Update()
    {
        if (m_isPlaying)
        {
            // m_currentTime starts at 0, so the first tick after playing begins changes the frame
            // at once; speed 100 then holds each later frame for 0.1 s.
            m_currentTime -= Time.deltaTime;
            if (m_currentTime < 0)
            {
                if (spriteList.Length > 0)
                {
                    currentIndex++;

                    if (spriteList.Length <= currentIndex)
                    {
                        currentIndex = 0;
                        m_loopCount++;

                        // Play resets m_loopCount to 0, so with LoopCount 2 the third wrap makes
                        // the count 3 and stops playback after three full passes.
                        if (m_playMode == PlayMode.Once ||
                            (LoopCount > 0 && m_playMode == PlayMode.Loop &&
                             m_loopCount > LoopCount))
                        {
                            Stop();
                            return;
                        }
                    }

                    targetSprite.spriteName = prefix + spriteList[currentIndex];
                    targetSprite.MakePixelPerfect();
                }

                m_currentTime = speed / 1000f;
            }
        }

    }

    public void Play()
    {
        // The first tick advances to frame 0, so it is shown first.
        currentIndex = -1;
        m_loopCount = 0;
        m_isPlaying = true;

        if (isHide)
        {
            gameObject.SetActive(true);
        }
    }

    public void Stop()
    {
        currentIndex = 0;
        m_loopCount = 0;
        m_isPlaying = false;

        if (defaultSpriteName != string.Empty)
        {
            targetSprite.spriteName = defaultSpriteName;
            targetSprite.MakePixelPerfect();
        }

        if (isHide)
        {
            gameObject.SetActive(false);
        }
    }
}

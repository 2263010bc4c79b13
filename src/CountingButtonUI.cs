using UnityEngine;

/// <summary>
/// Quantity picker: plus and minus taps step the count by one; holding plus or minus steps it
/// repeatedly with the loop sound playing until the release. Every change is sent to OnChange.
/// </summary>
public class CountingButtonUI : MonoBehaviour
{
    public UILabel m_countLabel = null;
    public int m_minCount = 0;
    public int m_maxCount = 99;
    public float m_holdDelay = 0.5f;
    public float m_holdInterval = 0.1f;
    public string m_loopSoundName = "counting";

    public System.Action<int> OnChange = null;
    public System.Action<string> OnPlayLoopSound = null;
    public System.Action OnStopLoopSound = null;

    private int m_count = 0;
    private int m_pressStep = 0;
    private int m_holdStep = 0;
    private float m_holdTime = 0f;

    public int Count
    {
        get { return m_count; }
    }

    public void Set(int value)
    {
        m_count = Mathf.Clamp(value, m_minCount, m_maxCount);
        if (m_countLabel)
        {
            m_countLabel.text = string.Format("{0}", m_count);
        }
    }

    /// <summary>
    /// The shop plays the loop sound.
    /// </summary>
    public void SetShopPopup(ShopPopup popup)
    {
        OnPlayLoopSound = popup.PlayLoopSound;
        OnStopLoopSound = popup.StopLoopSound;
    }

    public void onClickPlus()
    {
        step(1);
    }

    public void onClickMinus()
    {
        step(-1);
    }

    public void onPressPlus()
    {
        press(1);
    }

    public void onPressMinus()
    {
        press(-1);
    }

    public void onRelease()
    {
        if (IsInvoking("startHold"))
        {
            CancelInvoke("startHold");
        }
        if (m_holdStep != 0)
        {
            m_holdStep = 0;
            stopLoopSound();
        }
    }

    private void OnDisable()
    {
        onRelease();
    }

    private void press(int pressStep)
    {
        onRelease();
        m_pressStep = pressStep;
        // The hold starts stepping only after m_holdDelay; a short tap is a click alone.
        Invoke("startHold", m_holdDelay);
    }

    private void startHold()
    {
        m_holdStep = m_pressStep;
        m_holdTime = 0f;
        playLoopSound();
    }

    private void Update()
    {
        if (m_holdStep != 0)
        {
            m_holdTime += Time.deltaTime;
            if (m_holdTime >= m_holdInterval)
            {
                m_holdTime -= m_holdInterval;
                step(m_holdStep);
            }
        }
    }

    private void step(int delta)
    {
        int prev = m_count;
        Set(m_count + delta);
        if (m_count != prev && OnChange != null)
        {
            OnChange(m_count);
        }
    }

    private void playLoopSound()
    {
        if (OnPlayLoopSound != null)
        {
            OnPlayLoopSound(m_loopSoundName);
        }
    }

    private void stopLoopSound()
    {
        if (OnStopLoopSound != null)
        {
            OnStopLoopSound();
        }
    }
}

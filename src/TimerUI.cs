using UnityEngine;

/// <summary>
/// Countdown label: counts down by the frame time, either from a start value or through a
/// delegate that owns the remaining time, shows it in m_timerLabel and calls the finished
/// callback once when it reaches zero.
/// </summary>
public class TimerUI : MonoBehaviour
{
    public enum TextType
    {
        SS,
        MMSS,
    }

    /// <summary>
    /// Game follows the scaled frame time, Real the unscaled one.
    /// </summary>
    public enum Mode
    {
        Game,
        Real,
    }

    public UILabel m_timerLabel = null;

    private TextType m_textType = TextType.SS;
    private Mode m_mode = Mode.Game;
    private System.Func<float, long> m_timeDelegate = null;
    private System.Action m_finishedCallback = null;
    private float m_remainTime = 0f;
    private float m_interval = 0f;
    private float m_intervalTime = 0f;
    private bool m_isPlay = false;

    public bool isPlay
    {
        get { return m_isPlay; }
    }

    public void setTextType(TextType type)
    {
        m_textType = type;
    }

    public void SetMode(Mode mode)
    {
        m_mode = mode;
    }

    public void setFinishedCallback(System.Action callback)
    {
        m_finishedCallback = callback;
    }

    public void Reset()
    {
        m_isPlay = false;
        m_timeDelegate = null;
        m_remainTime = 0f;
        m_interval = 0f;
        m_intervalTime = 0f;
    }

    /// <summary>
    /// The delegate gets the frame time and returns the remaining seconds.
    /// </summary>
    public void startTimer(System.Func<float, long> timeDelegate)
    {
        m_timeDelegate = timeDelegate;
        m_interval = 0f;
        m_intervalTime = 0f;
        m_isPlay = true;
        showTime(m_timeDelegate(0f));
    }

    public void startTimer(float time)
    {
        startTimer(time, 0f);
    }

    /// <summary>
    /// Counts down from time; the label is rewritten every interval seconds (every frame for 0).
    /// </summary>
    public void startTimer(float time, float interval)
    {
        m_timeDelegate = null;
        m_remainTime = time;
        m_interval = interval;
        m_intervalTime = 0f;
        m_isPlay = true;
        showTime(remainSeconds());
    }

    public void stopTimer()
    {
        m_isPlay = false;
    }

    private void Update()
    {
        if (!m_isPlay)
        {
            return;
        }

        float dt = (m_mode == Mode.Real) ? Time.unscaledDeltaTime : Time.deltaTime;
        long remain;
        if (m_timeDelegate != null)
        {
            remain = m_timeDelegate(dt);
        }
        else
        {
            m_remainTime -= dt;
            remain = remainSeconds();
        }

        if (remain <= 0)
        {
            // Stopped before the callback, so the callback may start the timer again.
            m_isPlay = false;
            showTime(0);
            if (m_finishedCallback != null)
            {
                m_finishedCallback();
            }
            return;
        }

        m_intervalTime += dt;
        if (m_intervalTime >= m_interval)
        {
            m_intervalTime = (0f < m_interval) ? m_intervalTime % m_interval : 0f;
            showTime(remain);
        }
    }

    /// <summary>
    /// Whole seconds left, rounded up: 179.2 s shows as 180 and the timer ends at 0.
    /// </summary>
    private long remainSeconds()
    {
        return (long)System.Math.Ceiling(m_remainTime);
    }

    private void showTime(long seconds)
    {
        if (m_timerLabel)
        {
            if (m_textType == TextType.MMSS)
            {
                m_timerLabel.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
            }
            else
            {
                m_timerLabel.text = string.Format("{0}", seconds);
            }
        }
    }
}

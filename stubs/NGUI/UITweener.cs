// Stand-in for NGUI's UITweener: plays while enabled, moving its factor frame by frame over its duration, then calls its finished callbacks and disables itself.
using UnityEngine;
using System.Collections.Generic;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    List<EventDelegate.Callback> m_onFinished = new List<EventDelegate.Callback>();
    bool m_playing = false;
    float m_factor = 0f;
    bool m_forward = true;

    /// <summary>
    /// How far the tween is from its start (0) to its end (1).
    /// </summary>
    public float tweenFactor
    {
        get { return m_factor; }
        set { m_factor = Mathf.Clamp01(value); }
    }

    float amountPerDelta
    {
        get { return (duration > 0f) ? 1f / duration : 1000f; }
    }

    /// <summary>
    /// Applies the current value at once, unless Play already did this frame.
    /// </summary>
    protected virtual void Start()
    {
        if (!m_playing)
        {
            Update();
        }
    }

    protected virtual void OnDisable()
    {
        m_playing = false;
    }

    /// <summary>
    /// The first update after it is enabled only applies the current factor; later ones move it.
    /// </summary>
    protected void Update()
    {
        float delta = Time.deltaTime;
        if (!m_playing)
        {
            delta = 0f;
            m_playing = true;
        }

        m_factor += (m_forward ? amountPerDelta : -amountPerDelta) * delta;

        if (duration == 0f || (m_forward && m_factor >= 1f) || (!m_forward && m_factor <= 0f))
        {
            m_factor = Mathf.Clamp01(m_factor);
            OnUpdate(m_factor, true);
            enabled = false;

            // Callbacks added while these run are kept for the next finish.
            List<EventDelegate.Callback> callbacks = new List<EventDelegate.Callback>(m_onFinished);
            for (int i = 0; i < callbacks.Count; i++)
            {
                callbacks[i]();
            }
        }
        else
        {
            OnUpdate(m_factor, false);
        }
    }

    /// <summary>
    /// Adds a callback run each time the tween finishes; the same callback is added only once.
    /// </summary>
    public void AddOnFinished(EventDelegate.Callback del)
    {
        if (!m_onFinished.Contains(del))
        {
            m_onFinished.Add(del);
        }
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    /// <summary>
    /// Plays from where the tween is now towards its end (forward) or its start; a disabled tween
    /// is enabled again.
    /// </summary>
    public void Play(bool forward)
    {
        m_forward = forward;
        if (!enabled)
        {
            enabled = true;
            m_playing = false;
        }
        Update();
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}

using UnityEngine;

/// <summary>
/// Fades an audio source out over m_duration seconds, stops it, puts its volume back for the
/// next play and calls back.
/// </summary>
public class FadeOutSound : MonoBehaviour
{
    public float m_duration = 1f;

    private AudioSource m_source = null;
    private float m_startVolume = 0f;
    private float m_time = 0f;
    private System.Action m_finishedCallback = null;

    public void Play(AudioSource source, System.Action finishedCallback)
    {
        m_source = source;
        m_startVolume = source.volume;
        m_time = 0f;
        m_finishedCallback = finishedCallback;
    }

    private void Update()
    {
        if (m_source == null)
        {
            return;
        }

        m_time += Time.deltaTime;
        if (m_time < m_duration)
        {
            m_source.volume = m_startVolume * (1f - m_time / m_duration);
            return;
        }

        m_source.Stop();
        m_source.volume = m_startVolume;
        m_source = null;
        System.Action callback = m_finishedCallback;
        m_finishedCallback = null;
        if (callback != null)
        {
            callback();
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the effect sounds and the background music, following the music and sound settings.
/// Made on first use and kept across scenes. Clips load by name from Resources/Sound/{type}/{name}.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum SoundType
    {
        effect,
        bgm,
    }

    // Effect clip names (passed as ToString()).
    public enum effectSoundName
    {
        btn_main,
        use_item,
        use_doll,
        critical,
        making_ready,
    }

    // Music clip names (passed as ToString()).
    public enum bgmSoundName
    {
        bgm_title,
    }

    private static SoundManager m_instance;

    public static SoundManager instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject("SoundManager");
                DontDestroyOnLoad(go);
                m_instance = go.AddComponent<SoundManager>();
            }
            return m_instance;
        }
    }

    public AudioSource bgmSource;

    private AudioSource m_uiSource;
    // One source per effect name, so a looping effect can be stopped by its name.
    private Dictionary<string, AudioSource> m_effectSources = new Dictionary<string, AudioSource>();
    private Dictionary<string, AudioClip> m_clips = new Dictionary<string, AudioClip>();

    void Awake()
    {
        m_instance = this;
        if (bgmSource == null)
        {
            bgmSource = gameObject.AddComponent<AudioSource>();
        }
        m_uiSource = gameObject.AddComponent<AudioSource>();
    }

    private AudioClip loadClip(SoundType type, string name)
    {
        string path = string.Format("Sound/{0}/{1}", type, name);
        AudioClip clip;
        if (!m_clips.TryGetValue(path, out clip))
        {
            clip = Resources.Load<AudioClip>(path);
            m_clips.Add(path, clip);
        }
        return clip;
    }

    public void PlaySound(SoundType type, string name)
    {
        PlaySound(type, name, false);
    }

    public void PlaySound(SoundType type, string name, bool loop)
    {
        if (!PlayerPrefsManager.IsOnSFX())
        {
            return;
        }

        AudioSource source;
        if (!m_effectSources.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            m_effectSources.Add(name, source);
        }
        source.clip = loadClip(type, name);
        source.loop = loop;
        source.Play();
    }

    public void PlayUISound(SoundType type, string name)
    {
        if (!PlayerPrefsManager.IsOnSFX())
        {
            return;
        }

        m_uiSource.clip = loadClip(type, name);
        m_uiSource.loop = false;
        m_uiSource.Play();
    }

    public void StopSound(SoundType type, string name)
    {
        AudioSource source;
        if (m_effectSources.TryGetValue(name, out source))
        {
            source.Stop();
        }
    }

    /// <summary>
    /// Plays the music last set, unless it is already playing or the music is off.
    /// </summary>
    public void PlayBgm()
    {
        if (PlayerPrefsManager.IsOnMusic() && bgmSource.clip != null && !bgmSource.isPlaying)
        {
            bgmSource.Play();
        }
    }

    /// <summary>
    /// Sets the music (kept for when the music is turned on) and plays it if the music is on.
    /// </summary>
    public void PlayBgm(SoundType type, string name, float volume)
    {
        bgmSource.clip = loadClip(type, name);
        bgmSource.volume = volume;
        bgmSource.loop = true;
        if (PlayerPrefsManager.IsOnMusic())
        {
            bgmSource.Play();
        }
    }

    public void StopBgm()
    {
        bgmSource.Stop();
    }

    /// <summary>
    /// Applies the music and sound settings after a change: music off stops it, music on plays it
    /// again; sound off stops the effects still playing (a looping one).
    /// </summary>
    public void RefreshStatus()
    {
        if (PlayerPrefsManager.IsOnMusic())
        {
            PlayBgm();
        }
        else
        {
            StopBgm();
        }

        if (!PlayerPrefsManager.IsOnSFX())
        {
            foreach (AudioSource source in m_effectSources.Values)
            {
                source.Stop();
            }
            m_uiSource.Stop();
        }
    }
}

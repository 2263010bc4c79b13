/*
 * Plays the prologue as a chain of layers, followed by a closing animation and a move to the
 * lobby. Start picks the first layer and schedules next. Each shown layer schedules its hide, and
 * each hide moves on to m_layers at the current layer's Index, so Index acts as a one-based
 * position and the array must be in order. When the shown layer's Index reaches the array length,
 * the last tweens play and the music fades out. FinishedTweenHeight and FinishedLogoTweenAlpha are
 * called from outside; the first reveals the logo, and the second loads the Lobby scene one second
 * later behind the scene transition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class PrologueUI : MonoBehaviour
{
    public PrologueLayer[] m_layers = null;
    public TweenHeight[] m_lastTweenHeight = null;
    public FadeOutSound m_fadeOutSound = null;
    public TweenAlpha m_logoTweenAlpha = null;
    PrologueLayer m_selectLayer = null;

    void Start()
    {
        Invoke("playStartSound", 0.5f);
        m_selectLayer = m_layers[0];
        Invoke("next", 0.5f);
    }

    void playStartSound()
    {
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, "prologue_start");
    }


    public void FinishedTweenHeight()
    {
        SoundManager.instance.PlaySound(SoundManager.SoundType.effect, "prologue_sword");

        Debug.Log("FinishedTweenHeight");
        if (m_logoTweenAlpha)
        {
            m_logoTweenAlpha.gameObject.SetActive(true);
        }
    }

    public void FinishedLogoTweenAlpha()
    {
        Debug.Log("FinishedLogoTweenAlpha");
        Invoke("goLobby", 1.0f);
    }

    void goLobby()
    {
        // The Lobby scene loads inside the transition's callback, and the transition is hidden
        // after it.
        SceneTransitionManager.Instance.Show(SceneTransitionManager.Scene.Lobby, () =>
        {
            SceneManager.LoadScene("Lobby");
            SceneTransitionManager.Instance.Hide();
        }, null, false);
    }

    void playLastAnimation()
    {
        for (int i=0; i < m_lastTweenHeight.Length; ++i)
        {
            m_lastTweenHeight[i].PlayForward();
        }

        if (m_fadeOutSound)
        {
            m_fadeOutSound.Play(SoundManager.instance.bgmSource, () =>
            {
                Debug.Log("m_fadeOutSound finished");
            });
        }
    }

    void next()
    {
        if (m_selectLayer)
        {
            m_selectLayer.Show(() =>
            {
                // With 3 layers, an Index of 3 means the last layer is showing, so the closing
                // animation plays 0.5 s later instead of a hide.
                if (m_selectLayer.Index >= m_layers.Length)
                {
                    Debug.Log("Last");
                    Invoke("playLastAnimation", 0.5f);
                }
                else
                {
                    Invoke("selectLayerHide", 0.5f);
                }
            });
        }
    }

    void selectLayerHide()
    {
        m_selectLayer.Hide(() =>
        {
            // The next layer is m_layers[Index]; the layer with Index 1 leads to m_layers[1].
            if (m_selectLayer.Index < m_layers.Length)
            {
                m_selectLayer = m_layers[m_selectLayer.Index];
                Invoke("next", 0.5f);
            }
        });
    }
}

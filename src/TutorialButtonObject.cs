/*
 * Types a tutorial button's text through a typewriter, and when typing finishes stops the arrow's
 * alpha tween, makes the arrow solid white, then runs the caller's callback.
 */
using UnityEngine;
using System;

public class TutorialButtonObject : RHMonoBehaviour
{
    public Typewriter m_typewriter;
    public UISprite m_arrowSprite;
    public TweenAlpha m_tweenAlpha;

    public void Show()
    {
        cacheGameObject.SetActive(true);
    }

    public void Show(string text, System.Action finishedCallback)
    {
        // With no typewriter set, nothing is shown and finishedCallback never runs.
        if (m_typewriter)
        {
            m_typewriter.Show(text, delegate () {
                Finish();
                if (finishedCallback != null)
                {
                    finishedCallback();
                }
            });
        }
    }

    public void Finish()
    {
        if (m_tweenAlpha)
        {
            m_tweenAlpha.enabled = false;
        }

        if (m_arrowSprite)
        {
            m_arrowSprite.color = Color.white;
        }
    }
}

/*
 * Activates the bubble and types the text through the Typewriter, which is reset first;
 * finishedCallback goes only to the typewriter, so without one it is never called.
 */
using UnityEngine;
using System;

public class SpeechBubbleUI : RHMonoBehaviour
{
    public UILabel m_label = null;
    public Typewriter m_typewriter = null;
    public void Show(string text, Action finishedCallback)
    {
        cacheGameObject.SetActive(true);

        if (m_typewriter)
        {
            m_typewriter.Reset();
            m_typewriter.Show(text, finishedCallback);
        }
    }

    public void Hide()
    {
        cacheGameObject.SetActive(false);
    }
}

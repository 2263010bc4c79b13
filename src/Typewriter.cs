/*
 * Show starts typing from an empty label; Update then reveals a growing prefix each frame until
 * the whole text shows and calls back once. Reset stops without calling back.
 */
using UnityEngine;

/// <summary>
/// Types a text into the label on its object a few characters a frame, then calls back.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class Typewriter : MonoBehaviour
{
    /// <summary>
    /// At 30, half a second of frames shows 15 characters.
    /// </summary>
    public float charsPerSecond = 30f;

    private UILabel m_label = null;
    private string m_text = string.Empty;
    private float m_time = 0f;
    private bool m_isPlay = false;
    private System.Action m_finishedCallback = null;

    private UILabel label
    {
        get
        {
            if (m_label == null)
            {
                m_label = GetComponent<UILabel>();
            }
            return m_label;
        }
    }

    public void Reset()
    {
        m_isPlay = false;
        m_text = string.Empty;
        m_time = 0f;
        m_finishedCallback = null;
        label.text = string.Empty;
    }

    public void Show(string text, System.Action finishedCallback)
    {
        m_text = text;
        m_time = 0f;
        m_finishedCallback = finishedCallback;
        m_isPlay = true;
        label.text = string.Empty;
    }

    private void Update()
    {
        if (!m_isPlay)
        {
            return;
        }

        m_time += Time.deltaTime;
        // The cast truncates, so a partly elapsed character waits a frame, and Min caps the count
        // once time passes the text's length; an empty text finishes on the first frame.
        int count = Mathf.Min(m_text.Length, (int)(m_time * charsPerSecond));
        label.text = m_text.Substring(0, count);

        if (count == m_text.Length)
        {
            m_isPlay = false;
            // The callback is cleared before it runs, so a Show made inside it keeps its own
            // callback and playing state.
            System.Action callback = m_finishedCallback;
            m_finishedCallback = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}

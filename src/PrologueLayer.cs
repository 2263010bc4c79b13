/// <summary>
/// One page of the prologue: Show turns it on and plays its tween forward, Hide plays it back
/// and turns it off; each calls back when its tween ends. Index is the position of the next
/// page in PrologueUI.m_layers.
/// </summary>
public class PrologueLayer : RHMonoBehaviour
{
    public int Index;
    public UITweener m_tween = null;

    private System.Action m_finishedCallback = null;
    private bool m_isHiding = false;

    public void Show(System.Action finishedCallback)
    {
        m_isHiding = false;
        cacheGameObject.SetActive(true);
        play(finishedCallback);
    }

    public void Hide(System.Action finishedCallback)
    {
        m_isHiding = true;
        play(finishedCallback);
    }

    private void play(System.Action finishedCallback)
    {
        m_finishedCallback = finishedCallback;
        if (m_tween)
        {
            // NGUI keeps finish handlers and adds the same one only once; it reads the pending
            // callback.
            m_tween.AddOnFinished(onTweenFinished);
            if (m_isHiding)
            {
                m_tween.PlayReverse();
            }
            else
            {
                m_tween.PlayForward();
            }
        }
        else
        {
            onTweenFinished();
        }
    }

    private void onTweenFinished()
    {
        if (m_isHiding)
        {
            cacheGameObject.SetActive(false);
        }
        System.Action callback = m_finishedCallback;
        m_finishedCallback = null;
        if (callback != null)
        {
            callback();
        }
    }
}

using UnityEngine;

/// <summary>
/// Reward drop effects; the boom particle plays when a training unit falls and hides again
/// after m_boomDuration seconds.
/// </summary>
public class DropEffectManager : UI_Singleton<DropEffectManager>
{
    public GameObject m_boomParticle = null;
    public float m_boomDuration = 1f;

    public void ShowBoomParticle()
    {
        if (m_boomParticle)
        {
            // Turned off and on so a boom still playing starts over.
            m_boomParticle.SetActive(false);
            m_boomParticle.SetActive(true);
            CancelInvoke("hideBoomParticle");
            Invoke("hideBoomParticle", m_boomDuration);
        }
    }

    private void hideBoomParticle()
    {
        m_boomParticle.SetActive(false);
    }
}

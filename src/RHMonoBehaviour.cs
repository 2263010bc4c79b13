/*
 * Caches the GameObject and Transform on first read, so later reads skip the engine's lookups.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour that caches its GameObject and Transform.
/// </summary>
public class RHMonoBehaviour : MonoBehaviour
{
    private GameObject m_cacheGameObject;
    private Transform m_cacheTransform;

    public GameObject cacheGameObject
    {
        get
        {
            // Filled on the first read; every later read returns the cached reference.
            if (m_cacheGameObject == null)
                m_cacheGameObject = gameObject;
            return m_cacheGameObject;
        }
    }

    public Transform cacheTransform
    {
        get
        {
            if (m_cacheTransform == null)
                m_cacheTransform = transform;
            return m_cacheTransform;
        }
    }
}

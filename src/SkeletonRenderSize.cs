/*
 * Keeps a horizontal footprint (half width and centre offset) for a Spine skeleton and mirrors it
 * onto a trigger CircleCollider2D on the same object. SetInfo fills modelScale, modelHalfSize and
 * modelOffset, either from the skeleton renderer's bounds or back from an existing collider.
 * SetScale multiplies those stored values and pushes the offset and radius into the collider. The
 * left, right and center X properties add this offset to the cached transform's position.
 */
using UnityEngine;
using Spine.Unity;

public class SkeletonRenderSize : MonoBehaviour
{
    public Vector3 modelScale = Vector3.zero;
    public Vector2 modelOffset = Vector2.zero;
    public float modelHalfSize;

    private bool m_isflip = false;

    private CircleCollider2D m_collider;

    protected Transform m_cachedTransform;

    public float leftXPos
    {
        get { return cachedTransform.position.x + modelOffset.x - modelHalfSize; }
    }

    public float rightXPos
    {
        get { return cachedTransform.position.x + modelOffset.x + modelHalfSize; }
    }

    public float centerXPos
    {
        get { return cachedTransform.position.x + modelOffset.x; }
    }

    public Transform cachedTransform
    {
        get
        {
            if (m_cachedTransform == null)
            {
                m_cachedTransform = transform;
            }
            return m_cachedTransform;
        }
    }

    /// <summary>
    /// Width and height come from the renderer's world bounds, and the offset is the bounds centre
    /// minus the skeleton's position, lowered by 0.1. The collider is found or created only when
    /// none is cached yet, so later calls update the fields but leave the collider's offset and
    /// radius alone.
    /// </summary>
    public void SetInfo(SkeletonAnimation modelSkeleton)
    {
        modelScale.x = modelSkeleton.GetComponent<Renderer>().bounds.size.x;
        modelScale.y = modelSkeleton.GetComponent<Renderer>().bounds.size.y;
        modelScale.z = 1f;
        modelHalfSize = modelScale.x / 2f;

        modelOffset = modelSkeleton.GetComponent<Renderer>().bounds.center - modelSkeleton.transform.position;
        modelOffset.y -= 0.1f;
        if (m_collider == null)
        {
            m_collider = GetComponent<CircleCollider2D>();
            if (m_collider == null)
            {
                m_collider = this.gameObject.AddComponent<CircleCollider2D>();
                m_collider.isTrigger = true;
            }
            m_collider.offset = modelOffset;
            // Example: a bounds width of 2 gives a radius of 2 / 2 * 0.8 = 0.8.
            m_collider.radius = modelSkeleton.GetComponent<Renderer>().bounds.size.x / 2f * 0.8f;
        }
        
    }

    /// <summary>
    /// Reverses the radius formula above: a radius of 0.8 gives modelScale.x = 0.8 * 2 / 0.8 = 2
    /// and a half size of 1, while modelScale.y is left unchanged.
    /// </summary>
    public void SetInfo(CircleCollider2D collider)
    {
        modelScale.x = collider.radius * 2f / 0.8f;
        modelScale.z = 1f;
        modelHalfSize = modelScale.x / 2f;

        modelOffset = collider.offset;
    }

    public void SetScale(float scale,bool isFlip = false)
    {
        // Mirrors the offset when the flip changes.
        if (isFlip != m_isflip)
        {
            modelOffset.x *= -1f;
            m_isflip = isFlip;
        }
        
        modelScale = modelScale * scale;
        modelOffset = modelOffset * scale;
        modelHalfSize = modelScale.x / 2f;
        if (m_collider == null) 
        {
            m_collider = GetComponent<CircleCollider2D>();
        }
        if (m_collider != null)
        {
            m_collider.offset = modelOffset;
            m_collider.radius = modelHalfSize * 0.8f;
        }
    }
}

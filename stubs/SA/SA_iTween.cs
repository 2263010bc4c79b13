// Stand-in for Stan's Assets' copy of iTween: ShakePosition shakes the local position over the time, shrinking, then puts it back.
using UnityEngine;

namespace SA.Common.Animation
{
    public class SA_iTween : MonoBehaviour
    {
        private Vector3 m_origin;
        private Vector3 m_amount;
        private float m_time;
        private float m_elapsed;
        private float m_sign = 1f;

        public static void ShakePosition(GameObject target, Vector3 amount, float time)
        {
            // A shake already running keeps its origin and starts over.
            SA_iTween tween = target.GetComponent<SA_iTween>();
            if (!tween)
            {
                tween = target.AddComponent<SA_iTween>();
                tween.m_origin = target.transform.localPosition;
            }
            tween.m_amount = amount;
            tween.m_time = time;
            tween.m_elapsed = 0f;
        }

        private void Update()
        {
            m_elapsed += Time.deltaTime;
            if (m_time <= m_elapsed)
            {
                transform.localPosition = m_origin;
                Destroy(this);
                return;
            }

            // Swings to alternate sides, less each frame as the time runs out.
            m_sign = -m_sign;
            transform.localPosition = m_origin + m_amount * (m_sign * (1f - m_elapsed / m_time));
        }
    }
}

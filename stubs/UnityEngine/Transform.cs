// Stand-in for UnityEngine.Transform: parent and children, local and world position and scale (no rotation).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition = Vector3.zero;
        internal Vector3 m_localScale = Vector3.one;

        /// <summary>
        /// Setting it, the object keeps its world position and scale. Moving under an inactive (or
        /// active) parent disables (or wakes) its scripts.
        /// </summary>
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 worldPosition = position;
                Vector3 worldScale = LossyScale();
                if (m_parent is not null)
                    m_parent.m_children.Remove(this);
                m_parent = value;
                if (value is not null)
                    value.m_children.Add(this);
                position = worldPosition;
                m_localScale = value is null ? worldScale : Divide(worldScale, value.LossyScale());
                Engine.SyncTree(m_gameObject);
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 position
        {
            get
            {
                if (m_parent is null)
                    return m_localPosition;
                // World position here adds only the parent's scaled offset, while Unity also turns
                // the offset by each parent's rotation, which this stub does not have.
                return m_parent.position + Multiply(m_parent.LossyScale(), m_localPosition);
            }
            set
            {
                if (m_parent is null)
                    m_localPosition = value;
                else
                    m_localPosition = Divide(value - m_parent.position, m_parent.LossyScale());
            }
        }

        private Vector3 LossyScale()
        {
            if (m_parent is null)
                return m_localScale;
            return Multiply(m_parent.LossyScale(), m_localScale);
        }

        private static Vector3 Multiply(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }
    }
}

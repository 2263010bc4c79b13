// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject; a Behaviour can be enabled and disabled.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.m_transform; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public class Behaviour : Component
    {
        [SerializeField]
        internal bool m_enabled = true;

        /// <summary>
        /// Enabling a script on an active object calls its OnEnable, disabling it its OnDisable.
        /// </summary>
        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                if (this is MonoBehaviour mb)
                    Engine.Sync(mb);
            }
        }
    }
}

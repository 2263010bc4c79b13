// Stand-in for Stan's Assets' SA.Common.Pattern.Singleton: a MonoBehaviour found in the scene or made on a new object, kept across scenes.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T m_instance = null;

        public static T Instance
        {
            get
            {
                // A destroyed instance compares equal to null, so a new one is found or made.
                if (m_instance == null)
                {
                    m_instance = FindObjectOfType(typeof(T)) as T;
                    if (m_instance == null)
                    {
                        m_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                    DontDestroyOnLoad(m_instance.gameObject);
                }

                return m_instance;
            }
        }
    }
}

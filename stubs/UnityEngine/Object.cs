// Stand-in for UnityEngine.Object: a name, Unity's null for destroyed objects, Destroy, Instantiate and the Find calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool m_destroyed;

        /// <summary>
        /// A component shares the name of its GameObject, as in Unity.
        /// </summary>
        public string name
        {
            get
            {
                if (this is Component c)
                    return c.m_gameObject.m_name;
                return m_name;
            }
            set
            {
                if (this is Component c)
                    c.m_gameObject.m_name = value;
                else
                    m_name = value;
            }
        }

        // Unity's comparison: a destroyed object equals null, otherwise objects are equal only to themselves.
        private static bool CompareBaseObjects(Object x, Object y)
        {
            if (x is null && y is null)
                return true;
            if (y is null)
                return x.m_destroyed;
            if (x is null)
                return y.m_destroyed;
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !CompareBaseObjects(exists, null);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return CompareBaseObjects(this, other as Object);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Marks the object for destruction at the end of the frame: the current frame when called
        /// during Host.Step, else the next Step's. Until then it is still alive.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.m_destroyed || Engine.pendingDestroy.Contains(obj))
                return;
            Engine.pendingDestroy.Add(obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }

        /// <summary>
        /// Keeps the object's root GameObject alive over scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (target is Component c)
                go = c.m_gameObject;
            if (go is not null)
                go.m_dontDestroyOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Serializer.Instantiate(original);
        }

        /// <summary>
        /// The first live component of the type (or GameObject) on an active object, in creation order.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            Object[] found = FindObjectsOfType(type);
            return found.Length > 0 ? found[0] : null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.m_dying || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.m_components)
                {
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                        found.Add(c);
                }
            }
            return found.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] found = FindObjectsOfType(typeof(T));
            T[] result = new T[found.Length];
            for (int i = 0; i < found.Length; i++)
                result[i] = (T)found[i];
            return result;
        }
    }
}

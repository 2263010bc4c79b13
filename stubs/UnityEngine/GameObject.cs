// Stand-in for UnityEngine.GameObject: a named node holding a Transform and components; activation drives the lifecycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_isAsset;
        internal bool m_dying;
        internal bool m_dontDestroyOnLoad;

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>
        /// A new object is live in the scene, unless it is made while a prefab is built (Host.RegisterPrefab).
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            m_isAsset = Engine.assetBuild > 0;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!m_isAsset)
                Engine.objects.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = m_transform.m_parent;
                return m_activeSelf && (parent is null || parent.m_gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
                return;
            m_activeSelf = value;
            Engine.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds the components named by [RequireComponent] first, then the component; it wakes at
        /// once when the object is active (unless a scene or a clone is being built).
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in require.m_types)
                {
                    if (GetComponent(required) is null)
                        AddComponent(required);
                }
            }
            Component component = AddComponentRaw(componentType);
            Serializer.FillEmpty(component);
            if (component is MonoBehaviour mb)
                Engine.Sync(mb);
            return component;
        }

        internal Component AddComponentRaw(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_gameObject = this;
            m_components.Add(component);
            if (!m_isAsset && component is MonoBehaviour mb)
                Engine.behaviours.Add(mb);
            return component;
        }

        /// <summary>
        /// Unlike Unity, which throws ArgumentException when T is neither a Component nor an
        /// interface, this stub accepts any T and returns default(T) when nothing matches, so
        /// GetComponent&lt;int&gt;() gives 0.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (c is T found && !c.m_destroyed)
                    return found;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                    return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            foreach (Component c in m_components)
            {
                if (c is T item && !c.m_destroyed)
                    found.Add(item);
            }
            foreach (Transform child in m_transform.m_children)
                child.m_gameObject.Collect(found, includeInactive);
        }

        /// <summary>
        /// Calls the method on every script of this object, whatever its access; an inactive object
        /// gets no message.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in m_components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_destroyed)
                        received |= Engine.Send(mb, methodName);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}

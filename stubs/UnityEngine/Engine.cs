// Stand-in for Unity's native player loop: keeps the live objects and calls the scripts' messages as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Invocation
        {
            internal readonly MonoBehaviour target;
            internal readonly string method;
            internal readonly float time;

            internal Invocation(MonoBehaviour target, string method, float time)
            {
                this.target = target;
                this.method = method;
                this.time = time;
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        // While above 0 (a scene or a clone is being built) scripts do not wake; they wake together at the end.
        internal static int suspend;
        // While above 0 (a prefab is being built) new GameObjects are assets: never live, never woken.
        internal static int assetBuild;
        internal static bool inFrame;
        private static bool s_inEndOfFrame;

        private static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();

        // Methods of that name (none or one parameter) from the script's class up to MonoBehaviour, the most derived first.
        private static MethodInfo[] Methods(Type type, string name)
        {
            if (!s_methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                            list.Add(m);
                    }
                }
                found = list.ToArray();
                s_methods[(type, name)] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls the script's method of that name: with the value when it takes one, else without.
        /// Returns whether the script has such a method. An exception is logged, as Unity does.
        /// </summary>
        internal static bool Send(MonoBehaviour target, string name, object value = null, bool hasValue = false)
        {
            MethodInfo[] methods = Methods(target.GetType(), name);
            MethodInfo chosen = null;
            object[] args = null;
            if (hasValue)
            {
                foreach (MethodInfo m in methods)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                    {
                        chosen = m;
                        args = new object[] { value };
                        break;
                    }
                }
            }
            if (chosen == null)
                chosen = Array.Find(methods, m => m.GetParameters().Length == 0);
            if (chosen == null)
                return false;
            try
            {
                object result = chosen.Invoke(target, args);
                if (result is IEnumerator routine && name == "Start")
                    target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>
        /// Brings a script to the state its object asks for: Awake the first time the object is
        /// active in the hierarchy, OnEnable when it starts running, OnDisable when it stops.
        /// </summary>
        internal static void Sync(MonoBehaviour mb)
        {
            GameObject go = mb.m_gameObject;
            if (suspend > 0 || mb.m_destroyed || go.m_isAsset || go.m_dying)
                return;
            if (go.activeInHierarchy && !mb.m_awoken)
            {
                mb.m_awoken = true;
                Send(mb, "Awake");
            }
            bool active = go.activeInHierarchy;
            bool run = active && mb.m_enabled && mb.m_awoken && !mb.m_destroyed && !go.m_dying;
            if (run && !mb.m_running)
            {
                mb.m_running = true;
                Send(mb, "OnEnable");
            }
            else if (!run)
            {
                Disable(mb);
            }
            if (!active)
                StopCoroutines(mb);
        }

        internal static void SyncTree(GameObject go)
        {
            if (suspend > 0 || go.m_isAsset)
                return;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    Sync(mb);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                SyncTree(child.m_gameObject);
        }

        internal static void EndSuspend()
        {
            suspend--;
            if (suspend > 0)
                return;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.m_transform.m_parent is null && !go.m_destroyed)
                    SyncTree(go);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
                return;
            if (obj is GameObject go)
            {
                MarkDying(go);
                DisableTree(go);
                DestroyTree(go);
                if (go.m_transform.m_parent is not null)
                    go.m_transform.m_parent.m_children.Remove(go.m_transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                    Disable(mb);
                Kill(c);
                c.m_gameObject.m_components.Remove(c);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        private static void MarkDying(GameObject go)
        {
            go.m_dying = true;
            foreach (Transform child in go.m_transform.m_children)
                MarkDying(child.m_gameObject);
        }

        private static void DisableTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                    Disable(mb);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
                DisableTree(child.m_gameObject);
        }

        // OnDisable for a running script.
        private static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_running)
                return;
            mb.m_running = false;
            Send(mb, "OnDisable");
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                Kill(c);
            foreach (Transform child in go.m_transform.m_children.ToArray())
                DestroyTree(child.m_gameObject);
            go.m_destroyed = true;
            objects.Remove(go);
        }

        // OnDestroy for a script that woke; then the component is gone with its invokes and coroutines.
        private static void Kill(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.m_awoken)
                    Send(mb, "OnDestroy");
                Forget(mb);
            }
            c.m_destroyed = true;
        }

        // The script leaves the frame loop: no more Updates, invokes or coroutines.
        internal static void Forget(MonoBehaviour mb)
        {
            behaviours.Remove(mb);
            invokes.RemoveAll(i => ReferenceEquals(i.target, mb));
            StopCoroutines(mb);
        }

        internal static void ProcessDestroy()
        {
            while (pendingDestroy.Count > 0)
            {
                Object obj = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void Advance(Coroutine co)
        {
            object yielded;
            try
            {
                if (!co.m_routine.MoveNext())
                {
                    Finish(co);
                    return;
                }
                yielded = co.m_routine.Current;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish(co);
                return;
            }
            if (yielded is WaitForSeconds wait)
            {
                co.m_wait = Coroutine.Wait.Seconds;
                co.m_time = Time.time + wait.m_seconds;
            }
            else if (yielded is WaitForEndOfFrame)
            {
                co.m_wait = Coroutine.Wait.EndOfFrame;
                co.m_frame = inFrame && !s_inEndOfFrame ? Time.frameCount : Time.frameCount + 1;
            }
            else if (yielded is Coroutine other)
            {
                co.m_wait = Coroutine.Wait.Routine;
                co.m_other = other;
            }
            else if (yielded is IEnumerator nested && co.m_owner.StartCoroutine(nested) is Coroutine started)
            {
                co.m_wait = Coroutine.Wait.Routine;
                co.m_other = started;
            }
            else
            {
                co.m_wait = Coroutine.Wait.Frame;
                co.m_frame = Time.frameCount + 1;
            }
        }

        internal static void Finish(Coroutine co)
        {
            co.m_done = true;
            coroutines.Remove(co);
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (ReferenceEquals(co.m_owner, mb))
                    Finish(co);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.m_done)
                    continue;
                bool due;
                switch (co.m_wait)
                {
                    case Coroutine.Wait.EndOfFrame:
                        due = endOfFrame && co.m_frame <= Time.frameCount;
                        break;
                    case Coroutine.Wait.Seconds:
                        due = !endOfFrame && co.m_time <= Time.time;
                        break;
                    case Coroutine.Wait.Routine:
                        due = !endOfFrame && co.m_other.m_done;
                        break;
                    default:
                        due = !endOfFrame && co.m_frame <= Time.frameCount;
                        break;
                }
                if (due)
                    Advance(co);
            }
        }

        private static void RunInvokes()
        {
            foreach (Invocation inv in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToArray())
            {
                // An earlier call may have cancelled it.
                if (!invokes.Remove(inv))
                    continue;
                if (!Send(inv.target, inv.method))
                    Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }

        /// <summary>
        /// One frame: pending Starts, Update, due Invokes and coroutines, LateUpdate, end-of-frame
        /// coroutines, pending destruction, pending scene load.
        /// </summary>
        internal static void Step()
        {
            // Unlike Unity's player loop, Step runs no FixedUpdate, physics, animation or
            // rendering stage and never sends OnGUI; only the stages in its summary happen.
            inFrame = true;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.m_running && !mb.m_started)
                {
                    mb.m_started = true;
                    Send(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.m_running && mb.m_started)
                    Send(mb, "Update");
            }
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.m_running && mb.m_started)
                    Send(mb, "LateUpdate");
            }
            s_inEndOfFrame = true;
            RunCoroutines(true);
            s_inEndOfFrame = false;
            ProcessDestroy();
            SceneManagement.SceneManager.LoadPending();
            inFrame = false;
        }

        /// <summary>
        /// Sends OnApplicationPause or OnApplicationQuit to every woken script on an active object.
        /// </summary>
        internal static void SendToAll(string name, object value, bool hasValue)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.m_awoken && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
                    Send(mb, name, value, hasValue);
            }
        }

        /// <summary>
        /// Destroys every live object at once (OnDisable, OnDestroy) and drops all scheduled work.
        /// </summary>
        internal static void Reset()
        {
            suspend = 0;
            assetBuild = 0;
            inFrame = false;
            s_inEndOfFrame = false;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.m_transform.m_parent is null)
                    DestroyNow(go);
            }
            // Objects made by OnDestroy handlers are dropped without messages.
            foreach (GameObject go in objects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components)
                    c.m_destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
        }
    }
}

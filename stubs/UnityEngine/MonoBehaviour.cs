// Stand-in for UnityEngine.MonoBehaviour and its yield instructions: Invoke and coroutines run by Host.Step.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A script. Its messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
    /// OnApplicationPause, OnApplicationQuit) are found by name whatever their access, as Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_running;
        internal bool m_started;

        /// <summary>
        /// Calls the method after time seconds of game time, in the frame where that time is reached
        /// (after Update). It still runs when the script is disabled.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time));
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Exists(i => ReferenceEquals(i.target, this) && i.method == methodName);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
        }

        /// <summary>
        /// Runs the routine up to its first yield now, then on later frames: null waits a frame,
        /// WaitForSeconds game time, WaitForEndOfFrame the end of the frame, a Coroutine its end.
        /// A coroutine cannot start on an inactive object, and deactivating the object stops it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            Engine.Advance(coroutine);
            return coroutine;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait
        {
            Frame,
            Seconds,
            EndOfFrame,
            Routine,
        }

        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal bool m_done;
        internal Wait m_wait;
        internal int m_frame;
        internal float m_time;
        internal Coroutine m_other;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// An engine operation; the stand-in's operations are done when they return.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
    }
}

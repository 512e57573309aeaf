// Stand-in for the game engine's MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        internal Hooks hooks;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (m_gameObject == null || !m_gameObject.activeInHierarchy)
            {
                EngineHost.Log.WriteLine("error: Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            EngineHost.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(IEnumerator routine) { EngineHost.StopRoutines(this, routine); }
        public void StopAllCoroutines() { EngineHost.StopRoutines(this, null); }

        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal bool done, atEndOfFrame;
        internal Coroutine waiter;
        int minFrame, eofFrame;
        double resumeAt;
        object wait;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready(bool endOfFrame)
        {
            if (done || atEndOfFrame != endOfFrame) return false;
            if (endOfFrame) return Time.frameCount >= eofFrame;
            if (Time.frameCount < minFrame || EngineHost.now + 1e-5 < resumeAt) return false;
            var c = wait as Coroutine;
            if (c != null) return c.done;
            var a = wait as AsyncOperation;
            if (a != null) return a.isDone;
            var y = wait as CustomYieldInstruction;
            return y == null || !y.keepWaiting;
        }

        internal void Step()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                EngineHost.Report(e);
                more = false;
            }
            if (done) return;
            if (!more)
            {
                done = true;
                if (waiter != null && !waiter.done && waiter.wait == this) waiter.Step();
                return;
            }
            object y = routine.Current;
            wait = null;
            resumeAt = 0;
            atEndOfFrame = false;
            minFrame = Time.frameCount + 1;
            if (y is WaitForSeconds) resumeAt = EngineHost.now + ((WaitForSeconds)y).seconds;
            else if (y is WaitForEndOfFrame)
            {
                atEndOfFrame = true;
                eofFrame = EngineHost.inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
            }
            else if (y is Coroutine) { wait = y; ((Coroutine)y).waiter = this; }
            else if (y is AsyncOperation || y is CustomYieldInstruction) wait = y;
            else if (y is IEnumerator)
            {
                var c = owner.StartCoroutine((IEnumerator)y);
                wait = c;
                if (c != null) c.waiter = this;
            }
        }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        bool m_allow = true;

        public bool isDone { get; private set; }
        public float progress { get; private set; }

        public bool allowSceneActivation
        {
            get { return m_allow; }
            set { m_allow = value; }
        }

        /// <summary>
        /// On the first call progress jumps straight to 0.9, and once activation is allowed a
        /// single call finishes the load, unlike Unity, where progress rises over several frames as
        /// the scene loads.
        /// </summary>
        internal void Advance()
        {
            if (isDone) return;
            if (progress < 0.9f) progress = 0.9f;
            if (!m_allow) return;
            progress = 1f;
            isDone = true;
            SceneManagement.SceneManager.Request(sceneName);
        }
    }
}

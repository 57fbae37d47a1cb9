// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds (scaled
// game time), WaitForSecondsRealtime (unscaled), WaitWhile and
// AsyncOperation. Engine.StepCoroutine resumes them once a frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, stopped;
        private object waitingFor;
        private float waitUntil;
        private int resumeFrame = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal void Wait(object y)
        {
            waitingFor = y;
            resumeFrame = Time.frameCount + 1;
            if (y is WaitForSeconds ws) waitUntil = Time.time + ws.seconds;
            else if (y is WaitForSecondsRealtime wr) waitUntil = Time.unscaledTime + wr.waitTime;
        }

        /// <summary>True when what the coroutine waits for is over.</summary>
        internal bool Ready()
        {
            object y = waitingFor;
            if (resumeFrame < 0) return true;
            if (Time.frameCount < resumeFrame && !(y is Coroutine) && !(y is AsyncOperation)) return false;
            switch (y)
            {
                case WaitForSeconds _: return Time.time + 1e-4f >= waitUntil;
                case WaitForSecondsRealtime _: return Time.unscaledTime + 1e-4f >= waitUntil;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine c: return c.done || c.stopped;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        /// <summary>
        /// This stub always returns false, while Unity's returns true until the real time has
        /// passed. Coroutine.Ready times this wait itself.
        /// </summary>
        public override bool keepWaiting => false;
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }

        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; private set; }
        public float progress => isDone ? 1f : 0.9f;
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            completed?.Invoke(this);
        }
    }
}

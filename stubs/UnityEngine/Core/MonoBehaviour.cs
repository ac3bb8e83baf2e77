// Stand-in for Unity's MonoBehaviour, coroutines, yield instructions and Time (see README).
// Messages (Awake, Start, Update, ...) are found by name and called by PlayerLoop.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;
        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartRoutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) =>
            PlayerLoop.StartRoutine(this, (IEnumerator)PlayerLoop.Send(this, methodName), methodName);
        // only stops coroutines started by name, as in Unity
        public void StopCoroutine(string methodName) => PlayerLoop.StopRoutines(c => c.owner == this && c.method == methodName);
        public void StopAllCoroutines() => PlayerLoop.StopRoutines(c => c.owner == this);
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // A coroutine waits while keepWaiting is true.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    // A coroutine waits until isDone.
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone => true;
        public virtual float progress => 1f;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;   // what the innermost routine yielded last
        internal int frame;     // the frame it yielded in
        internal double until;  // for WaitForSeconds
        internal bool done;
        internal bool failed;   // ended by an exception: a routine waiting on it never resumes (as in Unity)
    }

    public static class Time
    {
        internal const float Step = 1f / 60;
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime => Step * timeScale;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = Step;
        public static int frameCount { get; internal set; }
    }
}

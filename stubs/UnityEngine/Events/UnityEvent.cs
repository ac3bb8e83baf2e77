// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction) (see README).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners added at run time; a copy (Instantiate) starts without them, as in Unity.
    public abstract class UnityEventBase : ICloneable
    {
        List<Delegate> calls = new List<Delegate>();
        protected void Add(Delegate call) { if (call != null) calls.Add(call); }
        protected void Remove(Delegate call) { calls.Remove(call); }
        protected Delegate[] Calls => calls.ToArray();
        public void RemoveAllListeners() { calls.Clear(); }
        public object Clone() { var c = (UnityEventBase)MemberwiseClone(); c.calls = new List<Delegate>(); return c; }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (UnityAction a in Calls) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Calls) a(arg0); }
    }
}

// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction) (see README).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Listeners added at run time; a copy (Instantiate) starts without them, as in Unity; inspector calls run first.
    public abstract class UnityEventBase : ICloneable
    {
        List<Delegate> calls = new List<Delegate>();
        protected void Add(Delegate call) { if (call != null) calls.Add(call); }
        /// <summary>
        /// Only the first equal delegate is removed here; Unity's RemoveListener removes every
        /// runtime call with the same target and method.
        /// </summary>
        protected void Remove(Delegate call) { calls.Remove(call); }
        protected Delegate[] Calls => calls.ToArray();
        public object Clone() { var c = (UnityEventBase)MemberwiseClone(); c.calls = new List<Delegate>(); return c; }
        // Calls set in the inspector (a prefab's view file): kept by a copy, their targets mapped to the copy's objects
        internal List<(Object target, MethodInfo method, object[] args)> persistent = new List<(Object, MethodInfo, object[])>();
        internal object Clone(Func<Object, Object> map)
        {
            var c = (UnityEventBase)Clone();
            c.persistent = persistent.ConvertAll(p => (map(p.target), p.method, p.args));
            return c;
        }
        protected void InvokePersistent() { foreach (var p in persistent.ToArray()) p.method.Invoke(p.target, BindingFlags.DoNotWrapExceptions, null, p.args, null); }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { InvokePersistent(); foreach (UnityAction a in Calls) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { InvokePersistent(); foreach (UnityAction<T0> a in Calls) a(arg0); }
    }
}

// Stand-in for UnityEngine.Events: UnityEvent and UnityEvent<T> with runtime listeners and persistent
// calls (a target, a public method's name, at most one fixed argument), called by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        class PersistentCall { public Object target; public string method; public object argument; }

        List<PersistentCall> persistentCalls = new List<PersistentCall>();
        protected List<Delegate> listeners = new List<Delegate>();

        /// <summary>A persistent call, as the inspector makes one (the host wires scenes with it).</summary>
        public void AddPersistentListener(Object target, string method, object argument = null)
        {
            persistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        internal UnityEventBase CloneWith(Func<Object, Object> remap)
        {
            UnityEventBase e = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (PersistentCall p in persistentCalls) e.AddPersistentListener(remap(p.target), p.method, p.argument);
            return e;
        }

        /// <summary>Persistent calls, then runtime listeners; an exception is logged, as Unity logs it, and ends the invoke.</summary>
        protected void InvokeAll(object[] dynamicArgs)
        {
            try
            {
                foreach (PersistentCall p in persistentCalls.ToList())
                {
                    if (!p.target) continue;
                    object[] args = p.argument != null ? new[] { p.argument } : dynamicArgs;
                    MethodInfo m = p.target.GetType().GetMethods().FirstOrDefault(x => x.Name == p.method && x.GetParameters().Length == args.Length)
                        ?? p.target.GetType().GetMethods().First(x => x.Name == p.method && x.GetParameters().Length == 0);
                    m.Invoke(p.target, m.GetParameters().Length == 0 ? null : args);
                }
                foreach (Delegate d in listeners.ToList()) d.DynamicInvoke(dynamicArgs);
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { InvokeAll(new object[0]); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void Invoke(T0 arg0) { InvokeAll(new object[] { arg0 }); }
    }
}

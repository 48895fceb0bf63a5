// Stand-in for UnityEngine.Events: events with the listeners wired in a scene (persistent, copied by Instantiate) and those added at run time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public sealed class PersistentCall
    {
        public Object Target;
        public MethodInfo Method;
        public object[] Arguments;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] List<Delegate> _runtimeCalls = new List<Delegate>();

        /// <summary>Wires a listener as a scene or prefab does in the inspector: to a method of an object, with fixed arguments or the event's own.</summary>
        public void AddPersistentListener(Delegate call, params object[] arguments)
        {
            if (!(call.Target is Object target)) throw new ArgumentException("A persistent listener must be a method of a UnityEngine.Object.");
            m_PersistentCalls.Add(new PersistentCall { Target = target, Method = call.Method, Arguments = arguments });
        }

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }
        public void RemoveAllListeners() { Runtime.Clear(); }

        List<Delegate> Runtime { get { return _runtimeCalls ?? (_runtimeCalls = new List<Delegate>()); } }
        protected void Add(Delegate call) { Runtime.Add(call); }
        /// <summary>
        /// Here List.Remove drops only the first equal delegate, so a listener added twice still
        /// runs once after one RemoveListener, while Unity's RemoveListener removes every runtime
        /// call with the same target and method.
        /// </summary>
        protected void Remove(Delegate call) { Runtime.Remove(call); }

        protected void InvokeAll(params object[] args)
        {
            foreach (var call in m_PersistentCalls.ToList())
            {
                if (call.Target == null) continue;
                var arguments = call.Arguments.Length > 0 ? call.Arguments : args.Take(call.Method.GetParameters().Length).ToArray();
                Unwrapped(() => call.Method.Invoke(call.Target, arguments));
            }
            foreach (var call in Runtime.ToList()) Unwrapped(() => call.DynamicInvoke(args));
        }

        static void Unwrapped(Action invoke)
        {
            try { invoke(); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { InvokeAll(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { InvokeAll(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { InvokeAll(arg0, arg1); }
    }
}

// Stand-in for Unity's UI (UnityEngine.UI / EventSystems / Events): UnityEvent, UnityAction and the persistent (prefab-bound) calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // A call bound in a prefab file: method `methodName` on `target`, given the event's arguments,
    // or `argument` (converted to the method's one parameter) when set.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public string argument;

        internal void Invoke(object[] args)
        {
            if (target == null) return;
            foreach (var m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name != methodName) continue;
                var ps = m.GetParameters();
                if (argument != null && ps.Length == 1)
                {
                    Type pt = ps[0].ParameterType;
                    m.Invoke(target, new[] { pt.IsEnum ? Enum.Parse(pt, argument) : Convert.ChangeType(argument, pt, System.Globalization.CultureInfo.InvariantCulture) });
                    return;
                }
                // As in Unity, a call bound to a parameterless method runs, ignoring the event's arguments.
                if (argument == null && (ps.Length == args.Length || ps.Length == 0))
                {
                    m.Invoke(target, ps.Length == 0 ? new object[0] : args);
                    return;
                }
            }
            Debug.LogError("UnityEvent: no method " + methodName + " on " + target);
        }
    }

    public abstract class UnityEventBase
    {
        public List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        public int GetPersistentEventCount() { return m_PersistentCalls.Count; }

        protected void InvokePersistent(params object[] args)
        {
            foreach (var c in m_PersistentCalls.ToArray()) c.Invoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        /// <summary>
        /// Only the first equal listener is removed here, and the same holds for the one- and
        /// two-argument events; Unity removes every added call with the same target and method.
        /// </summary>
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
        public void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke()
        {
            InvokePersistent();
            foreach (var c in m_Calls.ToArray()) c();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
        public void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (var c in m_Calls.ToArray()) c(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0, T1>> m_Calls = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) { m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { m_Calls.Remove(call); }
        public void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0, T1 arg1)
        {
            InvokePersistent(arg0, arg1);
            foreach (var c in m_Calls.ToArray()) c(arg0, arg1);
        }
    }
}

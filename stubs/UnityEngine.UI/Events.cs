// Stand-in for UnityEngine.Events: UnityEvent with runtime listeners and persistent (serialized) calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // A call wired as the scene or a prefab would: target and public method name, optionally a fixed argument.
    // Being serialized data, Instantiate copies it and points the target at the copy.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public bool hasArgument;
        public Object objectArgument;
        public string stringArgument;

        internal void Invoke(object[] args)
        {
            if (target == null) return;
            if (hasArgument) args = new object[] { objectArgument != null ? objectArgument : stringArgument };
            var ms = target.GetType().GetMethods().Where(m => m.Name == methodName).ToList();
            var method = ms.FirstOrDefault(m => m.GetParameters().Length == args.Length) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (method == null) throw new MissingMethodException(target.GetType().Name, methodName);
            method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        [NonSerialized] List<Delegate> runtime;
        List<Delegate> Runtime => runtime ??= new List<Delegate>();

        // Non-Unity hook (the editor's UnityEventTools.AddPersistentListener): argument is an Object or a string.
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            (m_PersistentCalls ??= new List<PersistentCall>()).Add(new PersistentCall
            {
                target = target, methodName = methodName, hasArgument = argument != null,
                objectArgument = argument as Object, stringArgument = argument as string
            });
        }
        public void RemoveAllListeners() => Runtime.Clear();
        protected void Add(Delegate d) => Runtime.Add(d);
        protected void Remove(Delegate d) => Runtime.Remove(d);
        protected void Call(object[] args, Action<Delegate> call)
        {
            foreach (var p in m_PersistentCalls?.ToList() ?? new List<PersistentCall>()) p.Invoke(args);
            foreach (var d in Runtime.ToList()) call(d);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() => Call(new object[0], d => ((UnityAction)d)());
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) => Call(new object[] { arg0 }, d => ((UnityAction<T0>)d)(arg0));
    }
}

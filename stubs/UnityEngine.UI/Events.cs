// Stand-in for UnityEngine.Events: UnityEvent with persistent (serialized) calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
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

        // Non-Unity hook (the editor's UnityEventTools.AddPersistentListener): argument is an Object or a string.
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            (m_PersistentCalls ??= new List<PersistentCall>()).Add(new PersistentCall
            {
                target = target, methodName = methodName, hasArgument = argument != null,
                objectArgument = argument as Object, stringArgument = argument as string
            });
        }
        protected void Call(object[] args)
        {
            foreach (var p in m_PersistentCalls?.ToList() ?? new List<PersistentCall>()) p.Invoke(args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void Invoke() => Call(new object[0]);
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0) => Call(new object[] { arg0 });
    }
}

// Stand-in for Zenject's container (Extenject 5 API): bindings by type and Id, injection into constructors,
// fields, properties and [Inject] methods, factories (plain or from a new prefab), signals and installers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// This stub keeps only Id, while Zenject's InjectAttribute also has Optional and Source.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property)]
    public class InjectAttribute : Attribute
    {
        public object Id { get; set; }
    }

    public interface IInitializable { void Initialize(); }
    public interface ITickable { void Tick(); }
    public interface IFixedTickable { void FixedTick(); }

    class Binding
    {
        public readonly List<Type> Contracts = new List<Type>();
        public Type Concrete;
        public object Id, Instance;
        public bool Single, HasInstance, Building;
        public Func<object> Make;
    }

    public class ConcreteBinder
    {
        readonly Binding b;
        internal ConcreteBinder(Binding b) { this.b = b; }
        public ConcreteBinder WithId(object id) { b.Id = id; return this; }
        public ConcreteBinder FromInstance(object instance) { b.Instance = instance; b.HasInstance = true; return this; }
        public ConcreteBinder AsSingle() { b.Single = true; return this; }
    }

    public class DiContainer
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        readonly List<Binding> bindings = new List<Binding>();
        readonly Dictionary<Type, List<Delegate>> handlers = new Dictionary<Type, List<Delegate>>();
        readonly List<object> queue = new List<object>();
        readonly HashSet<object> queued = new HashSet<object>(ReferenceEqualityComparer.Instance);

        ConcreteBinder Add(Type concrete, IEnumerable<Type> contracts, Func<object> make = null)
        {
            var b = new Binding { Concrete = concrete, Make = make };
            b.Contracts.AddRange(contracts);
            bindings.Add(b);
            return new ConcreteBinder(b);
        }

        public ConcreteBinder Bind<T>() => Bind(typeof(T));
        public ConcreteBinder Bind(Type type) => Add(type, new[] { type });
        public ConcreteBinder BindInstance<T>(T instance) => Bind<T>().FromInstance(instance);
        public void BindInstances(params object[] instances) { foreach (var i in instances) Bind(i.GetType()).FromInstance(i); }
        public ConcreteBinder BindInterfacesAndSelfTo<T>() => Add(typeof(T), typeof(T).GetInterfaces().Prepend(typeof(T)));

        public FactoryBinder<T> BindFactory<T, TFactory>() where TFactory : Factory<T>, new()
        {
            var fb = new FactoryBinder<T>(this);
            Add(typeof(TFactory), new[] { typeof(TFactory) }, () => new TFactory { Maker = fb.Make }).AsSingle();
            return fb;
        }

        public void DeclareSignal<TSignal>() where TSignal : SignalBase, new() =>
            Add(typeof(TSignal), new[] { typeof(TSignal) }, () => new TSignal { Container = this }).AsSingle();
        public SignalBinder<TSignal> BindSignal<TSignal>() where TSignal : Signal<TSignal> => new SignalBinder<TSignal>(this);
        public SignalBinder<TParam1, TSignal> BindSignal<TParam1, TSignal>() where TSignal : Signal<TParam1, TSignal> => new SignalBinder<TParam1, TSignal>(this);

        internal void AddHandler(Type signal, Delegate handler)
        {
            if (!handlers.TryGetValue(signal, out var list)) handlers[signal] = list = new List<Delegate>();
            list.Add(handler);
        }
        internal IEnumerable<T> Handlers<T>(Type signal) => handlers.TryGetValue(signal, out var list) ? list.Cast<T>().ToArray() : Array.Empty<T>();

        public T Resolve<T>() => (T)Resolve(typeof(T), null, null);

        object Resolve(Type type, object id, Type owner)
        {
            var found = bindings.Where(b => b.Contracts.Contains(type) && Equals(b.Id, id)).ToList();
            // This stub throws InvalidOperationException for a missing or ambiguous binding, while
            // Zenject throws its own ZenjectException.
            if (found.Count != 1)
                throw new InvalidOperationException($"Zenject: {(found.Count == 0 ? "unable to resolve" : "more than one binding for")} {type}"
                    + (id == null ? "" : $" with Id '{id}'") + (owner == null ? "" : " while injecting " + owner));
            return Get(found[0]);
        }

        object Get(Binding b)
        {
            if (b.HasInstance) { InjectQueued(b.Instance); return b.Instance; }
            if (b.Building) throw new InvalidOperationException("Zenject: circular dependency through the constructor of " + b.Concrete);
            if (!b.Single) return b.Make != null ? b.Make() : Instantiate(b.Concrete, null);
            b.Building = true;
            try
            {
                if (b.Make == null) return Instantiate(b.Concrete, o => { b.Instance = o; b.HasInstance = true; });
                b.Instance = b.Make();
                b.HasInstance = true;
                return b.Instance;
            }
            finally { b.Building = false; }
        }

        // Builds t with its [Inject] (else widest public) constructor, registers it through created, then injects it.
        internal object Instantiate(Type t, Action<object> created)
        {
            var ctors = t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute)))
                ?? ctors.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length).First();
            var obj = ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, Args(ctor, t), null);
            created?.Invoke(obj);
            Inject(obj);
            return obj;
        }

        object[] Args(MethodBase m, Type owner) =>
            m.GetParameters().Select(p => Resolve(p.ParameterType, p.GetCustomAttribute<InjectAttribute>()?.Id, owner)).ToArray();

        public void Inject(object obj)
        {
            var chain = new List<Type>();
            for (var t = obj.GetType(); t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
            {
                foreach (var f in t.GetFields(Members).Where(f => f.IsDefined(typeof(InjectAttribute))))
                    f.SetValue(obj, Resolve(f.FieldType, f.GetCustomAttribute<InjectAttribute>().Id, t));
                foreach (var p in t.GetProperties(Members).Where(p => p.IsDefined(typeof(InjectAttribute))))
                    p.SetValue(obj, Resolve(p.PropertyType, p.GetCustomAttribute<InjectAttribute>().Id, t));
            }
            foreach (var t in chain)
                foreach (var m in t.GetMethods(Members).Where(m => m.IsDefined(typeof(InjectAttribute))))
                    m.Invoke(obj, BindingFlags.DoNotWrapExceptions, null, Args(m, t), null);
        }

        public void InjectGameObject(GameObject go)
        {
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>(true)) Inject(mb);
        }

        // Scene objects wait here; one bound by instance is injected when first resolved, the rest by FlushQueue.
        internal void Queue(object obj) { if (queued.Add(obj)) queue.Add(obj); }
        void InjectQueued(object obj) { if (queued.Remove(obj)) Inject(obj); }
        internal void FlushQueue()
        {
            foreach (var obj in queue.ToArray()) InjectQueued(obj);
            queue.Clear();
        }

        // The single or instance bindings the kernel drives, resolved in binding order.
        internal List<object> ResolveRoots() =>
            bindings.Where(b => (b.Single || b.HasInstance) && b.Contracts.Any(c => c == typeof(IInitializable) || c == typeof(ITickable) || c == typeof(IFixedTickable)))
                .ToList().Select(Get).ToList();
    }

    public class Factory<T>
    {
        internal Func<T> Maker;
        public T Create() => Maker();
    }

    public class FactoryBinder<T>
    {
        readonly DiContainer container;
        GameObject prefab;
        bool fromPrefab;
        string name;
        internal FactoryBinder(DiContainer container) { this.container = container; }

        public FactoryBinder<T> FromComponentInNewPrefab(GameObject prefab) { this.prefab = prefab; fromPrefab = true; return this; }
        public FactoryBinder<T> WithGameObjectName(string gameObjectName) { name = gameObjectName; return this; }

        // A prefab copy is made inactive, injected and named, then activated as the prefab was, so Awake follows injection.
        internal T Make()
        {
            if (!fromPrefab) return (T)container.Instantiate(typeof(T), null);
            if (prefab == null) throw new InvalidOperationException("Zenject: no prefab given for the factory of " + typeof(T));
            var active = prefab.activeSelf;
            prefab.SetActive(false);
            GameObject copy;
            try { copy = UnityEngine.Object.Instantiate(prefab); }
            finally { prefab.SetActive(active); }
            container.InjectGameObject(copy);
            if (name != null) copy.name = name;
            copy.SetActive(active);
            return (T)(object)copy.GetComponentInChildren(typeof(T), true);
        }
    }

    public abstract class SignalBase
    {
        internal DiContainer Container;
    }

    public class Signal<TDerived> : SignalBase where TDerived : Signal<TDerived>
    {
        public void Fire() { foreach (var h in Container.Handlers<Action>(GetType())) h(); }
    }

    public class Signal<TParam1, TDerived> : SignalBase where TDerived : Signal<TParam1, TDerived>
    {
        public void Fire(TParam1 p1) { foreach (var h in Container.Handlers<Action<TParam1>>(GetType())) h(p1); }
    }

    public class SignalBinder<TSignal>
    {
        readonly DiContainer c;
        internal SignalBinder(DiContainer c) { this.c = c; }
        public SignalHandlerBinder To<THandler>(Func<THandler, Action> method) =>
            new SignalHandlerBinder(() => c.AddHandler(typeof(TSignal), (Action)(() => method(c.Resolve<THandler>())())));
    }

    public class SignalBinder<TParam1, TSignal>
    {
        readonly DiContainer c;
        internal SignalBinder(DiContainer c) { this.c = c; }
        public SignalHandlerBinder To<THandler>(Func<THandler, Action<TParam1>> method) =>
            new SignalHandlerBinder(() => c.AddHandler(typeof(TSignal), (Action<TParam1>)(p => method(c.Resolve<THandler>())(p))));
    }

    // AsSingle: each firing calls the handler's single bound instance.
    public class SignalHandlerBinder
    {
        readonly Action add;
        internal SignalHandlerBinder(Action add) { this.add = add; }
        public void AsSingle() => add();
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        [NonSerialized] internal DiContainer container;
        protected DiContainer Container => container;
        public abstract void InstallBindings();
    }

    public abstract class MonoInstaller<TDerived> : MonoInstaller where TDerived : MonoInstaller<TDerived> { }

    public abstract class ScriptableObjectInstaller : ScriptableObject
    {
        [NonSerialized] internal DiContainer container;
        protected DiContainer Container => container;
        public abstract void InstallBindings();
    }

    public abstract class ScriptableObjectInstaller<TDerived> : ScriptableObjectInstaller where TDerived : ScriptableObjectInstaller<TDerived> { }
}

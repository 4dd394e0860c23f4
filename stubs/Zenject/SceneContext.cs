// Stand-in for Zenject's SceneContext and kernel. Build the scene, then call SceneContext.Run(settingsInstallers, monoInstallers):
// settings installers, then each mono installer (injected first; the list is read lazily, in order), then the scene's ZenjectBindings,
// then the singles bound with IInitializable/ITickable/IFixedTickable, every scene MonoBehaviour injected, Awake, Initialize, Tick per frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    public static class SceneContext
    {
        public static void Run(IEnumerable<ScriptableObjectInstaller> settingsInstallers, IEnumerable<MonoInstaller> monoInstallers)
        {
            Engine.Loading = true;
            var container = new DiContainer();
            foreach (var installer in settingsInstallers)
            {
                installer.container = container;
                installer.InstallBindings();
            }
            var done = new HashSet<object>(ReferenceEqualityComparer.Instance);
            foreach (var installer in monoInstallers)
            {
                installer.container = container;
                container.Inject(installer);
                done.Add(installer);
                installer.InstallBindings();
            }
            foreach (var root in Engine.SceneRoots.ToList())
                foreach (var binding in root.GetComponentsInChildren<ZenjectBinding>(true)) binding.Bind(container);
            foreach (var root in Engine.SceneRoots.ToList())
                foreach (var mb in root.GetComponentsInChildren<MonoBehaviour>(true))
                    if (!done.Contains(mb)) container.Queue(mb);
            var roots = container.ResolveRoots();
            container.FlushQueue();
            Engine.Loading = false;
            foreach (var i in roots.OfType<IInitializable>()) i.Initialize();
            var kernel = new GameObject("SceneContext").AddComponent<SceneKernel>();
            kernel.tickables = roots.OfType<ITickable>().ToList();
            kernel.fixedTickables = roots.OfType<IFixedTickable>().ToList();
        }
    }

    class SceneKernel : MonoBehaviour
    {
        internal List<ITickable> tickables = new List<ITickable>();
        internal List<IFixedTickable> fixedTickables = new List<IFixedTickable>();

        void Update() { foreach (var t in tickables) t.Tick(); }
        void FixedUpdate() { foreach (var t in fixedTickables) t.FixedTick(); }
    }
}

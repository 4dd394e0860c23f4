// Non-Unity engine hooks: the player loop (Step), life-cycle messages, destroy queue, timers and scene state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static float FrameTime = 0.02f;
    public static bool QuitRequested;
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static List<Object> destroyQueue = new List<Object>();
    static List<Behaviour> pending = new List<Behaviour>();
    static List<(Behaviour owner, float at, Action act)> timers = new List<(Behaviour, float, Action)>();
    static readonly Dictionary<(Type, string, bool), MethodInfo> messages = new Dictionary<(Type, string, bool), MethodInfo>();
    static bool loading;

    public static bool Loading
    {
        get => loading;
        set
        {
            loading = value;
            while (!loading && pending.Count > 0)
            {
                var b = pending[0];
                pending.RemoveAt(0);
                if (!b.destroyed && b.go.activeInHierarchy && b.go.InScene) Wake(b);
            }
        }
    }

    public static IEnumerable<GameObject> SceneRoots => objects.Where(g => g.transform.parent == null && g.InScene).ToList();

    public static void Reset()
    {
        objects.Clear(); coroutines.Clear(); destroyQueue.Clear(); pending.Clear(); timers.Clear();
        loading = false; QuitRequested = false;
        Time.Reset(); Input.Reset(); Assets.Reset(); SceneManagement.SceneManager.Reset();
    }

    public static void Step()
    {
        Input.BeginFrame();
        ForEach(b => !b.started, b => { b.started = true; Call(b, "Start"); }, true);
        // FixedUpdate runs exactly once per Step here, whereas Unity runs it on a fixed timestep,
        // zero or several times per frame.
        ForEach(b => b.started, b => Call(b, "FixedUpdate"));
        ForEach(b => b.started, b => Call(b, "Update"));
        RunCoroutines(false);
        foreach (var t in timers.Where(t => Time.Reached(t.at)).ToList())
        {
            timers.Remove(t);
            if (t.owner == null || !t.owner.destroyed) t.act();
        }
        ForEach(b => b.started, b => Call(b, "LateUpdate"));
        RunCoroutines(true);
        while (destroyQueue.Count > 0) { var o = destroyQueue[0]; destroyQueue.RemoveAt(0); DestroyNow(o); }
        objects.RemoveAll(g => g.destroyed);
        coroutines.RemoveAll(c => c.done);
        Input.EndFrame();
        Time.Advance(FrameTime);
    }

    internal static IEnumerable<GameObject> Walk(IEnumerable<GameObject> roots, bool activeOnly)
    {
        foreach (var g in roots)
        {
            if (g.destroyed || (activeOnly && !g.activeSelf)) continue;
            yield return g;
            foreach (var c in Walk(g.transform.children.Select(t => t.gameObject).ToList(), activeOnly)) yield return c;
        }
    }

    static void ForEach(Func<MonoBehaviour, bool> filter, Action<MonoBehaviour> act, bool repeat = false)
    {
        var done = new HashSet<MonoBehaviour>();
        while (true)
        {
            var list = Walk(SceneRoots, true).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList())
                .Where(b => b.awoken && b.enabledFlag && filter(b) && done.Add(b)).ToList();
            if (list.Count == 0) return;
            foreach (var b in list) if (b.isActiveAndEnabled && filter(b)) act(b);
            if (!repeat) return;
        }
    }

    // Calls the message method of the most derived type that declares it (any access); with an argument, a
    // method of one parameter also answers. False when there is none.
    internal static bool Call(Component c, string message, object arg = null, bool withArg = false)
    {
        var key = (c.GetType(), message, withArg);
        if (!messages.TryGetValue(key, out var m))
        {
            for (var t = c.GetType(); m == null && t != typeof(Component); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= (withArg ? 1 : 0));
            messages[key] = m;
        }
        if (m == null) return false;
        try
        {
            if (m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
        }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        return true;
    }

    internal static void Activate(GameObject g)
    {
        if (!g.InScene) return;
        foreach (var o in Walk(new[] { g }, true).ToList())
            foreach (var c in o.components.OfType<Behaviour>().ToList()) if (o.activeInHierarchy) Wake(c);
    }

    internal static void Wake(Component c)
    {
        if (!(c is Behaviour b) || b.destroyed || !b.go.InScene) return;
        if (loading) { if (!pending.Contains(b)) pending.Add(b); return; }
        if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
        if (b.enabledFlag && !b.onEnabled && !b.destroyed && b.go.activeInHierarchy) { b.onEnabled = true; Call(b, "OnEnable"); }
    }

    internal static void Disable(Behaviour b)
    {
        if (!b.onEnabled) return;
        b.onEnabled = false;
        Call(b, "OnDisable");
    }

    internal static void Deactivate(GameObject g)
    {
        foreach (var o in Walk(new[] { g }, false).ToList())
            foreach (var b in o.components.OfType<Behaviour>().ToList())
            {
                Disable(b);
                if (b is MonoBehaviour mb) StopCoroutines(mb);
            }
    }

    internal static void StopCoroutines(MonoBehaviour mb) { foreach (var c in coroutines) if (c.owner == mb) c.done = true; }

    internal static void DestroyNow(Object o)
    {
        if (o is null || o.destroyed) return;
        if (o is Transform t) { Debug.LogError("Destroying the transform component is not permitted."); return; }
        if (o is GameObject g)
        {
            if (g.activeInHierarchy) Deactivate(g);
            foreach (var x in Walk(new[] { g }, false).ToList())
            {
                foreach (var c in x.components.ToList()) Kill(c);
                x.destroyed = true;
            }
            g.transform.Detach();
        }
        else if (o is Component c) { if (c is Behaviour b) Disable(b); Kill(c); c.go.components.Remove(c); }
        else o.destroyed = true;
    }

    static void Kill(Component c)
    {
        if (c is MonoBehaviour mb) StopCoroutines(mb);
        if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
        c.destroyed = true;
    }

    internal static void AddTimer(Behaviour owner, float delay, Action act) => timers.Add((owner, Time.time + delay, act));

    internal static void Resume(Coroutine co)
    {
        while (!co.done)
        {
            var top = co.stack.Peek();
            bool moved;
            try { moved = top.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); co.done = true; return; }
            if (!moved)
            {
                co.stack.Pop();
                if (co.stack.Count == 0) co.done = true;
                continue;
            }
            if (top.Current is IEnumerator inner) { co.stack.Push(inner); continue; }
            co.wait = top.Current;
            co.frame = Time.frameCount;
            if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
            return;
        }
    }

    static void RunCoroutines(bool endOfFrame)
    {
        foreach (var co in coroutines.ToList())
        {
            if (co.done) continue;
            if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
            bool ready = co.wait switch
            {
                WaitForEndOfFrame _ => endOfFrame,
                _ when endOfFrame => false,
                WaitForSeconds _ => Time.Reached(co.until) && co.frame < Time.frameCount,
                Coroutine c => c.done,
                AsyncOperation op => op.isDone,
                _ => co.frame < Time.frameCount,
            };
            if (ready) Resume(co);
        }
    }
}

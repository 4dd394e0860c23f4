// Stand-in for UnityEngine.GameObject: components, activation, tags, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool asset;
    bool active = true;

    public GameObject() : this("New Game Object") { }
    public GameObject(string name) : this(name, typeof(Transform)) { }
    public GameObject(string name, params Type[] components) : this(name, components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform))
    {
        foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
    }
    GameObject(string name, Type transformType)
    {
        this.name = name;
        var tr = (Transform)Serializer.Create(transformType);
        tr.go = this;
        components.Add(tr);
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public GameObject gameObject => this;
    public string tag { get; set; } = "Untagged";
    public bool activeSelf => active;
    public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    internal bool InScene => !destroyed && !transform.root.gameObject.asset;

    public void SetActive(bool value)
    {
        if (active == value) return;
        bool was = activeInHierarchy;
        active = value;
        if (was == activeInHierarchy) return;
        if (value) Engine.Activate(this); else Engine.Deactivate(this);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (typeof(Transform).IsAssignableFrom(type))
        {
            var old = transform;
            if (type.IsInstanceOfType(old)) return old;
            var tr = (Transform)Serializer.Create(type);
            tr.go = this;
            tr.Adopt(old);
            components[0] = tr;
            return tr;
        }
        var c = (Component)Serializer.Create(type);
        c.go = this;
        components.Add(c);
        Serializer.Fill(c);
        if (activeInHierarchy) Engine.Wake(c);
        return c;
    }

    public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
    public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
    public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
    public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
    public Component GetComponentInChildren(Type type, bool includeInactive = false) => InChildren(type, includeInactive).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => InChildren(typeof(T), includeInactive).Cast<T>().ToArray();
    IEnumerable<Component> InChildren(Type type, bool inactive)
    {
        if (!inactive && !activeInHierarchy) yield break;
        foreach (var c in components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToList()) yield return c;
        foreach (var child in transform.children.ToList())
            foreach (var c in child.gameObject.InChildren(type, inactive)) yield return c;
    }

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        if (!activeInHierarchy) return; // as in Unity, inactive objects get no messages
        bool found = false;
        foreach (var c in components.ToList()) if (!c.destroyed) found |= Engine.Call(c, methodName, value, true);
        if (!found && options == SendMessageOptions.RequireReceiver)
            Debug.LogError($"SendMessage {methodName} has no receiver!");
    }

    public static GameObject Find(string name)
    {
        var parts = name.Trim('/').Split('/');
        foreach (var g in Engine.Walk(Engine.SceneRoots, true))
        {
            if (g.name != parts[0] || (parts.Length > 1 && g.transform.parent != null && name.StartsWith("/"))) continue;
            var t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        return null;
    }
    /// <summary>
    /// Any tag string is accepted, and a tag that is not defined gives null in this stub, unlike
    /// Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.Walk(Engine.SceneRoots, true).FirstOrDefault(g => g.tag == tag);

    internal static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
    {
        var g = new GameObject(src.name, src.transform.GetType()) { active = src.active, tag = src.tag };
        map[src] = g;
        map[src.transform] = g.transform;
        g.transform.CopyValues(src.transform);
        foreach (var c in src.components.Skip(1))
        {
            if (c.destroyed) continue;
            var n = (Component)Serializer.Create(c.GetType());
            n.go = g;
            if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
            g.components.Add(n);
            map[c] = n;
        }
        foreach (var child in src.transform.children)
            if (!child.destroyed) CopyTree(child.gameObject, map).transform.AttachTo(g.transform, -1);
        return g;
    }
}

// Stand-in for UnityEngine.Object: names, the destroyed-equals-null test, Instantiate (deep copy), Destroy, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    string objName = "";
    static int nextId;
    readonly int id = ++nextId;

    internal virtual string Name { get => objName; set => objName = value ?? ""; }
    public string name { get => Name; set => Name = value; }

    static bool Dead(Object o) => o is null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Dead(o);
    public override bool Equals(object o) => o is Object u ? this == u : o is null && destroyed;
    public override int GetHashCode() => id;
    public override string ToString() => $"{name} ({GetType().FullName})";

    public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

    static Object Clone(Object original, Vector3? pos, Quaternion? rot)
    {
        if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        var go = original as GameObject ?? (original as Component)?.gameObject;
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        if (go == null)
        {
            var copy = (Object)Serializer.Create(original.GetType());
            map[original] = copy;
            Serializer.CopyFields(original, copy, map);
            copy.name = original.name + "(Clone)";
            return copy;
        }
        var root = GameObject.CopyTree(go, map);
        foreach (var pair in map.ToList())
            if (pair.Key is Component c && !(c is Transform)) Serializer.CopyFields(c, pair.Value, map);
        root.name = go.name + "(Clone)";
        if (pos.HasValue) root.transform.position = pos.Value;
        if (rot.HasValue) root.transform.localRotation = rot.Value;
        if (root.activeInHierarchy) Engine.Activate(root);
        return (Object)map[original];
    }

    public static void Destroy(Object obj) => Destroy(obj, 0);
    public static void Destroy(Object obj, float t)
    {
        if (Dead(obj)) return;
        if (t <= 0) Engine.destroyQueue.Add(obj);
        else Engine.AddTimer(null, t, () => Destroy(obj));
    }

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object =>
        Engine.Walk(Engine.SceneRoots, true).SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    public static ScriptableObject CreateInstance(Type type)
    {
        var so = (ScriptableObject)Serializer.Create(type);
        Serializer.Fill(so);
        return so;
    }
}

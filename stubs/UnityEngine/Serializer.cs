// Stand-in for Unity's serializer rules: which fields are serialized, deep copy with reference remapping, filling nulls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

internal static class Serializer
{
    const int MaxDepth = 10;
    static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
    static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

    internal static object Create(Type t) =>
        t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) is ConstructorInfo c
            ? c.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);

    static bool Own(Type t) => t.Assembly == typeof(Object).Assembly;

    internal static bool IsSerializable(Type t)
    {
        if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
        // Jagged arrays and nested lists count as serializable here, unlike Unity, which does not
        // serialize nested container types.
        if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
        if (IsList(t)) return IsSerializable(t.GetGenericArguments()[0]);
        return IsSerializableClass(t) || (t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));
    }
    internal static bool IsSerializableClass(Type t) =>
        t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t)
        && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
    internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

    internal static FieldInfo[] Fields(Type type)
    {
        if (cache.TryGetValue(type, out var r)) return r;
        var chain = new List<Type>();
        for (var t = type; t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
        r = chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && (Own(f.DeclaringType)
                || (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType))))
            .ToArray();
        return cache[type] = r;
    }

    internal static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
    {
        foreach (var f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), map, depth));
        Fill(dst, depth);
    }

    static object Copy(object v, Dictionary<object, object> map, int depth)
    {
        if (v == null) return null;
        if (map.TryGetValue(v, out var m)) return m;
        if (v is Object || v is string || v.GetType().IsValueType) return v;
        if (v is Array a)
        {
            var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth), i);
            return n;
        }
        if (IsList(v.GetType()))
        {
            var n = (IList)Create(v.GetType());
            foreach (var x in (IList)v) n.Add(Copy(x, map, depth));
            return n;
        }
        if (!IsSerializableClass(v.GetType()) || depth >= MaxDepth) return v;
        var c = Create(v.GetType());
        // An instance of a plain serializable class that several fields share stays shared in the
        // copy here, while Unity's serializer without SerializeReference gives each field its own
        // copy.
        map[v] = c;
        CopyFields(v, c, map, depth + 1);
        return c;
    }

    internal static void Fill(object o, int depth = 0)
    {
        if (depth >= MaxDepth) return;
        foreach (var f in Fields(o.GetType()))
        {
            var t = f.FieldType;
            var v = f.GetValue(o);
            if (v == null)
            {
                if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (IsList(t) || (IsSerializableClass(t) && !Own(f.DeclaringType))) v = Create(t);
                else continue;
                f.SetValue(o, v);
            }
            if (IsSerializableClass(v.GetType()) && !Own(f.DeclaringType)) Fill(v, depth + 1);
        }
    }
}

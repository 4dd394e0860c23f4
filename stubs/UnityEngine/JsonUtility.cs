// Stand-in for UnityEngine.JsonUtility: Unity's field rules on System.Text.Json; object references are written as
// their names and read back through Assets.Get.
using System;
using System.Collections;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine;

public static class JsonUtility
{
    public static string ToJson(object obj) => ToJson(obj, false);
    public static string ToJson(object obj, bool prettyPrint) =>
        obj == null ? "" : Write(obj, obj.GetType(), 0).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });

    public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
    public static object FromJson(string json, Type type)
    {
        if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException($"Cannot deserialize JSON to new instances of type '{type.Name}.'");
        if (string.IsNullOrEmpty(json)) return null;
        // Malformed JSON makes JsonNode.Parse throw a System.Text.Json JsonException here, whereas
        // Unity throws an ArgumentException for a parse error.
        return Read(JsonNode.Parse(json), type, Serializer.Create(type), 0);
    }
    public static void FromJsonOverwrite(string json, object objectToOverwrite)
    {
        if (!string.IsNullOrEmpty(json)) Read(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite, 0);
    }

    static JsonNode Write(object v, Type t, int depth)
    {
        if (typeof(Object).IsAssignableFrom(t)) return v is Object o && o ? JsonValue.Create(o.name) : null;
        if (t == typeof(string)) return JsonValue.Create((string)v ?? "");
        if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
        if (t == typeof(bool)) return JsonValue.Create((bool)v);
        if (t == typeof(float)) return JsonValue.Create((float)v);
        if (t == typeof(double)) return JsonValue.Create((double)v);
        if (t.IsPrimitive) return JsonValue.Create(Convert.ToInt64(v));
        if (t.IsArray || Serializer.IsList(t))
        {
            var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            var a = new JsonArray();
            if (v != null) foreach (var x in (IList)v) a.Add(Write(x, et, depth));
            return a;
        }
        var obj = new JsonObject();
        if (depth > 10) return obj;
        v ??= Serializer.Create(t);
        foreach (var f in Serializer.Fields(t)) obj[f.Name] = Write(f.GetValue(v), f.FieldType, depth + 1);
        return obj;
    }

    static object Read(JsonNode n, Type t, object existing, int depth)
    {
        try
        {
            if (depth > 0 && typeof(Object).IsAssignableFrom(t)) return n == null ? null : Assets.Get(t, n.GetValue<string>());
            if (n == null) return t.IsValueType ? existing : t == typeof(string) ? "" : existing;
            if (t == typeof(string)) return n.GetValue<JsonElement>().ToString();
            if (t.IsEnum)
            {
                var e = n.GetValue<JsonElement>();
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString(), true) : Enum.ToObject(t, e.GetInt64());
            }
            if (t == typeof(bool)) return n.GetValue<bool>();
            if (t.IsPrimitive)
            {
                var e = n.GetValue<JsonElement>();
                return Convert.ChangeType(t == typeof(float) || t == typeof(double) || !e.TryGetInt64(out var l) ? e.GetDouble() : l, t);
            }
            if (t.IsArray || Serializer.IsList(t))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var src = n.AsArray();
                var list = t.IsArray ? (IList)Array.CreateInstance(et, src.Count) : (IList)Serializer.Create(t);
                for (int i = 0; i < src.Count; i++)
                {
                    var x = Read(src[i], et, et.IsValueType ? Activator.CreateInstance(et) : Serializer.IsSerializableClass(et) ? Serializer.Create(et) : null, depth + 1);
                    if (t.IsArray) list[i] = x; else list.Add(x);
                }
                return list;
            }
            if (!(n is JsonObject o) || depth > 10) return existing;
            var target = existing ?? Serializer.Create(t);
            foreach (var f in Serializer.Fields(t))
                if (o.TryGetPropertyValue(f.Name, out var fn))
                {
                    var val = Read(fn, f.FieldType, f.GetValue(target), depth + 1);
                    if (val != null || !f.FieldType.IsValueType) f.SetValue(target, val);
                }
            Serializer.Fill(target);
            return target;
        }
        catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is ArgumentException || e is OverflowException)
        {
            return existing;
        }
    }
}

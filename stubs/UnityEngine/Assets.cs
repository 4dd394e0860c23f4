// Non-Unity asset table (the host's prefabs and art), plus stand-ins for UnityEngine's Texture2D (blank white, encoded as
// a real PNG) and Sprite.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine;

public static class Assets
{
    static readonly List<(string name, Object asset)> table = new List<(string, Object)>();
    static readonly Dictionary<(Type, string), Object> blanks = new Dictionary<(Type, string), Object>();

    public static void Register(string name, Object asset)
    {
        asset.name = name;
        if (asset is GameObject g)
        {
            g.transform.Detach();
            g.asset = true;
        }
        table.Add((name, asset));
    }

    public static T Get<T>(string name) where T : Object => (T)Get(typeof(T), name);
    public static Object Get(Type type, string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (var (n, a) in table)
        {
            if (n != name || a.destroyed) continue;
            if (type.IsInstanceOfType(a)) return a;
            if (a is GameObject g && typeof(Component).IsAssignableFrom(type) && g.GetComponent(type) is Component c) return c;
        }
        if (blanks.TryGetValue((type, name), out var b)) return b;
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            var g = new GameObject(name);
            Register(name, g);
            if (type != typeof(GameObject)) b = g.AddComponent(type); else b = g;
        }
        else if (type.IsAbstract) return null;
        else
        {
            b = (Object)Serializer.Create(type);
            b.name = name;
            Serializer.Fill(b);
        }
        return blanks[(type, name)] = b;
    }

    internal static void Reset() { table.Clear(); blanks.Clear(); }
}

public class Texture : Object
{
    public virtual int width { get; set; }
    public virtual int height { get; set; }
}

public class Texture2D : Texture
{
    public Texture2D() : this(2, 2) { }
    public Texture2D(int width, int height) { this.width = width; this.height = height; }

    public byte[] EncodeToPNG()
    {
        var raw = new MemoryStream();
        var row = Enumerable.Repeat((byte)255, width * 4 + 1).ToArray();
        row[0] = 0;
        // Unity encodes the texture's own pixels. Here every row is a filter byte 0 followed by
        // 255 for each RGBA channel, so the image is always opaque white.
        for (int y = 0; y < height; y++) raw.Write(row);
        var z = new MemoryStream();
        using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        var hdr = new byte[13];
        BE(hdr, 0, (uint)width); BE(hdr, 4, (uint)height);
        hdr[8] = 8; hdr[9] = 6;
        Chunk(png, "IHDR", hdr);
        Chunk(png, "IDAT", z.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void BE(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
    static void Chunk(Stream s, string type, byte[] data)
    {
        var buf = new byte[data.Length + 12];
        BE(buf, 0, (uint)data.Length);
        for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
        data.CopyTo(buf, 8);
        uint crc = 0xFFFFFFFF;
        for (int i = 4; i < data.Length + 8; i++)
        {
            crc ^= buf[i];
            for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320u & (uint)-(int)(crc & 1));
        }
        BE(buf, data.Length + 8, ~crc);
        s.Write(buf);
    }
}

public class Sprite : Object
{
    public Rect rect { get; private set; }
}

// Stand-in for UnityEngine's Camera, Material and renderers (plain state; a renderer's material is its own copy).
using System.Collections.Generic;

namespace UnityEngine;

public sealed class Camera : Behaviour { }

public class Material : Object
{
    /// <summary>
    /// Only float properties are held and copied in this stub, with no shader, colors or textures,
    /// unlike Unity's Material.
    /// </summary>
    [System.NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
    Material() { }
    public Material(Material source) { name = source.name + " (Instance)"; foreach (var p in source.floats) floats[p.Key] = p.Value; }
    public void SetFloat(string name, float value) => floats[name] = value;
}

public class Renderer : Component
{
    Material mat;
    [System.NonSerialized] bool own;
    public bool enabled { get; set; } = true;
    public Material sharedMaterial { get => mat; set { mat = value; own = false; } }
    public Material material
    {
        get { if (mat != null && !own) { mat = new Material(mat); own = true; } return mat; }
        set => sharedMaterial = value;
    }
}

public sealed class MeshRenderer : Renderer { }

public sealed class SpriteRenderer : Renderer
{
    public Sprite sprite { get; set; }
}

public sealed class LineRenderer : Renderer
{
    Vector3[] positions = new Vector3[0];
    public void SetPositions(Vector3[] positions) => this.positions = (Vector3[])positions.Clone();
}

// Stand-in for UnityEngine's Transform and RectTransform: hierarchy with sibling order, plain local/world values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Transform : Component, IEnumerable
{
    internal Transform parentT;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Transform parent { get => parentT; set => SetParent(value, true); }
    public Transform root => parentT == null ? this : parentT.root;
    public bool IsChildOf(Transform parent) => this == parent || (parentT != null && parentT.IsChildOf(parent));
    public Transform GetChild(int index) => children[index];
    public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

    public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
    public Vector3 position
    {
        // World position here scales by the parent's lossy scale but ignores its rotation, unlike
        // Unity, which also rotates by the parent.
        get => parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition);
        set { localPosition = parentT == null ? value : Unscale(value - parentT.position, parentT.lossyScale); }
    }
    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
    static Vector3 Unscale(Vector3 v, Vector3 s) => new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

    public void SetParent(Transform p) => SetParent(p, true);
    public void SetParent(Transform p, bool worldPositionStays)
    {
        if (p == parentT) return;
        Vector3 pos = position, scale = lossyScale;
        bool was = gameObject.activeInHierarchy && gameObject.InScene;
        Detach();
        if (p != null) AttachTo(p, -1);
        if (worldPositionStays)
        {
            position = pos;
            localScale = parentT == null ? scale : Unscale(scale, parentT.lossyScale);
        }
        bool now = gameObject.activeInHierarchy && gameObject.InScene;
        if (now && !was) Engine.Activate(gameObject);
        else if (was && !now) Engine.Deactivate(gameObject);
    }
    internal void Detach() { parentT?.children.Remove(this); parentT = null; }
    internal void AttachTo(Transform p, int index)
    {
        parentT = p;
        if (index < 0 || index > p.children.Count) p.children.Add(this); else p.children.Insert(index, this);
    }

    public int GetSiblingIndex() => parentT == null ? Engine.SceneRoots.ToList().IndexOf(gameObject) : parentT.children.IndexOf(this);
    public void SetSiblingIndex(int index)
    {
        // A root object is left in place here, while Unity's SetSiblingIndex also reorders the
        // root objects of the scene.
        if (parentT == null) return;
        var p = parentT;
        p.children.Remove(this);
        AttachTo(p, Math.Clamp(index, 0, p.children.Count));
    }

    public Transform Find(string n)
    {
        var t = this;
        foreach (var part in n.Split('/'))
            if ((t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed)) == null) return null;
        return t;
    }

    internal virtual void CopyValues(Transform t) { localPosition = t.localPosition; localRotation = t.localRotation; localScale = t.localScale; }
    internal void Adopt(Transform old)
    {
        CopyValues(old);
        if (old.parentT != null) { var i = old.GetSiblingIndex(); var p = old.parentT; old.Detach(); AttachTo(p, i); }
        foreach (var c in old.children) c.parentT = this;
        children = old.children;
        old.destroyed = true;
    }
}

public sealed class RectTransform : Transform
{
    public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
    public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    internal override void CopyValues(Transform t)
    {
        base.CopyValues(t);
        if (t is RectTransform r) { sizeDelta = r.sizeDelta; pivot = r.pivot; anchorMin = r.anchorMin; anchorMax = r.anchorMax; }
    }
}

// Stand-in for UnityEngine's Component and Behaviour: the link to the GameObject, lookups, enabled.
using System;

namespace UnityEngine;

public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go?.transform;
    internal override string Name { get => go?.name ?? ""; set { if (go != null) go.name = value; } }

    public T GetComponent<T>() => go.GetComponent<T>();
    public T[] GetComponents<T>() => go.GetComponents<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
}

public class Behaviour : Component
{
    internal bool enabledFlag = true, awoken, onEnabled, started;
    public bool enabled
    {
        get => enabledFlag;
        set
        {
            if (enabledFlag == value) return;
            enabledFlag = value;
            if (go == null || !go.activeInHierarchy) return;
            if (value) Engine.Wake(this); else Engine.Disable(this);
        }
    }
    public bool isActiveAndEnabled => enabledFlag && go != null && go.activeInHierarchy && !destroyed;
}

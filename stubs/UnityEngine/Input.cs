// Stand-in for UnityEngine's Input, KeyCode and Cursor: state set by the host's player (PressKey is non-Unity).
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode
{
    Backspace = 8, Escape = 27,
}

public static class Input
{
    static HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static void PressKey(KeyCode key) => queued.Add(key);
    internal static void BeginFrame() { down = queued; queued = new HashSet<KeyCode>(); }
    internal static void EndFrame() => down.Clear();
    internal static void Reset() { queued.Clear(); down.Clear(); }
}

public enum CursorMode { Auto, ForceSoftware }

public static class Cursor
{
    // A console has no pointer to draw.
    public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
}

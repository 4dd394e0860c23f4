// Stand-in for UnityEngine's Input, KeyCode and Cursor: state set by the host's player (PressKey is non-Unity).
using System.Collections.Generic;

namespace UnityEngine;

public enum KeyCode
{
    None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
    Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
    A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    UpArrow = 273, DownArrow, RightArrow, LeftArrow,
}

public static class Input
{
    static HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
    public static Vector3 mousePosition { get; set; }
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static void PressKey(KeyCode key) => queued.Add(key);
    internal static void BeginFrame() { down = queued; queued = new HashSet<KeyCode>(); }
    internal static void EndFrame() => down.Clear();
    internal static void Reset() { queued.Clear(); down.Clear(); mousePosition = Vector3.zero; }
}

public enum CursorMode { Auto, ForceSoftware }

public static class Cursor
{
    // A console has no pointer to draw.
    public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
}

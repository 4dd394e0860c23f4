// Stand-in for UnityEngine's Time, Debug and Random: simulated time, console logging, seeded random.
using System;

namespace UnityEngine;

public static class Time
{
    static double scaled;
    public static float time => (float)scaled;
    public static float deltaTime => Engine.FrameTime * timeScale;
    public static float timeScale { get; set; } = 1;
    public static int frameCount { get; private set; }
    internal static void Advance(float dt) { scaled += (double)dt * timeScale; frameCount++; }
    internal static void Reset() { scaled = 0; timeScale = 1; frameCount = 0; }
    internal static bool Reached(float at) => scaled + 1e-5 >= at;
}

public static class Debug
{
    public static Action<string> Output = s => Console.Error.WriteLine(s);
    public static void Log(object message) => Output?.Invoke(message?.ToString() ?? "Null");
    /// <summary>
    /// The context object is ignored here, while Unity uses it to highlight that object when the
    /// message is selected in the Console.
    /// </summary>
    public static void Log(object message, Object context) => Log(message);
    public static void LogWarning(object message) => Log("Warning: " + message);
    public static void LogWarning(object message, Object context) => LogWarning(message);
    public static void LogError(object message) => Log("Error: " + message);
    public static void LogError(object message, Object context) => LogError(message);
    public static void LogException(Exception exception) => Log("Exception: " + exception);
}

public static class Random
{
    static System.Random rng = new System.Random();
    public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
    public static float value => (float)rng.NextDouble();
    public static Color ColorHSV() => Color.HSVToRGB(value, value, value);
}

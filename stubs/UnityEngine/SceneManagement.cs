// Stand-in for UnityEngine.SceneManagement: scenes are builders the host registers (Register is non-Unity).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

    public static void Register(string name, Action build) => builders[name] = build;

    /// <summary>
    /// Loads at once here, unlike Unity, which loads the scene in the next frame.
    /// </summary>
    public static void LoadScene(string sceneName)
    {
        if (!builders.TryGetValue(sceneName, out var build)) { Debug.LogError($"Scene '{sceneName}' couldn't be loaded."); return; }
        foreach (var root in Engine.SceneRoots) Engine.DestroyNow(root);
        build();
    }

    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        var op = new AsyncOperation();
        Engine.AddTimer(null, 0, () => { LoadScene(sceneName); op.isDone = true; });
        return op;
    }

    internal static void Reset() { builders.Clear(); }
}

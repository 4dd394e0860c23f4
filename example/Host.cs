// The host: does what Unity, the scene "main" and its prefabs would. It registers the prefabs and art (Prefabs),
// loads the settings installers from the settings folder, builds the scene (MainScene, ScenariosPrefab) and runs
// the installers as Zenject's SceneContext would. Tests use the same builder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Zenject;

public static class Host
{
    public static string SettingsFolder { get; private set; }
    static List<ScriptableObjectInstaller> settingsInstallers;

    static readonly Type[] SettingsInstallerTypes =
    {
        typeof(ProjectSettingsInstaller), typeof(GameSettingsInstaller), typeof(CardsSettingsInstaller),
        typeof(MiscSettingsInstaller), typeof(SceneSettingsInstaller), typeof(ProgressSettingsInstaller),
        typeof(ScenariosSettingsInstaller), typeof(TaskSettingsInstaller)
    };

    /// <summary>
    /// Starts the game as the player would: assets first, then the settings assets, then the scene "main".
    /// </summary>
    public static void Start(string settingsFolder)
    {
        Engine.Reset();
        SettingsFolder = settingsFolder;
        Prefabs.Register();
        settingsInstallers = SettingsInstallerTypes.Select(LoadSettings).ToList();
        SceneManager.Register("main", LoadMain);
        SceneManager.LoadScene("main");
    }

    static ScriptableObjectInstaller LoadSettings(Type type)
    {
        var installer = (ScriptableObjectInstaller)ScriptableObject.CreateInstance(type);
        installer.name = type.Name;
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(SettingsFolder, type.Name + ".json")), installer);
        return installer;
    }

    static void LoadMain()
    {
        Engine.Loading = true;
        GameObject context = MainScene.Build();
        SceneContext.Run(settingsInstallers, MonoInstallers(context));
    }

    /// <summary>
    /// The project installer first, then the scene's; the scenarios object's installers are found once
    /// ProjectInstaller has made it.
    /// </summary>
    static IEnumerable<MonoInstaller> MonoInstallers(GameObject context)
    {
        foreach (var installer in context.GetComponents<MonoInstaller>()) yield return installer;
        foreach (var root in Engine.SceneRoots.Where(r => r != context).ToList())
            foreach (var installer in root.GetComponentsInChildren<MonoInstaller>(true)) yield return installer;
    }

    // Building blocks for the scene and the prefabs.

    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Make<T>(string name, Transform parent = null, string id = null) where T : Component
    {
        var component = Make(name, parent).AddComponent<T>();
        if (id != null) Bind(component, id);
        return component;
    }

    /// <summary>
    /// As a ZenjectBinding component would: the component is bound by its type, under the Id when one is given.
    /// </summary>
    public static T Bind<T>(T component, string id = "") where T : Component
    {
        var binding = component.gameObject.AddComponent<ZenjectBinding>();
        binding.Components = new Component[] { component };
        binding.Identifier = id;
        return component;
    }

    public static TextMeshProUGUI Text(string name, Transform parent, string text = "", string id = null)
    {
        var label = Make<TextMeshProUGUI>(name, parent, id);
        label.text = text;
        return label;
    }

    public static Image Image(string name, Transform parent, string sprite = null, string id = null)
    {
        var image = Make<Image>(name, parent, id);
        if (sprite != null) image.sprite = Assets.Get<Sprite>(sprite);
        return image;
    }

    /// <summary>
    /// A button whose click calls target.method, wired as the scene or prefab would (copied with Instantiate).
    /// </summary>
    public static Button Button(string name, Transform parent, UnityEngine.Object target, string method, object argument = null)
    {
        var button = Make<Button>(name, parent);
        Make<TextMeshProUGUI>("Label", button.transform).text = name;
        if (target != null) button.onClick.AddPersistentListener(target, method, argument);
        return button;
    }

    /// <summary>
    /// Stretches a graphic over the whole screen, so that it takes the pointer from everything drawn before it.
    /// </summary>
    public static T Stretch<T>(T graphic) where T : Component
    {
        var rect = graphic.gameObject.AddComponent<RectTransform>();
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        return graphic;
    }

    public static AnimationClip Clip(string name, float length, params string[] events)
    {
        var clip = new AnimationClip { name = name, length = length };
        clip.events.AddRange(events);
        return clip;
    }
}

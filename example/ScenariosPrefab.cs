// The scenarios object as the prefab held it: the managers of a scenario (ScenarioManager, TaskManager,
// ProgressManager, ConversationManager with its trigger), the dialogue controller, the scenario's installers and
// its UI. ProjectInstaller makes a copy of it in the scene when enableScenarios is on.
using System.IO;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

public static class ScenariosPrefab
{
    public static void Register()
    {
        var root = Host.Make("Scenarios");
        Assets.Register("Scenarios", root);
        root.AddComponent<ScenariosInstaller>();
        root.AddComponent<TaskInstaller>();
        var signals = root.AddComponent<SceneStateMachineSignals>();
        var dialogue = root.AddComponent<DialogueSystemController>();
        string database = Path.Combine(Host.SettingsFolder, "dialogue.json");
        if (File.Exists(database)) dialogue.initialDatabase = DialogueDatabase.Load(database);
        Host.Bind(dialogue);

        // The scenario itself: shown while a card's scenario runs (ScenarioManager.Init and EndConversation).
        var scenario = Host.Make("ScenarioManager", root.transform, false);
        var scenarioManager = Host.Bind(scenario.AddComponent<ScenarioManager>());
        var taskManager = Host.Bind(scenario.AddComponent<TaskManager>());
        var progressManager = Host.Bind(scenario.AddComponent<ProgressManager>());
        Host.Bind(scenario.AddComponent<ConversationManager>());
        scenario.AddComponent<ConversationTrigger>();

        scenarioManager.currentTaskTxt = Host.Text("CurrentTask", scenario.transform);
        var npc = Host.Make<NpcConversation>("BoboScenarios", scenario.transform, "BoboScenarios");
        npc.gameObject.AddComponent<Image>();
        npc.gameObject.AddComponent<AudioSource>();
        progressManager.npc = npc.gameObject;

        var dialogPanel = Host.Make("DialogPanel", scenario.transform, false);
        progressManager.dialogPanel = dialogPanel;
        taskManager.taskText = Host.Text("TaskText", dialogPanel.transform);
        taskManager.taskIcon = Host.Image("TaskIcon", dialogPanel.transform);
        taskManager.responsePanel = Host.Make("ResponsePanel", scenario.transform).transform;

        scenarioManager.settingsButton = Host.Button("ScenarioSettings", scenario.transform, signals, "SettingsButtonClicked");

        // The scenario's settings menu (SceneStateScenario.ShowSettingsPanel): blur and menu images, the menu.
        Host.Stretch(Host.Image("BlurImage", scenario.transform, "blur", "blurImage")).enabled = false;
        Host.Stretch(Host.Image("MenuImage", scenario.transform, null, "menuImage")).enabled = false;
        var menu = Host.Make("ScenarioMenu", scenario.transform, false);
        Host.Bind(menu.AddComponent<RectTransform>(), "scenarioMenu");
        Host.Text("ScenarioText", menu.transform, "Scenario settings: MenuClose goes back to the scenario.", "scenarioText");
        Host.Button("MenuClose", menu.transform, signals, "CloseButtonClicked");

        // Drawn over the activity and the menu.
        var confirmation = Host.Stretch(Host.Image("ConfirmationPanel", scenario.transform)).gameObject;
        confirmation.SetActive(false);
        Host.Text("Question", confirmation.transform, "Leave the scenario? Nothing is collected.");
        Host.Button("Resume", confirmation.transform, scenarioManager, "ShowConfirmationPanel", false); // closes it
        Host.Button("Leave", confirmation.transform, scenarioManager, "ExitScenarioUnfinished");
        scenarioManager.confirmationPanel = confirmation;

        scenarioManager.blackBlock = Host.Stretch(Host.Image("BlackBlock", scenario.transform, "black"));
        scenarioManager.blackBlock.gameObject.SetActive(false);
    }
}

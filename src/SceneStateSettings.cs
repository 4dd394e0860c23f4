/*
 * Shows the settings menu panel while the scene is in the settings state, with Bobo and the easter
 * eggs made non-interactive, and closes that panel on exit.
 */
using System;
using UnityEngine;
using Zenject;

public class SceneStateSettings : SceneStateAny
{
    private readonly Settings settings;

    [Inject]
    public SceneStateSettings(SceneStateManager stateManager, Settings settings) :
        base(stateManager)
    {
        this.settings = settings;
    }

    public override void OnStateEnter()
    {
        menuManager.ActivatePanel(settings.menuPanelSettingsDescription);
        _stateManager.SetEasterEggsInteraction(false);
    }

    public override void OnStateExit()
    {
        menuManager.CloseActivePanel();
    }

    public override void CloseButtonClicked()
    {
        // The switch goes through ChangeState, which calls OnStateExit and so closes the panel.
        ToCollectionState();
    }

    public override void ToCollectionState()
    {
        _stateManager.CurrentState = SceneStates.Collection;
    }

    [Serializable]
    public class Settings
    {
        public string menuPanelSettingsDescription;
    }
}

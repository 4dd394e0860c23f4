/*
 * Shows the help panel and blocks easter-egg interaction while help is open, then closes the panel
 * and re-enables interaction on exit. Closing returns to the collection; other transitions keep
 * the base behaviour.
 */
using UnityEngine;

public class SceneStateHelp : SceneStateAny
{
    [System.Serializable]
    public class Settings
    {
        public string menuPanelHelpDescription;
    }

    private readonly Settings _settings;

    [Zenject.Inject]
    public SceneStateHelp(SceneStateManager stateManager, Settings settings) : base(stateManager)
    {
        _settings = settings;
    }

    public override void OnStateEnter()
    {
        // The base OnStateEnter is not called here, and it is empty anyway.
        menuManager.ActivatePanel(_settings.menuPanelHelpDescription);
        _stateManager.SetEasterEggsInteraction(false);
    }

    public override void OnStateExit()
    {
        menuManager.CloseActivePanel();
        _stateManager.SetEasterEggsInteraction(true);
    }

    public override void CloseButtonClicked()
    {
        ToCollectionState();
    }

    public override void ToCollectionState()
    {
        _stateManager.CurrentState = SceneStates.Collection;
    }
}

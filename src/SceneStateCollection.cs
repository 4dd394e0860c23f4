/*
 * Handles the album view where cards are browsed. Entering shows the pin groups and enables
 * easter-egg interaction, and leaving hides the pin groups again. Clicking a card goes to the card
 * state with that card, and the help and settings buttons switch to their own states; other
 * transitions fall back to the base logging.
 */
using UnityEngine;
using System;

public class SceneStateCollection : SceneStateAny
{
    [Serializable]
    public class Settings
    {
    }

    private Settings _settings;
    private readonly FilterManager _filterManager;

    [Zenject.Inject]
    public SceneStateCollection(SceneStateManager stateManager, SceneStateCollection.Settings settings, FilterManager filterManager) : base(stateManager)
    {
        _settings = settings;
        _filterManager = filterManager;        
    }

    public override void OnStateEnter()
    {
        base.OnStateEnter();
        _filterManager.ActivatePinGroups(true);
        _stateManager.SetEasterEggsInteraction(true);
    }

    public override void OnStateExit()
    {
        base.OnStateExit();
        _filterManager.ActivatePinGroups(false);
    }

    public override void ToSettingsState()
    {
        _stateManager.CurrentState = SceneStates.Settings;
    }

    public override void ToHelpState()
    {
        _stateManager.CurrentState = SceneStates.Help;
    }

    public override void ToCardState(Card card)
    {
        // The card is sent on the argument signal before CurrentState changes.
        base.ToCardState(card);
        _stateManager.CurrentState = SceneStates.Card;
    }

    public override void CardClicked(Card card)
    {
        ToCardState(card);
    }

    public override void HelpButtonClicked()
    {
        ToHelpState();
    }

    public override void SettingsButtonClicked()
    {
        ToSettingsState();
    }
}

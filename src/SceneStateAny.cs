/*
 * Base state for the scene state machine. Every input handler is a no-op, and most transitions
 * only log that they are not allowed, so each concrete state overrides just the events and targets
 * it supports. States share the SceneStateManager passed to the constructor, the argument signal
 * and MenuManager from method injection, and the argument list last passed to StateArguments.
 * ToCardState and ToScenarioState send the card on the argument signal but leave CurrentState
 * alone; subclasses call them first and then set the state.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneStateAny : ISceneState
{
    protected List<object> _arguments;
    protected SceneStateManager _stateManager;
    protected SceneStateManager.StateChangeArgumentsSignal _argumentsSignal;
    protected MenuManager menuManager;

    protected SceneStateAny(SceneStateManager stateManager)
    {
        _stateManager = stateManager;
    }

    /// <summary>
    /// Method injection runs after the constructor, so menuManager and the signal are still null
    /// inside subclass constructors.
    /// </summary>
    [Zenject.Inject]
    void Construct(SceneStateManager.StateChangeArgumentsSignal argumentsSignal, MenuManager menuManager)
    {
        _argumentsSignal = argumentsSignal;
        this.menuManager = menuManager;
    }

    public virtual void CheckTransitions()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void FixedUpdate()
    {
    }

    public virtual void OnStateEnter()
    {
    }

    public virtual void OnStateExit()
    {
    }

    public virtual void PlayButtonClicked()
    {
    }

    public virtual void CardClicked(Card card)
    {
    }

    public virtual void CloseButtonClicked()
    {
    }

    public virtual void ExitButtonClicked()
    {
        // Application.Quit is ignored in the editor, so this only ends a built player.
        Application.Quit();
    }

    public virtual void HelpButtonClicked()
    {

    }

    public virtual void SettingsButtonClicked()
    {

    }

    public virtual void TurnButtonClicked()
    {

    }

    public virtual void CardAtFront()
    {

    }

    public virtual void TeamSelect(int teamNameIndex)
    {
    }

    public virtual void LoginButtonClicked()
    {
    }
    public virtual void PrintButtonClicked()
    {
    }

    /// <summary>
    /// Replaces the list that subclasses read in OnStateEnter; SceneStateCard expects index 0 to
    /// hold a SceneStates value and index 1 a Card.
    /// </summary>
    public void StateArguments(List<object> arguments)
    {
        _arguments = arguments;
    }

    public virtual void ToWelcomeState()
    {
        Debug.Log("Cannot transition from " + GetType().Name + " to SceneStateWelcome!");
    }

    public virtual void ToCollectionState()
    {
        Debug.Log("Cannot transition from " + GetType().Name + " to SceneStateCollection!");
    }

    public virtual void ToCardState(Card card)
    {
        _argumentsSignal.Fire(new List<object>() { card });
    }

    public virtual void ToSettingsState()
    {
        Debug.Log("Cannot transition from " + GetType().Name + " to SceneStateSettings!");
    }

    public virtual void ToHelpState()
    {
        Debug.Log("Cannot transition from " + GetType().Name + " to SceneStateHelp!");
    }

    public virtual void ToScenarioState(Card card)
    {
        _argumentsSignal.Fire(new List<object>() { card });
    }
}

/*
 * Runs the scene as a state machine on Zenject's tick callbacks. Six ISceneState handlers are
 * injected, and the one matching the current SceneStates value receives each frame update and each
 * fixed-step update. Every UI event method simply forwards to that handler. Switching goes through
 * ChangeState, which exits the old handler, hands the new one any arguments queued by
 * SendStateArguments, then enters it. The manager also holds scene objects that states reach
 * through it, such as the scenario manager, the album collection, Bobo and the easter eggs.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class SceneStateManager : ITickable, IFixedTickable, IInitializable
{
    private ISceneState _currentStateHandler;
    private List<ISceneState> _states;
    /// <summary>
    /// Arguments waiting for the next state change. SendStateArguments fills this list, and it is
    /// replaced with an empty list after each change, so an entering state sees them only once.
    /// </summary>
    private List<object> _arguments;

    private SceneStates _currentState = SceneStates.None;
    public ScenarioManager scenarioManager;

    public SceneStates CurrentState
    {
        get { return _currentState; }
        set { ChangeState(value); }
    }

    public List<EasterEgg> easterEggs = new List<EasterEgg>();
    public Collection albumcollection;
    public Bobo bobo;
    public int selectedTeamIndex;

    [Inject]
    public void Construct(
        SceneStateWelcome welcome,
        SceneStateCollection collection,
        SceneStateCard card,
        SceneStateSettings settings,
        SceneStateHelp help,
        SceneStateScenario scenario,
        ScenarioManager scenarioManager,
        Collection albumcollection,
        Bobo bobo,
        Pen pen,
        Plant plant,
        Coffee coffee)
    {
        // ChangeState indexes this list by the integer value of SceneStates, so the order here
        // must match the order of those enum values.
        _states = new List<ISceneState>()
        {
            welcome,
            collection,
            card,
            settings,
            help,
            scenario
        };
        this.scenarioManager = scenarioManager;
        this.albumcollection = albumcollection;
        this.bobo = bobo;
        easterEggs.AddRange(new EasterEgg[] { pen, plant, coffee });
    }

    public void Initialize()
    {
        // The current handler is null until this first change, so Tick, FixedTick and the
        // forwarding methods depend on Initialize having run.
        CurrentState = SceneStates.Welcome;
    }

    public void Tick()
    {
        _currentStateHandler.Update();
        _currentStateHandler.CheckTransitions();
    }

    public void FixedTick()
    {
        _currentStateHandler.FixedUpdate();
    }

    public void ChangeState(SceneStates value)
    {
        // Setting the same state again is ignored. The handler is neither exited nor re-entered,
        // and any queued arguments stay queued.
        if (_currentState == value) return;
        if (_currentStateHandler != null)
        {
            _currentStateHandler.OnStateExit();
            _currentStateHandler.StateArguments(new List<object>());
        }

        _currentState = value;
        _currentStateHandler = _states[(int) value];
        // Arguments are set before OnStateEnter so the entering state can read them there, as
        // SceneStateScenario does for its card.
        _currentStateHandler.StateArguments(_arguments);
        _currentStateHandler.OnStateEnter();
        _arguments = new List<object>();
    }

    public void PlayButtonClicked()
    {
        _currentStateHandler.PlayButtonClicked();
    }

    public void CardClicked(Card card)
    {
        _currentStateHandler.CardClicked(card);
    }

    public void CloseButtonClicked()
    {
        _currentStateHandler.CloseButtonClicked();
    }

    public void ExitButtonClicked()
    {
        _currentStateHandler.ExitButtonClicked();
    }

    public void SettingsButtonClicked()
    {
        _currentStateHandler.SettingsButtonClicked();
    }

    public void HelpButtonClicked()
    {
        _currentStateHandler.HelpButtonClicked();
    }

    public void TurnButtonClicked()
    {
        _currentStateHandler.TurnButtonClicked();
    }

    public void CardAtFront()
    {
        _currentStateHandler.CardAtFront();
    }

    public void TeamSelect(int teamNameIndex)
    {
        _currentStateHandler.TeamSelect(teamNameIndex);
    }

    public void LoginButtonClicked()
    {
        _currentStateHandler.LoginButtonClicked();
    }
    public void PrintButtonClicked()
    {
        _currentStateHandler.PrintButtonClicked();
    }

    public void SendStateArguments(List<object> arguments)
    {
        _arguments = new List<object>();
        // Index 0 is always the state the change starts from, so the caller's arguments begin at
        // index 1. For example, sending [card] from the Card state gives [Card, card], and the
        // scenario state reads the card at index 1. A second call before the change replaces the
        // first.
        _arguments.Add(CurrentState);
        _arguments.AddRange(arguments);
    }

    /// <summary>
    /// Zenject signal types. Where there are two generic parameters, the first is the payload, such
    /// as the clicked Card, the int of SelectValueSignal or the argument list.
    /// </summary>
    public class CardClickedSignal : Signal<Card, CardClickedSignal>
    {
    }

    public class PlayButtonClickedSignal : Signal<PlayButtonClickedSignal>
    {
    }

    public class CloseButtonClickedSignal : Signal<CloseButtonClickedSignal>
    {
    }

    public class HelpButtonClickedSignal : Signal<HelpButtonClickedSignal>
    {
    }
    
    public class TurnButtonClickedSignal : Signal<TurnButtonClickedSignal>
    {
    }

    public class SettingsButtonClickedSignal: Signal<SettingsButtonClickedSignal>
    {
    }

    public class SelectValueSignal: Signal<int, SelectValueSignal>
    {
    }


    public class StateChangeArgumentsSignal : Signal<List<object>, StateChangeArgumentsSignal>
    {
    }

    public class CardAtFrontSignal : Signal<CardAtFrontSignal>
    {
    }

    public class ExitButtonClickedSignal : Signal<ExitButtonClickedSignal>
    {
        
    }

    public class LoginButtonClickedSignal : Signal<LoginButtonClickedSignal>
    {
        
    }
    public class PrintButtonClickedSignal : Signal<PrintButtonClickedSignal>
    {
        
    }

    /// <summary>
    /// Bobo and every easter egg are always switched together. Each egg gets its special card
    /// from the current collection, which is rebuilt when the collected cards are cleared.
    /// </summary>
    public void SetEasterEggsInteraction(bool enable)
    {
        bobo.SetInteraction(enable);
        easterEggs.ForEach(e => e.SetInteraction(enable));
        if (enable)
        {
            easterEggs.ForEach(e => e.SetCard(albumcollection.ReturnCardByName(e.SpecialCardName)));
        }
    }
}

/// <summary>
/// Contract for one scene state: enter, Update and FixedUpdate, transition checks and exit hooks,
/// with arguments passed as an untyped object list; methods to switch to welcome, collection, card,
/// settings, help or scenario states, the last two taking a Card; and handlers for button, card and
/// team-index events.
/// </summary>
public interface ISceneState
{

    void OnStateEnter();

    void StateArguments(System.Collections.Generic.List<object> arguments);

    void Update();

    void FixedUpdate();

    void CheckTransitions();

    void OnStateExit();

    //State transfer methods
    void ToWelcomeState();
    void ToCollectionState();
    void ToCardState(Card card);
    void ToSettingsState();
    void ToHelpState();
    void ToScenarioState(Card card);


    //Button event methods
    void PlayButtonClicked();
    void CardClicked(Card card);
    void CloseButtonClicked();
    void ExitButtonClicked();
    void HelpButtonClicked();
    void SettingsButtonClicked();
    void TurnButtonClicked();
    void CardAtFront();
    void TeamSelect(int teamNameIndex);
    void LoginButtonClicked();
    void PrintButtonClicked();

}

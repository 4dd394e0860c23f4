/*
 * Connects the dialogue system to the scenario flow. It checks for and starts conversations by
 * matching descriptions in the controller's initial database, and starts them through the
 * ConversationTrigger on the same GameObject. It also writes Lua booleans that conversations can
 * read. Handlers named after dialogue system messages pass cancels and ends on to ScenarioManager.
 * The Create methods let conversation content spawn activities of a fixed task type through
 * ScenarioManager.
 */
using PixelCrushers.DialogueSystem;
using System.Linq;
using UnityEngine;
using Zenject;

public class ConversationManager : MonoBehaviour
{
    ConversationTrigger conversationTrigger;
    ScenarioManager scenarioManager;
    DialogueSystemController dialogueSystemController;

    #region Init

    [Inject]
    public void Construct(
        ScenarioManager scenarioManager,
        DialogueSystemController dialogueSystemController)
    {
        this.scenarioManager = scenarioManager;
        this.dialogueSystemController = dialogueSystemController;

    }

    void Awake()
    {
        CheckReferences();
    }

    #endregion

    #region Conversation

    public bool HasConversation(string conversationDescription)
    {
        // Linear search on Description. The first match wins, so when descriptions are duplicated
        // the earliest conversation is found. Only the initial database is searched, not any
        // database added later.
        return dialogueSystemController.initialDatabase.conversations.FirstOrDefault(c => c.Description == conversationDescription) != null;
    }

    public void SetVariableBool(DialogVariableBool dialogVariable)
    {
        DialogueLua.SetVariable(dialogVariable.name, dialogVariable.value);
    }

    public void SetConversationTrigger(string conversationDescription)
    {
        // Throws if no conversation has this description, since Title is read on the lookup
        // result; callers are expected to check HasConversation first. The conversation starts
        // at once.
        conversationTrigger.conversation = ReturnConversationByDescription(conversationDescription).Title;
        conversationTrigger.OnUse();
    }

    #endregion

    #region Activities

    /// <summary>
    /// Same search as HasConversation, but it returns the conversation itself, or null when no
    /// description matches.
    /// </summary>
    Conversation ReturnConversationByDescription(string description)
    {
        return dialogueSystemController.initialDatabase.conversations.FirstOrDefault(c => c.Description == description);
    }

    public void CreateMultipleChoice(string description)
    {
        // Each Create method wraps the description in a new Task of one fixed type.
        // ScenarioManager then numbers the task from its own task counter.
        scenarioManager.CreateActivity(new Task(TaskType.MultipleChoice, description));
    }

    public void CreateCorrectChoice(string description)
    {
        scenarioManager.CreateActivity(new Task(TaskType.CorrectChoice, description));
    }

    public void CreateInteractiveImage(string description)
    {
        scenarioManager.CreateActivity(new Task(TaskType.InteractiveImage, description));
    }

    public void CreateSortingOrder(string description)
    {
        scenarioManager.CreateActivity(new Task(TaskType.SortingOrder, description));
    }

    public void CreateMatching(string description)
    {
        scenarioManager.CreateActivity(new Task(TaskType.Matching, description));
    }

    public void CreateDownload(string description)
    {
        scenarioManager.CreateActivity(new Task(TaskType.Download, description));
    }

    public void CreateTrueFalse(string description)
    {
        scenarioManager.CreateActivity(new Task(TaskType.TrueFalse, description));
    }

    void OnConversationCancelled(Transform actor)
    {
        // Cancelling the whole conversation or a single line only removes the current activity;
        // the scenario stays open.
        scenarioManager.ClearActivity();
    }

    void OnConversationLineCancelled(PixelCrushers.DialogueSystem.Subtitle subtitle)
    {
        scenarioManager.ClearActivity();
    }

    void OnConversationEnd(Transform actor)
    {
        // A finished conversation always reports both collect and completed as true, whatever
        // answers were given.
        scenarioManager.EndConversation(true, true);
    }

    #endregion

    #region Public

    public void ContinueConversation()
    {
        // Sends the sequencer message Continue through the dialogue manager's object, so a
        // sequence waiting on that message can move on.
        DialogueManager.Instance.SendMessage("OnSequencerMessage", "Continue");
    }

    #endregion

    #region Private

    void CheckReferences()
    {
        // SetConversationTrigger reads this field, so a ConversationTrigger must sit on the same
        // GameObject before a conversation is started.
        conversationTrigger = GetComponent<ConversationTrigger>();
    }

    #endregion
}

/*
 * Runs one scenario opened from a card. Init stores the card number and category values, switches
 * to the dialog camera, and then does one of two things, chosen by the installer settings. It
 * either starts the conversation described by the card number, or starts ProgressManager on the
 * task list of that name. ContinueScenario moves on in whichever mode is running. EndConversation
 * removes the activity, restores the main camera, reports the result with a mistake count, and
 * deactivates this object. Escape toggles a confirmation panel that pauses time. A heading lists
 * the category values and numbers tasks and challenges as they appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenject;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScenarioManager : MonoBehaviour
{
    public bool debugON;
    public Camera mainCamera;
    public Button settingsButton;
    public Image blackBlock;
    public GameObject confirmationPanel;
    public TextMeshProUGUI currentTaskTxt;

    #region Classes

    [System.Serializable]
    public class Settings
    {
        public string selectedCategoryTextSet;
        public List<CategoryTextSet> categoryTextSets = new List<CategoryTextSet>();

        public CategoryTextSet ReturnCategoryTextSetByDescription(string description)
        {
            return categoryTextSets.FirstOrDefault(set => set.description == description);
        }
    }

    [System.Serializable]
    public class CategoryTextSet : Info
    {
        public List<CategoryText> categoryTexts = new List<CategoryText>();
        public List<CategoryText> taskTexts = new List<CategoryText>();

        /// <summary>
        /// Returns an empty string for a null list, a null description, or no match.
        /// </summary>
        public string ReturnCategoryText(string description, List<CategoryText> categoryTextList)
        {
            if (categoryTextList == null || description == null)
            {
                return string.Empty;
            }
            CategoryText categoryText = categoryTextList.FirstOrDefault(txt => txt.description == description);
            return categoryText != null ? categoryText.txt : string.Empty;
        }
    }

    [System.Serializable]
    public class CategoryText
    {
        public string description;
        public string txt;
        public string localeKey;
    }

    #endregion

    Settings settings;
    ScenariosInstaller.Settings scenariosInstallerSettings;
    Camera dialogCamera;
    TaskManager taskManager;
    ProgressManager progressManager;
    ConversationManager conversationManager;

    /// <summary>
    /// A copy of the values given to Init. Entry i is shown after label i of categoryTexts.
    /// </summary>
    List<string> categoryTextValues = new List<string>();
    CategoryTextSet categoryTextSet;

    [HideInInspector]
    public bool allowInput;

    /// <summary>
    /// Copied from the installer settings in Awake. It chooses conversation mode or task-list mode
    /// for Init, ContinueScenario and the Lua variable.
    /// </summary>
    bool dialogueSystemON;
    /// <summary>
    /// Both counters are reset in Init and rise by one each time UpdateCategoryText writes a
    /// heading of their kind.
    /// </summary>
    int taskCounter;
    int challengeCounter;
    string cardNumber;
    SceneStateScenario sceneStateScenario;
    /// <summary>
    /// One challenge text per challenge task in the card's task list. The count decides whether
    /// challenge headings carry a number.
    /// </summary>
    List<string> challengeNames = new List<string>();

    #region Init

    [Inject]
    public void Construct(
        Settings settings,
        ScenariosInstaller.Settings scenariosInstallerSettings,
        [Inject(Id = "dialog")] Camera dialogCamera,
        TaskManager taskManager,
        ProgressManager progressManager,
        ConversationManager conversationManager)
    {
        this.settings = settings;
        this.scenariosInstallerSettings = scenariosInstallerSettings;
        this.dialogCamera = dialogCamera;
        this.taskManager = taskManager;
        this.progressManager = progressManager;
        this.conversationManager = conversationManager;

    }

    void Awake()
    {
        CheckReferences();
        dialogueSystemON = scenariosInstallerSettings.dialogueSystemON;
        debugON = scenariosInstallerSettings.debugON;
    }

    #endregion

    #region Update

    void Update()
    {
        // Escape opens the panel only while input is allowed. A second Escape closes it whatever
        // allowInput is.
        if (Input.GetKeyDown(KeyCode.Escape) && !confirmationPanel.activeSelf && allowInput )
        {
            ShowConfirmationPanel(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && confirmationPanel.activeSelf)
        {
            ShowConfirmationPanel(false);
        }
    }

    #endregion

    #region Conversation

    public bool HasScenario(string conversationDescription)
    {
        return scenariosInstallerSettings.dialogueSystemON ? conversationManager.HasConversation(conversationDescription) : taskManager.HasTaskList(conversationDescription);
    }

    public int TaskCount(string description)
    {
        if (taskManager.HasTaskList(description))
        {
            return taskManager.TaskListCount(description);
        }

        if (debugON)
        {
            Debug.Log("TaskList " + description + " not exists");
        }
        return 0;
    }

    public void Init(SceneStateScenario sceneStateScenario, string cardNumber, List<string> categoryTextValues)
    {
        this.sceneStateScenario = sceneStateScenario;
        // ToList copies the values, so later changes to the caller's list do not reach the
        // heading.
        this.categoryTextValues = categoryTextValues.ToList();
        this.cardNumber = cardNumber;
        taskCounter = 0;
        challengeCounter = 0;

        // Runs before the mode check, so even in dialogue mode the challenge names come from a
        // task list named by the card. The list is empty when there is none.
        challengeNames = ReturnTaskListChallenge(cardNumber);

        gameObject.SetActive(true);
        SetDialogCamera(true);
        categoryTextSet = settings.ReturnCategoryTextSetByDescription(settings.selectedCategoryTextSet);
        // Lets the conversation's Lua code read which mode is running.
        conversationManager.SetVariableBool(new DialogVariableBool("dialogSystemON", dialogueSystemON));
        allowInput = true;

        if (dialogueSystemON)
        {
            // In dialogue mode, a dialog variable named "test" from the installer settings is
            // copied into Lua when one is configured.
            CheckTestOption("test");
            conversationManager.SetConversationTrigger(cardNumber);
        }
        else
        {
            progressManager.Init(cardNumber);
            // Init followed by NextTask shows the first task at once.
            progressManager.NextTask();
        }
    }

    public string ReturnCardNumber()
    {
        return cardNumber;
    }

    public void UpdateCategoryText(ChallengeType challengeType)
    {
        if (currentTaskTxt == null || categoryTextSet == null)
        {
            return;
        }

        // The number of values must equal the number of labels. If not, the heading is left
        // unchanged and a warning is logged.
        if (categoryTextValues.Count != categoryTextSet.categoryTexts.Count)
        {
            Debug.LogWarning("CategoryText values mismatch");
            return;
        }
        currentTaskTxt.text = string.Empty;

        for (int i = 0; i < categoryTextSet.categoryTexts.Count; i++)
        {
            // Label "Team" with value "Red" gives the line "Team Red".
            currentTaskTxt.text += categoryTextSet.categoryTexts[i].txt + " " + categoryTextValues[i] + "\n";
        }
        // Adds a bold last line: the heading text for "task" or "challenge", then the counter
        // raised now. After two task headings, the next one shows 3. When the card has exactly one
        // challenge, the challenge heading gets no number and challengeCounter is left unchanged.
        currentTaskTxt.text += "<b>" + categoryTextSet.ReturnCategoryText(challengeType == ChallengeType.Task ? "task" : "challenge", categoryTextSet.taskTexts) + " " + (challengeType == ChallengeType.Task ? IncrementValueToString(ref taskCounter) : challengeNames.Count == 1 ? string.Empty : IncrementValueToString(ref challengeCounter)) + "</b>";
    }

    /// <summary>
    /// Raises the referenced counter in place and returns the new value as text, so 2 becomes 3 and
    /// "3" is returned.
    /// </summary>
    string IncrementValueToString(ref int value)
    {
        value += 1;
        return value.ToString();
    }

    public void CreateActivity(Task task)
    {
        // UpdateCategoryText counts the task, so the first created activity is numbered 1.
        taskManager.CreateTask(task, taskCounter + 1, false);
    }

    public void ClearActivity()
    {
        if (taskManager.currentActivity != null)
        {
            // Object.Destroy takes effect at the end of the frame, and currentActivity is not
            // reset here.
            Destroy(taskManager.currentActivity.gameObject);
        }
    }

    #endregion

    #region Other

    public void SetDialogCamera(bool enable)
    {
        dialogCamera.enabled = enable;
        // The two cameras are always set opposite to each other.
        mainCamera.enabled = !enable;
    }

    public void ContinueScenario()
    {
        if (dialogueSystemON)
        {
            conversationManager.ContinueConversation();
        }
        else 
        {
            ContinueTasks();
        }
    }

    void ContinueTasks()
    {
        // Uses TaskManager's own ClearActivity before moving on to the next task.
        taskManager.ClearActivity();
        progressManager.NextTask();
    }

    public void EndConversation(bool collect, bool completed)
    {
        ClearActivity();
        SetDialogCamera(false);
        // The mistake count comes from ProgressManager in both modes.
        sceneStateScenario.ReturnToCardFromScenario(collect, progressManager.CountMistakes(), completed);
        // Deactivated only after the result has been reported.
        gameObject.SetActive(false);
    }

    public void ShowConfirmationPanel(bool enable)
    {
        taskManager.PlayClickSound();
        confirmationPanel.SetActive(enable);
        // Time scale is 0 while the panel is open and is set back to 1, not to any earlier value,
        // when it closes.
        StopTime(enable);
        // Only a Matching task has lines. They are hidden while the panel is open and shown again
        // when it closes.
        ShowLineRenderers(!enable);
    }

    void ShowLineRenderers(bool enable)
    {
        if (taskManager.ReturnCurrentTaskType() == TaskType.Matching)
        {
            TaskMatching currentTask = (TaskMatching)taskManager.currentActivity;
            currentTask.ShowMatchingLines(enable);
        }
    }

    void StopTime(bool stop)
    {
        Time.timeScale = stop ? 0 : 1;
    }

    public void ExitScenarioUnfinished()
    {
        // Closing the panel first brings time back to 1. The scenario then ends with collect and
        // completed both false.
        ShowConfirmationPanel(false);
        EndConversation(false, false);
    }

    public void SetBlackBlock(bool enable)
    {
        if (blackBlock != null)
        {
            blackBlock.gameObject.SetActive(enable);
        }
    }

    public void AddTaskAnswer(bool answer)
    {
        progressManager.taskAnswers.Add(answer);
    }

    public void PlayClickSound()
    {
        taskManager.PlayClickSound();
    }

    #endregion

    #region Check

    public List<string> ReturnTaskListChallenge(string description)
    {
        if (!taskManager.HasTaskList(description))
        {
            return new List<string>();
        }
        TaskList taskList = taskManager.ReturnTaskListByDescription(description);
        // Task types of every challenge set whose challenge type is not Task.
        List<TaskType> challengeTaskTypes = taskManager.settings.challengeSets.Where(item => item.challengeType != ChallengeType.Task).Select(item => item.taskType).ToList();
        // Keeps the tasks whose type has a challenge set that is not of type Task, in task list
        // order; one task is kept once for each such challenge set that has its type.
        List<Task> tasks = taskList.tasks.Join(challengeTaskTypes, task => task.taskType, taskType => taskType, (task, taskType) => task).ToList();

        if (debugON)
        {
            Debug.Log("TaskList " + description + (tasks.Any() ? " has " + tasks.Count + " challenges" : " has no challenges"));
        }

        List<string> result = new List<string>();
        foreach (Task task in tasks)
        {
            // Adds one challenge text per kept task, from the set TaskManager returns for that
            // task's type. A list with types A, B, A, where only A has such a set, gives A's text
            // twice.
            result.Add(taskManager.settings.ReturnChallengeSetByTaskType(task.taskType).challengeText);
        }

        return result;
    }

    void CheckTestOption(string variableName)
    {
        // The first dialog variable with this name is used. When none exists, Lua is left
        // untouched.
        DialogVariableBool testVariable = scenariosInstallerSettings.dialogVariables.FirstOrDefault(dialogVariable => dialogVariable.name == variableName);
        if (testVariable != null)
        {
            conversationManager.SetVariableBool(testVariable);
        }
    }

    #endregion

    void CheckReferences()
    {
        // Injected references are kept. Only missing ones are taken from components on this
        // GameObject.
        if (conversationManager == null)
        {
            conversationManager = GetComponent<ConversationManager>();
        }

        if (taskManager == null)
        {
            taskManager = GetComponent<TaskManager>();
        }

        if (progressManager == null)
        {
            progressManager = GetComponent<ProgressManager>();
        }

        if (mainCamera == null)
        {
            // Falls back to the GameObject tagged MainCamera. If there is none,
            // FindGameObjectWithTag returns null and this line throws.
            mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        }
    }
}

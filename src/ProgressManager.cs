/*
 * Runs a task list in order when the dialogue system is off. Init resets the index and recorded
 * answers and looks up the list. Each NextTask call then creates the next task through TaskManager
 * until none remain, and after that ends the scenario through ScenarioManager. The answers added
 * to taskAnswers decide whether the run counts as all correct and how many mistakes are reported.
 * Showing the dialog panel is put off until the end of the frame.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class ProgressManager : MonoBehaviour
{
    [HideInInspector]
    public List<bool> taskAnswers = new List<bool>();

    #region Sets

    [System.Serializable]
    public class Settings
    {
        public bool skipTaskIfNull;
    }

    #endregion

    public Settings settings;
    public GameObject dialogPanel;
    public GameObject npc;

    CanvasGroup canvasGroup;
    TaskList taskList;
    /// <summary>
    /// Index of the task on screen. It is -1 before the first NextTask.
    /// </summary>
    int taskIndex;

    ScenariosInstaller.Settings scenariosInstallerSettings;
    TaskManager taskManager;
    ScenarioManager scenarioManager;

    #region Init

    [Inject]
    public void Construct(
        Settings settings, 
        ScenariosInstaller.Settings scenariosInstallerSettings,
        TaskManager taskManager, 
        ScenarioManager scenarioManager)
    {
        this.settings = settings;
        this.scenariosInstallerSettings = scenariosInstallerSettings;
        this.taskManager = taskManager;
        this.scenarioManager = scenarioManager;
    }

    void Awake()
    {
        CheckReferences();
    }

    public void Init(string taskListDescription)
    {
        // Starts at -1 so that the first NextTask moves to index 0.
        taskIndex = -1;
        taskAnswers.Clear();
        taskList = taskManager.ReturnTaskListByDescription(taskListDescription);
        StartCoroutine(InitSeq());
    }

    IEnumerator InitSeq()
    {
        // Waits for the end of the current frame, then shows the dialog panel. It hides the NPC
        // when the installer settings turn it off and removes the CanvasGroup found on the panel
        // in Awake.
        yield return new WaitForEndOfFrame();
        dialogPanel.SetActive(true);

        if (!scenariosInstallerSettings.showNpc)
        {
            npc.SetActive(false);
        }

        if (canvasGroup != null)
        {
            Destroy(canvasGroup);
        }
    }

    #endregion

    #region Public

    public void NextTask()
    {
        if (HasNextTask())
        {
            taskIndex++;
            // The zero-based index is passed as the task's number, so the first task gets 0.
            taskManager.CreateTask(taskList.tasks[taskIndex], taskIndex, true);
        }
        else
        {
            FinishScenario();
        }
    }

    void FinishScenario()
    {
        // True when no answer is false. That includes the case where no answers were recorded at
        // all.
        bool completed = CheckTasksResult();
        if (scenarioManager.debugON)
        {
            Debug.Log(completed ? "You found all the correct answers!" : "You DIDNT find all the correct answers!");
            Debug.Log("Completed taskList: " + taskList.description + ", tasks: " + (taskIndex + 1));
        }
        // The all-correct result goes into EndConversation's first argument, collect. The
        // completed argument is always true here.
        scenarioManager.EndConversation(completed, true);
    }

    bool CheckTasksResult()
    {
        return taskAnswers.Contains(false) ? false : true;
    }

    public bool HasNextTask()
    {
        // With 3 tasks, index -1 gives 0 < 3, so there is a next task. After index 2, 3 < 3 is
        // false and the scenario finishes. This throws if taskList is null.
        return taskIndex + 1 < taskList.tasks.Count;
    }

    public int CountMistakes()
    {
        // Always at least 1, even with no mistakes: 0 wrong gives 1, and 7 wrong in a 5-task list
        // gives 5. In dialogue mode there is no task list, so the count stays 1.
        return Mathf.Clamp(taskAnswers.Count(a => a == false), 1, taskList != null ? taskList.tasks.Count : 1);
    }

    #endregion

    #region Private

    void CheckReferences()
    {
        if (taskManager == null)
        {
            taskManager = GetComponent<TaskManager>();
        }

        if (dialogPanel != null)
        {
            // The CanvasGroup is cached here so that InitSeq can destroy it later.
            canvasGroup = dialogPanel.GetComponent<CanvasGroup>();
        }
    }

    #endregion
}

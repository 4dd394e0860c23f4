/*
 * Turns a task description into an on-screen activity. CreateTask picks a builder method by task
 * type. The builder looks up the matching set in the scenario settings, spawns an activity through
 * its injected factory under the response panel, and records it as the current activity and type.
 * CreateTask then updates the category text, the challenge icon and optionally the task message,
 * and plays the task's audio after a short delay. Dependencies arrive through Zenject's Construct,
 * and ClearActivity destroys the current activity's game object.
 */
using UnityEngine;
using System.Linq;
using Zenject;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using LCPrinter;

/// <summary>
/// The TaskManager is responsible for creating and keeping track of the current task.
/// </summary>
public class TaskManager : MonoBehaviour
{
    /// <summary>
    /// Parent for every spawned activity; each builder attaches its new object here.
    /// </summary>
    public Transform responsePanel;
    public TextMeshProUGUI taskText;
    public Image taskIcon;
    /// <summary>
    /// Filled in by CheckReferences during Awake when the inspector left it unassigned.
    /// </summary>
    public Camera mainCamera;

    /// <summary>
    /// Set only by builders that succeed, so after a missing set it still points at the previous
    /// activity; ClearActivity destroys its game object.
    /// </summary>
    [HideInInspector]
    public ScenarioActivityAny currentActivity;
    /// <summary>
    /// Holds the builder that ReturnTaskMethod chose for the latest CreateTask call, or null for an
    /// unsupported type.
    /// </summary>
    TaskCreator taskCreator;
    SceneStateScenario sceneStateScenario;

    /// <summary>
    /// Type recorded by the last successful builder; Rebus and Riddle tasks are recorded as
    /// InputText.
    /// </summary>
    TaskType currentTaskType;

    [HideInInspector]
    public Settings settings;
    TaskInstaller.Settings taskInstallerSettings;
    ProgressManager progressManager;
    ScenarioManager scenarioManager;
    ScenariosInstaller.Settings scenariosInstallerSettings;

    TaskMultipleChoice.Factory taskMultipleChoiceFactory;
    ScenarioActivityCorrectChoice.Factory scenarioActivityCorrectChoiceFactory;
    ScenarioActivityInteractiveImage.Factory scenarioActivityInteractiveImageFactory;
    ScenarioActivitySortingOrder.Factory scenarioActivitySortingOrderFactory;
    TaskMatching.Factory taskMatchingFactory;
    ScenarioActivityDownload.Factory scenarioActivityDownloadFactory;
    TaskTrueFalse.Factory taskTrueFalseFactory;
    TaskCorrectChoiceImage.Factory taskCorrectChoiceImageFactory;
    TaskInputText.Factory taskInputTextFactory;
    TaskMultipleChoiceReading.Factory taskMultipleChoiceReadingFactory;
    TaskFillGap.Factory taskFillGapFactory;
    TaskSlidingPuzzle.Factory taskSlidingPuzzleFactory;
    TaskBombDefuse.Factory taskBombDefuseFactory;
    TaskJigsawPuzzle.Factory taskJigsawPuzzleFactory;

    Camera dialogCamera;
    NpcConversation npcConversation;
    AudioSource sfxSource;


    /// <summary>
    /// Seconds to wait after building a task before its audio clip plays.
    /// </summary>
    public float taskAudioDelay = 0.1f;

    /// <summary>
    /// Zenject calls this with the settings and one factory per activity kind; the Id values pick
    /// the bindings registered under those names for the camera, the conversation and the sfx audio
    /// source.
    /// </summary>
    [Inject]
    public void Construct(
    Settings settings,
    TaskInstaller.Settings taskInstallerSettings,
    ProgressManager progressManager,
    ScenarioManager scenarioManager,
    ScenariosInstaller.Settings scenariosInstallerSettings,
    TaskMultipleChoice.Factory taskMultipleChoiceFactory,
    ScenarioActivityCorrectChoice.Factory scenarioActivityCorrectChoiceFactory,
    ScenarioActivityInteractiveImage.Factory scenarioActivityInteractiveImageFactory,
    ScenarioActivitySortingOrder.Factory scenarioActivitySortingOrderFactory,
    TaskMatching.Factory taskMatchingFactory,
    ScenarioActivityDownload.Factory scenarioActivityDownloadFactory,
    TaskTrueFalse.Factory taskTrueFalseFactory,
    TaskCorrectChoiceImage.Factory taskCorrectChoiceImageFactory,
    TaskInputText.Factory taskInputTextFactory,
    TaskMultipleChoiceReading.Factory taskMultipleChoiceReadingFactory,
    TaskFillGap.Factory taskFillGapFactory,
    TaskSlidingPuzzle.Factory taskSlidingPuzzleFactory,
    TaskBombDefuse.Factory taskBombDefuseFactory,
    TaskJigsawPuzzle.Factory jigsawPuzzleFactory,
    [Inject(Id = "dialog")] Camera dialogCamera,
    [Inject(Id = "BoboScenarios")] NpcConversation npcConversation,
    [Inject(Id = "sfx")] AudioSource sfxSource
    )
    {
        this.settings = settings;
        this.taskInstallerSettings = taskInstallerSettings;
        this.progressManager = progressManager;
        this.scenarioManager = scenarioManager;
        this.scenariosInstallerSettings = scenariosInstallerSettings;

        this.taskMultipleChoiceFactory = taskMultipleChoiceFactory;
        this.scenarioActivityCorrectChoiceFactory = scenarioActivityCorrectChoiceFactory;
        this.scenarioActivityInteractiveImageFactory = scenarioActivityInteractiveImageFactory;
        this.scenarioActivitySortingOrderFactory = scenarioActivitySortingOrderFactory;
        this.taskMatchingFactory = taskMatchingFactory;
        this.scenarioActivityDownloadFactory = scenarioActivityDownloadFactory;
        this.taskTrueFalseFactory = taskTrueFalseFactory;
        this.taskCorrectChoiceImageFactory = taskCorrectChoiceImageFactory;
        this.taskInputTextFactory = taskInputTextFactory;
        this.taskMultipleChoiceReadingFactory = taskMultipleChoiceReadingFactory;
        this.taskFillGapFactory = taskFillGapFactory;
        this.taskSlidingPuzzleFactory = taskSlidingPuzzleFactory;
        this.taskBombDefuseFactory = taskBombDefuseFactory;
        this.taskJigsawPuzzleFactory = jigsawPuzzleFactory;

        this.dialogCamera = dialogCamera;
        this.npcConversation = npcConversation;
        this.sfxSource = sfxSource;

    }

    /// <summary>
    /// Fills mainCamera early in the object's life if the inspector left it empty.
    /// </summary>
    void Awake()
    {
        CheckReferences();
    }

    public bool HasTaskList(string taskListDescription)
    {
        // Descriptions are compared with string equality, so the match is case-sensitive and must
        // be exact.
        return ReturnTaskListByDescription(taskListDescription) == null ? false : true;
    }

    public int TaskListCount(string description)
    {
        // -1 marks an unknown description so callers can tell it apart from a list with zero
        // tasks; for a known list the lookup runs twice.
        return HasTaskList(description) ? ReturnTaskListByDescription(description).tasks.Count() : -1;
    }

    public TaskList ReturnTaskListByDescription(string description)
    {
        // If two task lists share a description, the first one wins; returns null when none
        // matches.
        return taskInstallerSettings.taskLists.FirstOrDefault(taskList => taskList.description == description);
    }

    /// <summary>
    /// The builder runs before the category, icon and message updates, and those updates still
    /// happen when the builder returned early over a missing set; only an unsupported type skips
    /// them.
    /// </summary>
    public void CreateTask(Task task, int taskIndex, bool useMessageText)
    {
        taskCreator = ReturnTaskMethod(task);

        if (taskCreator != null)
        {
            taskCreator(task.description);
            // The category falls back to ChallengeType.Error when no challenge set is configured
            // for the task type.
            scenarioManager.UpdateCategoryText(TaskToChallengeType(task.taskType));
            UpdateTaskIcon(settings.ReturnChallengeSetByTaskType(task.taskType));

            if (useMessageText)
            {
                // The typewriter restart is always requested when the message is shown here.
                UpdateTaskText(task, true);
            }

            // PlaySoundDelayed drops a null clip, so tasks without audio stay silent.
            PlaySoundDelayed(taskAudioDelay, task.audioClip);
        }
        else
        {
            // No activity is spawned and currentActivity keeps its previous value.
            Debug.Log("Cannot find " + task.taskType.ToString() + ", " + task.description);
        }
    }


    void UpdateTaskText(Task task, bool typeWriterEffect)
    {
        
        // Deactivating and reactivating the text object reruns the enable handling of its
        // components, which restarts a typewriter effect before the new text is assigned.
        if (typeWriterEffect)
        {
            taskText.gameObject.SetActive(false);
            taskText.gameObject.SetActive(true);
            
        }

        taskText.text = task.message;
    }

    public TaskType ReturnCurrentTaskType()
    {
        return currentTaskType;
    }


    void UpdateTaskTextReplace(Task task, bool typeWriterEffect, string replacementString, string newValue)
    {

        // string.Replace swaps every occurrence: the message "Collect # coins" with ("#", "5")
        // becomes "Collect 5 coins". An empty replacementString makes Replace throw.
        string message = task.message.Replace(replacementString, newValue);

        if (typeWriterEffect)
        {
            taskText.gameObject.SetActive(false);
            taskText.gameObject.SetActive(true);

        }

        taskText.text = message;
    }

    public void UpdateTaskIcon(ChallengeSet challengeSet)
    {

        // Without an icon image the method does nothing at all.
        if(taskIcon == null)
        {
            return;
        }

        // The icon is hidden first so that a missing challenge set or sprite leaves no stale icon
        // from the previous task; it is shown again only when both exist.
        taskIcon.gameObject.SetActive(false);

        if(challengeSet == null)
        {
            return;
        }

        if (challengeSet.challengeIcon == null)
        {
            return;
        }

        taskIcon.gameObject.SetActive(true);
        taskIcon.sprite = challengeSet.challengeIcon;
        // challengeIconColor tints the sprite, so white shows it unchanged.
        taskIcon.color = challengeSet.challengeIconColor;

    }

    public void PlayClickSound()
    {
        // Uses the continue clip from settings; PlaySound ignores it if it is unassigned.
        PlaySound(settings.sfxContinueButton);
    }

    public void PlaySound(AudioClip audioClip)
    {
        if (audioClip != null)
        {
            // PlayOneShot lets clips overlap on the single sfx source instead of replacing each
            // other.
            sfxSource.PlayOneShot(audioClip);
        }
    }

    public void PlaySoundDelayed(float delay, AudioClip audioClip)
    {
        if (audioClip != null)
        {
            // The coroutine belongs to this component, so deactivating or destroying its game
            // object before the delay ends cancels the sound.
            StartCoroutine(PlaySoundSeq(delay, audioClip));
        }
    }

    IEnumerator PlaySoundSeq(float delay, AudioClip audioClip)
    {
        yield return new WaitForSeconds(delay);
        sfxSource.PlayOneShot(audioClip);
    }


    /// <summary>
    /// Shared signature of all builders: each receives the task description and uses it as the key
    /// to find its set.
    /// </summary>
    delegate void TaskCreator(string description);

    /// <summary>
    /// Maps a task type to its builder; any type without a branch returns null, which CreateTask
    /// logs. A new task type needs a branch here, a factory field injected in Construct and a
    /// builder method.
    /// </summary>
    TaskCreator ReturnTaskMethod(Task task)
    {

        if (task.taskType == TaskType.CorrectChoice)
        {
            return new TaskCreator(CorrectChoice);
        }
        else if (task.taskType == TaskType.Download)
        {
            return new TaskCreator(Download);
        }
        else if (task.taskType == TaskType.InteractiveImage)
        {
            return new TaskCreator(InteractiveImage);
        }
        else if (task.taskType == TaskType.Matching)
        {
            return new TaskCreator(Matching);

        }
        else if (task.taskType == TaskType.MultipleChoice)
        {
            return new TaskCreator(MultipleChoice);
        }
        else if (task.taskType == TaskType.SortingOrder)
        {
            return new TaskCreator(SortingOrder);

        } else if (task.taskType == TaskType.TrueFalse)
        {
            return new TaskCreator(TrueFalse);

        } else if (task.taskType == TaskType.CorrectChoiceImage)
        {
            
            return new TaskCreator(CorrectChoiceImage);

        } else if((task.taskType == TaskType.InputText) || (task.taskType == TaskType.Rebus) || (task.taskType == TaskType.Riddle))
        {
            // Rebus and Riddle reuse the text-input builder, so their sets are looked up among the
            // input-text settings.
            return new TaskCreator(InputText);

        } else if(task.taskType == TaskType.MultipleChoiceReading)
        {
            return new TaskCreator(MultipleChoiceReading);

        } else if (task.taskType == TaskType.FillGap)
        {
            return new TaskCreator(FillGap);

        } else if (task.taskType == TaskType.SlidingPuzzle)
        {
            return new TaskCreator(SlidingPuzzle);

        } else if(task.taskType == TaskType.BombDefuse)
        {
            return new TaskCreator(BombDefuse);

        } else if (task.taskType == TaskType.JigsawPuzzle)
        {
            return new TaskCreator(JigsawPuzzle);

        }

        return null;

    }

    /// <summary>
    /// Returns true after logging a warning when the lookup found nothing; every builder returns
    /// early on true.
    /// </summary>
    bool CheckNullSet(object set, string description)
    {

        if(set == null)
        {
            Debug.LogWarning("Task " + description + " is missing...");
            return true;
        }

        return false;
    }

    void MultipleChoice(string description)
    {

        MultipleChoiceSet set = scenariosInstallerSettings.mulipleChoiceSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            // With skipTaskIfNull set, a missing set advances progress at once instead of leaving
            // an empty task on screen; without it, the player sees no activity.
            if(progressManager.settings.skipTaskIfNull)
            {
                progressManager.NextTask();
            }
            
            return;
        }

        TaskMultipleChoice taskMultipleChoice = taskMultipleChoiceFactory.Create();
        // worldPositionStays false keeps the prefab's local position, rotation and scale under the
        // panel, as UI layout expects.
        taskMultipleChoice.transform.SetParent(responsePanel, false);
        taskMultipleChoice.CreateSet(set);

        // Recorded after the activity is built, so a failed lookup leaves the previous activity
        // and type in place.
        currentActivity = taskMultipleChoice;
        currentTaskType = TaskType.MultipleChoice;

    }

    void CorrectChoice(string description)
    {

        // Same lookup, skip and spawn steps as MultipleChoice, reading the correct-choice
        // settings.
        CorrectChoiceSet set = scenariosInstallerSettings.correctChoiceSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            if (progressManager.settings.skipTaskIfNull)
            {
                progressManager.NextTask();
            }

            return;
        }

        ScenarioActivityCorrectChoice scenarioActivityCorrectChoice = scenarioActivityCorrectChoiceFactory.Create();
        scenarioActivityCorrectChoice.transform.SetParent(responsePanel, false);
        scenarioActivityCorrectChoice.CreateSet(set);

        currentActivity = scenarioActivityCorrectChoice;
        currentTaskType = TaskType.CorrectChoice;

    }

    void CorrectChoiceImage(string description)
    {

        // The image variant keeps its sets in their own settings list, separate from the text
        // correct-choice sets.
        CorrectChoiceImageSet set = scenariosInstallerSettings.correctChoiceImageSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            if (progressManager.settings.skipTaskIfNull)
            {
                progressManager.NextTask();
            }

            return;
        }

        TaskCorrectChoiceImage taskCorrectChoiceImage = taskCorrectChoiceImageFactory.Create();
        taskCorrectChoiceImage.transform.SetParent(responsePanel, false);
        taskCorrectChoiceImage.CreateSet(set);

        currentActivity = taskCorrectChoiceImage;
        currentTaskType = TaskType.CorrectChoiceImage;

    }

    void InteractiveImage(string description)
    {
        InteractiveImageSet set = scenariosInstallerSettings.interactiveImageSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            if (progressManager.settings.skipTaskIfNull)
            {
                progressManager.NextTask();
            }


            return;
        }

        ScenarioActivityInteractiveImage scenarioActivityInteractiveImage = scenarioActivityInteractiveImageFactory.Create();
        scenarioActivityInteractiveImage.transform.SetParent(responsePanel, false);
        // This activity receives its set through Init before CreateSet, which takes no argument,
        // unlike the other activities.
        scenarioActivityInteractiveImage.Init(set);
        scenarioActivityInteractiveImage.CreateSet();

        currentActivity = scenarioActivityInteractiveImage;
        currentTaskType = TaskType.InteractiveImage;
    }

    void SortingOrder(string description)
    {
        SortingOrderSet set = scenariosInstallerSettings.sortingOrderSetSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            if(progressManager.settings.skipTaskIfNull)
            {
                progressManager.NextTask();
            }
            

            return;
        }

        ScenarioActivitySortingOrder scenarioActivitySortingOrder = scenarioActivitySortingOrderFactory.Create();
        scenarioActivitySortingOrder.transform.SetParent(responsePanel, false);
        scenarioActivitySortingOrder.CreateSet(set);

        currentActivity = scenarioActivitySortingOrder;
        currentTaskType = TaskType.SortingOrder;
    }

    public void Matching(string description)
    {
        MatchingSet set = scenariosInstallerSettings.matchingSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            if (progressManager.settings.skipTaskIfNull)
            {
                progressManager.NextTask();
            }

            return;
        }

        TaskMatching taskMatching = taskMatchingFactory.Create();
        taskMatching.transform.SetParent(responsePanel, false);
        taskMatching.CreateSet(set);

        currentActivity = taskMatching;
        currentTaskType = TaskType.Matching;
    }

    public void Download(string description)
    {
        DownloadSet set = scenariosInstallerSettings.downloadSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            if (progressManager.settings.skipTaskIfNull)
            {
                progressManager.NextTask();
            }
            return;
        }

        ScenarioActivityDownload scenarioActivityDownload = scenarioActivityDownloadFactory.Create();
        scenarioActivityDownload.transform.SetParent(responsePanel, false);
        scenarioActivityDownload.CreateSet(set);

        currentActivity = scenarioActivityDownload;
        currentTaskType = TaskType.Download;

    }

    public void TrueFalse(string description)
    {
        TrueFalseSet set = scenariosInstallerSettings.trueFalseSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            if (progressManager.settings.skipTaskIfNull)
            {
                progressManager.NextTask();
            }
            return;
        }

        TaskTrueFalse taskTrueFalse = taskTrueFalseFactory.Create();
        taskTrueFalse.transform.SetParent(responsePanel, false);
        taskTrueFalse.CreateSet(set);

        currentActivity = taskTrueFalse;
        currentTaskType = TaskType.TrueFalse;

    }

    public void InputText(string description)
    {

        // A missing set returns without consulting skipTaskIfNull, so the task stays empty
        // whatever that setting says.
        InputTextSet set = scenariosInstallerSettings.InputTextSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            return;
        }

        // The subset is chosen by the set's taskSubType; a missing subset returns silently,
        // without the warning that CheckNullSet would log.
        InputTextSubSet subSet = scenariosInstallerSettings.InputTextSettings.ReturnSubSetByType(set.taskSubType);

        if(subSet == null)
        {
            return;
        }

        TaskInputText taskInputText = taskInputTextFactory.Create();
        taskInputText.transform.SetParent(responsePanel, false);
        // The subset is applied before CreateSet builds from the set.
        taskInputText.UpdateSubSet(subSet);
        taskInputText.CreateSet(set);

        currentActivity = taskInputText;
        // Recorded as InputText even for Rebus and Riddle tasks.
        currentTaskType = TaskType.InputText;

    }

    public void MultipleChoiceReading(string description)
    {
        MultipleChoiceReadingSet set = scenariosInstallerSettings.multipleChoiceReadingSettings.ReturnSetByDescription(description);

        // As in InputText, a missing set only logs a warning; skipTaskIfNull is not consulted
        // here, nor in FillGap, SlidingPuzzle or JigsawPuzzle.
        if (CheckNullSet(set, description))
        {
            return;
        }

        TaskMultipleChoiceReading taskMultipleChoiceReading = taskMultipleChoiceReadingFactory.Create();
        taskMultipleChoiceReading.transform.SetParent(responsePanel, false);
        taskMultipleChoiceReading.CreateSet(set);

        currentActivity = taskMultipleChoiceReading;
        currentTaskType = TaskType.MultipleChoiceReading;

    }

    public void FillGap(string description)
    {
        FillGapSet set = scenariosInstallerSettings.fillGapSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            return;
        }

        TaskFillGap taskFillGap = taskFillGapFactory.Create();
        taskFillGap.transform.SetParent(responsePanel, false);
        taskFillGap.CreateSet(set);

        currentActivity = taskFillGap;
        currentTaskType = TaskType.FillGap;
    }

    public void SlidingPuzzle(string description)
    {

        SlidingPuzzleSet set = scenariosInstallerSettings.slidingPuzzleSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            return;
        }

        TaskSlidingPuzzle taskSlidingPuzzle = taskSlidingPuzzleFactory.Create();
        taskSlidingPuzzle.transform.SetParent(responsePanel, false);
        taskSlidingPuzzle.CreateSet(set);

        currentActivity = taskSlidingPuzzle;
        currentTaskType = TaskType.SlidingPuzzle;

    }

    public void BombDefuse(string description)
    {

        BombDefuseSet set = scenariosInstallerSettings.bombDefuseSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            // Unlike the neighbouring puzzle builders, bomb defuse honours skipTaskIfNull.
            if (progressManager.settings.skipTaskIfNull)
            {
                progressManager.NextTask();
            }

            return;
        }

        TaskBombDefuse taskBombDefuse = taskBombDefuseFactory.Create();
        taskBombDefuse.transform.SetParent(responsePanel, false);
        // The wire manager and timer come from the shared bomb-defuse settings, so every bomb task
        // has the same timer length; both are set up before CreateSet, and the wire manager also
        // receives the set.
        taskBombDefuse.InitWireManager(scenariosInstallerSettings.bombDefuseSettings.bombDefuseWireManagerSettings, set);
        taskBombDefuse.SetTimer(scenariosInstallerSettings.bombDefuseSettings.timerSeconds);
        taskBombDefuse.CreateSet(set);

        currentActivity = taskBombDefuse;
        currentTaskType = TaskType.BombDefuse;

    }

    public void JigsawPuzzle(string description)
    {

        JigsawPuzzleSet set = scenariosInstallerSettings.jigsawPuzzleSettings.ReturnSetByDescription(description);

        if (CheckNullSet(set, description))
        {
            return;
        }

        TaskJigsawPuzzle taskJigsawPuzzle = taskJigsawPuzzleFactory.Create();
        taskJigsawPuzzle.transform.SetParent(responsePanel, false);
        // The jigsaw timer length likewise comes from shared settings, not from the individual
        // set.
        taskJigsawPuzzle.SetTimer(scenariosInstallerSettings.jigsawPuzzleSettings.timerSeconds);
        taskJigsawPuzzle.CreateSet(set);

        currentActivity = taskJigsawPuzzle;
        currentTaskType = TaskType.JigsawPuzzle;
    }

    public void ClearActivity()
    {
        if(currentActivity != null)
        {
            // Destroys the whole activity object, which Unity completes at the end of the frame;
            // currentActivity is not cleared, but afterwards it compares equal to null through
            // Unity's overloaded equality.
            Destroy(currentActivity.gameObject);
        }
        
    }

    public ChallengeType TaskToChallengeType(TaskType taskType)
    {

        ChallengeSet challengeSet = settings.ReturnChallengeSetByTaskType(taskType);
        // Error marks a task type with no configured challenge set.
        return challengeSet == null ? ChallengeType.Error : challengeSet.challengeType;

    }

    void CheckReferences()
    {
        if (mainCamera == null)
        {
            // When mainCamera is unassigned, the camera is looked up by the MainCamera tag, so the
            // scene needs such an object for this to succeed.
            mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        }
    }

    /// <summary>
    /// Inspector-edited data describing how each task type is presented, plus shared sound clips.
    /// </summary>
    [System.Serializable]
    public class Settings{

        public List<ChallengeSet> challengeSets = new List<ChallengeSet>();
        public AudioClip sfxContinueButton;
        public AudioClip sfxBomb;

        public ChallengeSet ReturnChallengeSetByTaskType(TaskType taskType)
        {
            // If two challenge sets name the same task type, the first one wins; returns null when
            // none does, which callers treat as no icon or an Error category.
            return challengeSets.FirstOrDefault(set => set.taskType == taskType);
        }

    }

    /// <summary>
    /// Links a task type to the category and icon shown for it; the icon color tints the sprite in
    /// UpdateTaskIcon.
    /// </summary>
    [System.Serializable]
    public class ChallengeSet
    {
        public ChallengeType challengeType;
        public TaskType taskType;
        public string challengeText;
        public string challengeTextKey;
        public Sprite challengeIcon;
        public Color challengeIconColor;
    }

}

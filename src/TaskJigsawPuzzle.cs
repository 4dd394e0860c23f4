using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

/// <summary>
/// Jigsaw task: the pieces lie shuffled in the tray and are dragged into the slots, one slot per
/// piece in set order. Continue or the end of the timer reports whether every piece is in its own
/// slot.
/// </summary>
public class TaskJigsawPuzzle : ScenarioActivityAny
{
    [System.Serializable]
    public class Settings
    {
        public JigsawPuzzleSet jigsawPuzzleSet;
    }

    public class Factory : Factory<TaskJigsawPuzzle> { }

    public Transform dropZoneParent;
    public Timer timer;

    private JigsawPuzzleItem currentItem;
    private JigsawPuzzleDropZone currentDropZone;

    private JigsawPuzzleItem.Factory jigsawPuzzleItemFactory;
    private JigsawPuzzleDropZone.Factory jigsawPuzzleDropZoneFactory;
    private List<JigsawPuzzleDropZone> dropZones = new List<JigsawPuzzleDropZone>();
    private Settings settings = new Settings();

    [Inject]
    public void Construct(JigsawPuzzleItem.Factory jigsawPuzzleItemFactory, JigsawPuzzleDropZone.Factory jigsawPuzzleDropZoneFactory)
    {
        this.jigsawPuzzleItemFactory = jigsawPuzzleItemFactory;
        this.jigsawPuzzleDropZoneFactory = jigsawPuzzleDropZoneFactory;
        // The player may hand in the puzzle at any time, solved or not.
        SetContinueButton(true);
    }

    void Awake()
    {
        CheckReferences();
    }

    /// <summary>
    /// Must run before the timer's Start, which reads the duration once and, with autoStart, begins
    /// the countdown from it.
    /// </summary>
    public void SetTimer(int timerSeconds)
    {
        timer.timerSettings.timerDuration = timerSeconds;
        timer.autoStart = true;
    }

    public void CreateSet(JigsawPuzzleSet jigsawPuzzleSet)
    {
        settings.jigsawPuzzleSet = jigsawPuzzleSet;
        UpdateStem(jigsawPuzzleSet.stemText, jigsawPuzzleSet.stemImage);

        foreach (JigsawPuzzleItem.Info itemInfo in jigsawPuzzleSet.items)
        {
            CreateDropZone(itemInfo);
        }

        // The slots keep the set's order; the pieces go into the tray in a shuffled copy of it, so
        // the set itself is left as it is.
        List<JigsawPuzzleItem.Info> shuffledInfos = jigsawPuzzleSet.items.ToList();
        Tools.ShuffleListSimple(shuffledInfos);
        foreach (JigsawPuzzleItem.Info itemInfo in shuffledInfos)
        {
            CreateItem(itemInfo);
        }

        Canvas.ForceUpdateCanvases();
    }

    void CreateDropZone(JigsawPuzzleItem.Info itemInfo)
    {
        JigsawPuzzleDropZone dropZone = jigsawPuzzleDropZoneFactory.Create();
        dropZone.transform.SetParent(dropZoneParent, false);
        dropZone.Init(this, itemInfo, settings.jigsawPuzzleSet.hideDrops);
        dropZones.Add(dropZone);
    }

    void CreateItem(JigsawPuzzleItem.Info itemInfo)
    {
        JigsawPuzzleItem item = jigsawPuzzleItemFactory.Create();
        item.transform.SetParent(itemParent, false);
        item.Init(itemInfo, this, settings.jigsawPuzzleSet.puzzleType, settings.jigsawPuzzleSet.imageSizeModifier);
    }

    public override void SelectedItem(ActivityItem activityItem)
    {
        currentItem = (JigsawPuzzleItem)activityItem;
    }

    public void PointerEnter(JigsawPuzzleDropZone dropZone)
    {
        if (currentItem != null)
        {
            currentDropZone = dropZone;
        }
    }

    public void PointerExit(JigsawPuzzleDropZone dropZone)
    {
        if (currentDropZone == dropZone)
        {
            currentDropZone = null;
        }
    }

    /// <summary>
    /// Ends a drag: the piece goes into the zone last entered, else back to the tray.
    /// </summary>
    public void DropItem()
    {
        if (currentItem == null)
        {
            return;
        }

        if (currentDropZone != null)
        {
            PlaceItem(currentItem, currentDropZone);
        }
        else
        {
            ReturnItem(currentItem);
        }

        currentItem = null;
        currentDropZone = null;
    }

    /// <summary>
    /// A piece already in the zone swaps into the dragged piece's old zone, or goes to the tray
    /// when the dragged piece came from there.
    /// </summary>
    void PlaceItem(JigsawPuzzleItem item, JigsawPuzzleDropZone dropZone)
    {
        JigsawPuzzleItem displacedItem = dropZone.item;
        JigsawPuzzleDropZone previousDropZone = item.dropZone;

        if (previousDropZone != null)
        {
            previousDropZone.item = null;
        }

        if (displacedItem != null && displacedItem != item)
        {
            displacedItem.dropZone = null;
            if (previousDropZone != null)
            {
                previousDropZone.SetItem(displacedItem);
            }
            else
            {
                ReturnItem(displacedItem);
            }
        }

        dropZone.SetItem(item);
    }

    void ReturnItem(JigsawPuzzleItem item)
    {
        if (item.dropZone != null)
        {
            item.dropZone.item = null;
            item.dropZone = null;
        }

        item.transform.SetParent(itemParent, false);
    }

    public override void ContinueButton()
    {
        base.ContinueButton();
        EndPuzzle();
    }

    /// <summary>
    /// Raised by the timer's TimeUpEvents: the puzzle ends as it stands.
    /// </summary>
    public void TimeUp()
    {
        EndPuzzle();
    }

    void EndPuzzle()
    {
        // Stopped first, so that a time-up cannot report a second answer.
        timer.Stop();

        bool isCorrect = dropZones.All(dropZone => dropZone.IsCorrect());

        if (scenarioManager.debugON)
        {
            Debug.Log("Card: " + scenarioManager.ReturnCardNumber() + " Task: " + settings.jigsawPuzzleSet.description + " Type: " + taskManager.ReturnCurrentTaskType() + (isCorrect ? " All Correct" : " NOT all are correct"));
        }

        ReportAnswer(isCorrect);
        ContinueDialog();
    }

    void CheckReferences()
    {
        if (itemParent == null)
        {
            itemParent = transform;
        }

        if (dropZoneParent == null)
        {
            dropZoneParent = transform;
        }

        if (timer == null)
        {
            timer = GetComponentInChildren<Timer>();
        }
    }
}

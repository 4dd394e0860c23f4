using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

/// <summary>
/// Runs a drag-and-drop picture task: sources are dragged onto targets, and the answer is right
/// when every source lies on the target with its own id.
/// </summary>
public class ScenarioActivityInteractiveImage : ScenarioActivityAny
{
    public class Factory : Factory<ScenarioActivityInteractiveImage> { }

    /// <summary>
    /// Where the targets are created; sources go under itemParent. Both default to this object.
    /// </summary>
    public Transform targetParent;
    public InteractiveImageMessagePanel messagePanel;

    private InteractiveImageSet interactiveImageSet;
    private InteractiveImageItem currentItem; //source being dragged
    private InteractiveImageItem currentTarget; //target under the pointer during the drag

    private InteractiveImageItem.Factory interactiveImageItemFactory;
    private List<InteractiveImageItem> items = new List<InteractiveImageItem>();

    [Inject]
    public void Construct(InteractiveImageItem.Factory interactiveImageItemFactory)
    {
        this.interactiveImageItemFactory = interactiveImageItemFactory;
        // Continue waits for the first source placed on a target.
        SetContinueButton(false);
    }

    void Awake()
    {
        CheckReferences();
    }

    public void Init(InteractiveImageSet interactiveImageSet)
    {
        this.interactiveImageSet = interactiveImageSet;

        if (messagePanel != null)
        {
            messagePanel.Init(interactiveImageSet.interactiveImageMessagePanelSettings);
        }
    }

    /// <summary>
    /// Builds the items of the set given to Init, in the order the set lists them.
    /// </summary>
    public override void CreateSet()
    {
        foreach (InteractiveImageItem.Info itemInfo in interactiveImageSet.items)
        {
            CreateItem(itemInfo);
        }

        Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// Sources and targets come from the set's own prefabs when it has them, otherwise from the
    /// item prefab of the settings. Targets are named zoneIdentifier + id, e.g. "Zone2".
    /// </summary>
    void CreateItem(InteractiveImageItem.Info itemInfo)
    {
        GameObject prefab = itemInfo.zoneType == ZoneType.Source ? interactiveImageSet.interactiveImageSourcePrefab :
                            itemInfo.zoneType == ZoneType.Target ? interactiveImageSet.interactiveImageTargetPrefab : null;

        InteractiveImageItem item = prefab != null ? Instantiate(prefab).GetComponent<InteractiveImageItem>() : interactiveImageItemFactory.Create();
        item.transform.SetParent(itemInfo.zoneType == ZoneType.Source ? itemParent : targetParent, false);

        if (itemInfo.zoneType == ZoneType.Target && !string.IsNullOrEmpty(interactiveImageSet.zoneIdentifier))
        {
            item.gameObject.name = interactiveImageSet.zoneIdentifier + itemInfo.id;
        }

        item.Init(itemInfo, this);
        items.Add(item);
    }

    public override void SelectedItem(ActivityItem activityItem)
    {
        currentItem = (InteractiveImageItem)activityItem;
        currentTarget = null;
    }

    public void PointerEnter(InteractiveImageItem target)
    {
        if (currentItem != null)
        {
            currentTarget = target;
        }
    }

    public void PointerExit(InteractiveImageItem target)
    {
        if (currentTarget == target)
        {
            currentTarget = null;
        }
    }

    /// <summary>
    /// Ends the drag. A source let go over a target is placed on it; elsewhere it stays put.
    /// </summary>
    public void DropItem()
    {
        if (currentItem != null && currentTarget != null)
        {
            currentItem.PlaceOn(currentTarget, interactiveImageSet.hideDrops, interactiveImageSet.imageSizeModifier);

            string message = currentItem.ReturnMessage();
            if (interactiveImageSet.showMessages && messagePanel != null && !string.IsNullOrEmpty(message))
            {
                messagePanel.ShowMessage(message);
            }

            SetContinueButton(true);
        }

        currentItem = null;
        currentTarget = null;
    }

    /// <summary>
    /// With no sources the answer is false.
    /// </summary>
    public bool CheckCorrectAnswer()
    {
        List<InteractiveImageItem> sources = items.Where(i => i.zoneType == ZoneType.Source).ToList();

        return sources.Count > 0 && sources.All(i => i.placedOn != null && i.placedOn.info.id == i.info.id);
    }

    public override void ContinueButton()
    {
        base.ContinueButton();

        ReportAnswer(CheckCorrectAnswer());
        ContinueDialog();
    }

    void CheckReferences()
    {
        if (itemParent == null)
        {
            itemParent = transform;
        }

        if (targetParent == null)
        {
            targetParent = itemParent;
        }

        if (messagePanel == null)
        {
            messagePanel = GetComponentInChildren<InteractiveImageMessagePanel>(true);
        }
    }
}

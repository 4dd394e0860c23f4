/*
 * Builds a sorting-order question from a SortingOrderSet and lets the player reorder its items by
 * dragging. CreateSet spawns one SortingOrderItem per entry under itemParent, and each item's
 * SortingHandler reports drag start, hover and drag end back here. While an item is dragged it is
 * held in currentSortingOrderItem, and hovering any other item swaps the two sibling positions,
 * which also rewrites their labels. Awake gives itemParent a fallback, so it has to run before
 * CreateSet.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

public class ScenarioActivitySortingOrder : ScenarioActivityAny
{
    [System.Serializable]
    public class Settings
    {
        public SortingOrderSet sortingOrderSet;
    }

    public class Factory : Factory<ScenarioActivitySortingOrder> { }

    private StemType stemType; //question type
    private SortingOrderItem currentSortingOrderItem;

    private SortingOrderItem.Factory sortingOrderItemFactory;
    private List<SortingOrderItem> items = new List<SortingOrderItem>();
    private Settings settings = new Settings();

    [Inject]
    public void Construct(SortingOrderItem.Factory sortingOrderItemFactory)
    {
        this.sortingOrderItemFactory = sortingOrderItemFactory;
    }

    void Awake()
    {
        CheckReferences();
    }

    public void CreateSet(SortingOrderSet sortingOrderSet)
    {
        settings.sortingOrderSet = sortingOrderSet;

        stemType = UpdateStem(sortingOrderSet.stemText, sortingOrderSet.stemImage);

        foreach (SortingOrderItem.Info itemInfo in sortingOrderSet.items)
        {
            CreateItem(itemInfo);
        }

        Canvas.ForceUpdateCanvases();
    }

    void CreateItem(SortingOrderItem.Info itemInfo)
    {
        SortingOrderItem item = sortingOrderItemFactory.Create();
        // Passing false keeps the prefab's local position, rotation and scale under the new parent
        // instead of preserving its world placement.
        item.transform.SetParent(itemParent.transform,false);

        item.Init(itemInfo, this, settings.sortingOrderSet);
        items.Add(item);
    }

    public override void SelectedItem(ActivityItem activityItem)
    {
        currentSortingOrderItem = (SortingOrderItem)activityItem;
    }

    public void PointerEnter(SortingOrderItem sortingOrderItem)
    {
        // Hovering over an item when no drag is in progress does nothing.
        if (currentSortingOrderItem == null)
            return;

        if (sortingOrderItem != currentSortingOrderItem)
        {
            SwapItems(sortingOrderItem, currentSortingOrderItem);
        }
    }

    void SwapItems(SortingOrderItem sortingOrderItemA, SortingOrderItem sortingOrderItemB)
    {
        // Both indices are read before either item moves, because the first move shifts the
        // indices in between; e.g. with [A,x,B], A goes to 2 giving [x,B,A], then B goes to 0
        // giving [B,x,A].
        int indexItemA = sortingOrderItemA.transform.GetSiblingIndex();
        int indexItemB = sortingOrderItemB.transform.GetSiblingIndex();

        sortingOrderItemA.UpdateOrder(indexItemB);
        sortingOrderItemB.UpdateOrder(indexItemA);
    }

    public void ClearItem()
    {
        currentSortingOrderItem = null;
    }

    public override void ContinueButton()
    {
        base.ContinueButton();

        ContinueDialog();
    }

    void CheckReferences()
    {
        if(itemParent == null)
        {
            itemParent = transform;
        }
    }    
}

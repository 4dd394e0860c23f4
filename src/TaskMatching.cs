/*
 * Builds the matching columns from a MatchingSet, links items in pairs and grades the result. A
 * drag that starts on an interactable item sets currentMatchingItem through SelectedItem. When the
 * pointer then enters an item on the other side, PointerEnter matches the two, and the drag's end
 * calls ClearItem. Each match stores each item's info id on the other, and grading checks only
 * that every left item holds its own id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class TaskMatching : ScenarioActivityAny
{
	//UI
    public Button playButton;
	
    //Variables
    public List<Transform> columnTransforms = new List<Transform>();
    private MatchingItem currentMatchingItem;

    //Lists
    private List<MatchingItem> items = new List<MatchingItem>();

    //References
    private Settings settings = new Settings();

    //Factory
    private MatchingItem.Factory matchingItemFactory;

    [Inject]
    public void Construct(MatchingItem.Factory matchingItemFactory)
    {
        this.matchingItemFactory = matchingItemFactory;
    }

    //Functions

    void Awake()
    {
        if (itemParent == null)
        {
            itemParent = transform;
        }
    }

    //Creates already matched line objects
    public void PreMatchItems()
    {
        var leftItems = ReturnLeftItems();
        var rightItems = ReturnRightItems();

        // Pass n pairs the left and right items whose info id is n. With ids 0 and 1 on both
        // sides, the first two passes match 0 with 0 and 1 with 1, and the third pass finds both
        // lists empty and returns. SingleOrDefault throws when an id appears twice on one side.
        int index = 0;
        foreach (MatchingItem item in items)
        {
            MatchingItem first = null;
            MatchingItem second = null;
            if (leftItems.Any() && rightItems.Any())
            {
                first = leftItems.SingleOrDefault(i => i.info.id == index);
                second = rightItems.SingleOrDefault(i => i.info.id == first.info.id);
                if (first != null && second != null)
                {
                    MatchItems(first, second);
                }
            }
            else
            {
                return;
            }

            // Matched items leave both lists, so the loop stops once either side runs out.
            leftItems.Remove(first);
            rightItems.Remove(second);
            index++;
        }
    }
    
    //Generates items
    public void CreateSet(MatchingSet matchingSet)
    {
        settings.matchingSet = new MatchingSet(matchingSet);

        for (int i = 0; i < matchingSet.matchingColumns.Count; i++)
        {
            //Creates columns
            if (i < columnTransforms.Count)
            {
                // Shuffling before the items are created means their sibling order, and so their
                // letter labels, follow the shuffled order. Columns without a matching transform
                // are skipped.
                if (matchingSet.shuffleItems)
                {
                    Tools.ShuffleListSimple(matchingSet.matchingColumns[i].items);
                }
                CreateColumn(matchingSet.matchingColumns[i], columnTransforms[i]);
            }
        }

        UpdatePlayButton();
    }

    private void UpdatePlayButton()
    {
        // The play button is shown only for sets that start pre-matched.
        playButton.gameObject.SetActive(settings.matchingSet.preMatchItems);
    }

    private void CreateColumn(MatchingColumn matchingColumn, Transform columnTransform)
    {
        foreach (MatchingItem.Info itemInfo in matchingColumn.items)
        {
            CreateItem(itemInfo, matchingColumn, columnTransform);
        }
    }

    private void CreateItem(MatchingItem.Info itemInfo, MatchingColumn matchingColumn, Transform columnTransform)
    {        
        MatchingItem matchingItem = matchingItemFactory.Create();
        // Parented before Init, because Init builds the letter label from the sibling index.
        matchingItem.transform.SetParent(columnTransform, false);

        matchingItem.Init(itemInfo, this, matchingColumn);
        items.Add(matchingItem);
    }

    //When item is pressed
    public override void SelectedItem(ActivityItem activityItem)
    {
        currentMatchingItem = (MatchingItem)activityItem;
    }

    //When pointer enters item area
    public void PointerEnter(MatchingItem matchingItem)
    {
        // Null when no drag is in progress, so hovering alone never matches.
        if (currentMatchingItem == null)
        {
            return;
        }

        // Matches are made only across sides. The dragged item keeps the line, and both items
        // store the other's id, so a left item dragged onto is matched too.
        if (currentMatchingItem != matchingItem && currentMatchingItem.side != matchingItem.side)
        {
            MatchItems(currentMatchingItem, matchingItem);
        }

        // Enabled on any entry during a drag, even when no match was made.
        SetContinueButton(true);
    }

    private void MatchItems(MatchingItem matchingItemA, MatchingItem matchingItemB)
    {
        // Only A draws a line, from its handler to B's.
        matchingItemA.MatchWithItem(matchingItemB);
        matchingItemA.matchedId = matchingItemB.info.id;           
        matchingItemB.matchedId = matchingItemA.info.id;
    }

    public void ShowMatchingLines(bool enable)
    {
        items.ForEach(i => { i.matchingHandler.ShowLine(enable); });    
    }
    
    //Button
    public override void ContinueButton()
    {
        base.ContinueButton();
        CheckCorrectAnswer();
    }

    //Action when pressed
    public void CheckCorrectAnswer()
    {
        // Starts false, so a set with no left items fails. The loop stops at the first left item
        // whose matchedId differs from its own id: with left ids 0 and 1, matching left 1 to right
        // id 0 gives false. Right items are not checked.
        var isCorrect = false;
        foreach (MatchingItem item in ReturnLeftItems())
        {
            isCorrect = item.info.id == item.matchedId;
            if (!isCorrect)
            {
                break;
            }
        }

        if (scenarioManager.debugON)
        {
            DebugMessage();
        }

        ReportAnswer(isCorrect);
        ContinueDialog();
    }

    private void DebugMessage()
    {
        Debug.Log("Card: " + scenarioManager.ReturnCardNumber() + " Task: " +
                  settings.matchingSet.description + " Type: " + taskManager.ReturnCurrentTaskType());

        var leftItems = ReturnLeftItems();
        var rightItems = ReturnRightItems();

        for (int i = 0; i < leftItems.Count; i++)
        {
            // Lists the expected pairs by id, not the matches the user made.
            Debug.Log("LeftItem " + i + " matches with rightItem: " + rightItems
                .First(item => item.info.id == leftItems[i].info.id).info.id);
        }
    }

    private List<MatchingItem> ReturnLeftItems()
    {
        return items.Where(i => i.side == Side.left).ToList();
    }

    private List<MatchingItem> ReturnRightItems()
    {
        return items.Where(i => i.side == Side.right).ToList();
    }

    public void ClearItem()
    {
        currentMatchingItem = null;
    }

    //Factory
    public class Factory : Factory<TaskMatching>
    {
        //Variables

        //References
    }

    //Save class
    [System.Serializable]
    public class Settings
    {
        public MatchingSet matchingSet;
        public string taskDescription;
    }
}

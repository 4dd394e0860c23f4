/*
 * Runs a multiple-choice task. CreateSet builds one MultipleChoiceItem per option info under
 * gridParent, shows the stem text, and groups the toggles when the set has exactly one correct
 * option. A toggle change reported through SelectedItem enables the continue button once any
 * option is on. ContinueButton grades the selection and moves the dialog on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class TaskMultipleChoice : ScenarioActivityAny
{
    //UI
    public Transform gridParent;
    public TMPro.TextMeshProUGUI textPanel;
    public ToggleGroup toggleGroup;

    //Variables
    
    //Lists
    private List<MultipleChoiceItem> items = new List<MultipleChoiceItem>();
    
    //References
    private Settings settings = new Settings();
    
    //Factory
    private MultipleChoiceItem.Factory multipleChoiceItemFactory;
    
    [Inject]
    public void Construct(MultipleChoiceItem.Factory multipleChoiceItemFactory)
    {
        this.multipleChoiceItemFactory = multipleChoiceItemFactory;
    }
    
    //Functions
    
    //Generates items
    public void CreateSet(MultipleChoiceSet multipleChoiceSet)
    {
        // Stored first, because CreateItem reads the label strings from settings.
        settings.multipleChoiceSet = multipleChoiceSet;

        foreach (MultipleChoiceItem.Info info in multipleChoiceSet.itemInfos)
        {
            CreateItem(info);
        }

        UpdateText(settings.multipleChoiceSet.stemText);
        // Runs after the items exist, since it assigns their toggles to the group.
        UpdateToggleGroup();
    }

    private void CreateItem(MultipleChoiceItem.Info itemInfo)
    {
        MultipleChoiceItem multipleChoiceItem = multipleChoiceItemFactory.Create();
        multipleChoiceItem.transform.SetParent(gridParent.transform, false);
        // Parented before Init so the item's label is built from its final sibling index.
        multipleChoiceItem.Init(itemInfo, this, settings.multipleChoiceSet.startString, settings.multipleChoiceSet.separatorString);
        items.Add(multipleChoiceItem);
    }

    private void UpdateText(string txt)
    {
        textPanel.text = txt;
    }

    private List<int> GetCorrectAnswerIndexes(List<MultipleChoiceItem> list)
    {
        // Positions in the given list of items whose option is correct; the next method does the
        // same for toggles that are on.
        var trueList = new List<int>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isCorrect)
            {
                trueList.Add(i);
            }
        }

        return trueList;
    }

    private List<int> GetSelectedAnswersIndexes(List<MultipleChoiceItem> list)
    {
        var selectedIndexes = new List<int>();

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].toggle.isOn)
            {
                selectedIndexes.Add(i);
            }
        }

        return selectedIndexes;
    }

    //When pressed
    public override void ContinueButton()
    {
        base.ContinueButton();
        CheckCorrectAnswer();
    }

    public void CheckCorrectAnswer()
    {
        var correctItems = items.Where(i => i.isCorrect).ToList();
        var selectedItems = items.Where(i => i.toggle.isOn).ToList();
        // Intersect keeps the selected items that are also correct. With no correct options and
        // nothing selected, all counts are zero and the answer passes.
        var finalItems = selectedItems.Intersect(correctItems).ToList();

        if (scenarioManager.debugON)
        {
            DebugMessage(selectedItems, correctItems);
        }

        // Passes when every correct option is selected and no wrong one: with correct {B} and
        // selected {A, B}, the extra A gives false.
        ReportAnswer(finalItems.Count >= correctItems.Count && finalItems.Count == selectedItems.Count);
        ContinueDialog();
    }

    private void DebugMessage(List<MultipleChoiceItem> selectedItems, List<MultipleChoiceItem> correctItems)
    {
        Debug.Log("Card: " + scenarioManager.ReturnCardNumber() + " Task: " +
                  settings.multipleChoiceSet.description + " Type: " + taskManager.ReturnCurrentTaskType());

        string debugMessage = "Selected: ";
        // Option labels follow "Selected:", and each correct one is prefixed with "Correct:".
        selectedItems.ForEach(i => { debugMessage = debugMessage + i.itemText.text + " "; });
        correctItems.ForEach(i => { debugMessage = debugMessage + " Correct: " + i.itemText.text + " ";});
        debugMessage += Environment.NewLine;
        Debug.Log(debugMessage);
    }

    private void UpdateToggleGroup()
    {
        // Counts over the option infos rather than the created items.
        var trueAnswers = settings.multipleChoiceSet.itemInfos.Count(item => item.IsCorrect);        

        // With no correct option, only a warning is logged and the toggles stay independent.
        if (trueAnswers == 0)
        {
            Debug.LogWarning("No correct answer on task: " + settings.multipleChoiceSet.description);
            return;
        }
        
        // One correct option: every toggle joins the group, so turning one on turns the others
        // off. With more, toggles stay independent so several can be picked.
        if (trueAnswers == 1)
        {
            items.ForEach(item => { item.toggle.group = toggleGroup;});
        }
    }

    public override void SelectedItem(ActivityItem activityItem)
    {
        CheckContinueButton();
    }

    private void CheckContinueButton()
    {
        // Enables the button when any toggle is on; nothing here turns it off again, even if the
        // last toggle is turned off.
        foreach (MultipleChoiceItem item in items)
        {
            if (item.toggle.isOn)
            {
                SetContinueButton(true);
                return;
            }
        }
    }

    public void CheckToggleItem(MultipleChoiceItem multipleChoiceItem)
    {
        // Flips the option's toggle; an image click on the item reaches here through
        // UpdateImageStatus.
        multipleChoiceItem.toggle.isOn = !multipleChoiceItem.toggle.isOn;
    }

    //Factory
    public class Factory : Factory<TaskMultipleChoice>
    {
        //Variables

        //References
    }
    
    [System.Serializable]
    public class Settings
    {
        public MultipleChoiceSet multipleChoiceSet;
    }
}

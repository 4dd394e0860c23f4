/*
 * One question of a reading task, holding its answer sub-items. Init labels the question from its
 * sibling position and creates a sub-item for each entry in its info through the injected factory.
 * It then sets up the answer toggles. CheckCorrectAnswer compares the selected sub-items with the
 * correct ones, and a toggle change is reported to the task through SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class MultipleChoiceReadingItem : ActivityItem
{
    //UI
    public Transform subItemParent;
    public TextMeshProUGUI itemOrderText;
    public ToggleGroup toggleGroup;

    //Variables
    
    //Lists
    private List<MultipleChoiceReadingSubItem> subItems = new List<MultipleChoiceReadingSubItem>();

    //References
    private TaskMultipleChoiceReading taskMultipleChoiceReading;
    private Info itemInfo;

    //Factory
    private MultipleChoiceReadingSubItem.Factory multipleChoiceReadingSubItemFactory;

    [Inject]
    public void Construct(MultipleChoiceReadingSubItem.Factory multipleChoiceReadingSubItemFactory)
    {
        this.multipleChoiceReadingSubItemFactory = multipleChoiceReadingSubItemFactory;
    }

    //Functions
    void Awake()
    {
        // Falls back to a ToggleGroup on the same object when none is assigned.
        if (toggleGroup == null)
        {
            toggleGroup = GetComponent<ToggleGroup>();
        }
    }
    
    public void Init(Info info, TaskMultipleChoiceReading taskMultipleChoiceReading)
    {
        base.Init(info, taskMultipleChoiceReading);
        this.taskMultipleChoiceReading = taskMultipleChoiceReading;
        this.itemInfo = info;

        // Question labels use the set's item order string and separator; sub-items use the
        // sub-item strings.
        UpdateOrderText(itemOrderText, this.taskMultipleChoiceReading.settings.multipleChoiceReadingSet.itemOrderText,
            this.taskMultipleChoiceReading.settings.multipleChoiceReadingSet.itemSeparatorString);

        foreach (MultipleChoiceReadingSubItem.Info subInfo in info.subItems)
        {
            CreateSubItem(subInfo);
        }

        // Runs after the loop, since it counts correct answers over the whole list of sub-item
        // infos.
        UpdateToggleGroup();
    }
    
    //Creates subitems under item and maps their info
    public void CreateSubItem(MultipleChoiceReadingSubItem.Info info)
    {        
        MultipleChoiceReadingSubItem multipleChoiceReadingSubItem = multipleChoiceReadingSubItemFactory.Create();
        // Parented with worldPositionStays false, so the sub-item adopts subItemParent's local
        // space.
        multipleChoiceReadingSubItem.transform.SetParent(subItemParent.transform, false);

        multipleChoiceReadingSubItem.Init(info, this, this.taskMultipleChoiceReading.settings.multipleChoiceReadingSet.subItemOrderText, this.taskMultipleChoiceReading.settings.multipleChoiceReadingSet.subItemSeparatorString);        
        subItems.Add(multipleChoiceReadingSubItem);
    }
    
    private void UpdateToggleGroup()
    {
        var trueAnswers = itemInfo.subItems.Count(item => item.isCorrect);
        
        // A question with no correct sub-item is not held: the dialog continues at once and a
        // warning names the task.
        if (trueAnswers == 0)
        {
            taskMultipleChoiceReading.ContinueDialog();
            Debug.LogWarning("No correct answer on task: " + this.taskMultipleChoiceReading.settings.multipleChoiceReadingSet.description + " ItemId: " + itemOrderText.text);
            return;
        }

        // With exactly one correct answer, every toggle joins the group, so choosing one turns the
        // rest off. With several, toggles stay independent so more than one can be picked.
        if (trueAnswers == 1)
        {
            itemInfo.subItems.ForEach(item => { item.toggle.group = toggleGroup;});
        }
    }
    
    public void UpdateOrderText(TextMeshProUGUI textMeshProUGUI, string orderString, string separatorString)
    {
        if(textMeshProUGUI != null)
        {
            textMeshProUGUI.text = orderString; 
        }
        
        // Convert.ToChar needs a one-character string. The label is that character shifted by the
        // sibling index: "1" at index 2 gives "3", followed by the separator.
        var asciiStart = System.Convert.ToChar(orderString); 
        textMeshProUGUI.text = (char)(asciiStart + transform.GetSiblingIndex()) + separatorString;
    }
    
    public bool CheckCorrectAnswer()
    {
        var correctItems = ReturnCorrectSubItems();
        var selectedItems = ReturnSelectedSubItems();

        if (correctItems == null || selectedItems == null)
        {
            return false;
        }

        // True when every correct sub-item is selected and no other. Both lists keep the sub-items'
        // order, so they are equal exactly then.
        return correctItems.SequenceEqual(selectedItems);
    }

    public List<MultipleChoiceReadingSubItem> ReturnSelectedSubItems()
    {
        return subItems.Where(item => item.toggle.isOn).ToList();
    }

    public List<MultipleChoiceReadingSubItem> ReturnCorrectSubItems()
    {
        return subItems.Where(item => item.isCorrect).ToList();
    }

    public void UpdateToggleStatus()
    {
        // Hands this question to the task as the item that changed.
        scenarioActivityAny.SelectedItem(this);
    }

    //Factory
    public class Factory : Factory<MultipleChoiceReadingItem>
    {
        //Variables
        //References
    }
    
    [System.Serializable]
    public class Info : InfoAny
    {
        public List<MultipleChoiceReadingSubItem.Info> subItems = new List<MultipleChoiceReadingSubItem.Info>();
    }
}

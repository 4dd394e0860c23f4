/*
 * One option of a multiple-choice task: a toggle with a bold letter label and an optional image.
 * TaskMultipleChoice reads its isCorrect flag and toggle state to grade the answer. Clicks on the
 * image are passed to the task, which flips the toggle.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

public class MultipleChoiceItem : ActivityItem
{
    //UI
    public TextMeshProUGUI itemText;
    public Toggle toggle;
    public Image image;
    
    //Variables
    [HideInInspector]
    public bool isCorrect;
    private string startString;
    private string separatorString;
    
    //References
    private TaskMultipleChoice taskMultipleChoice;
    
    //External references
    [Inject]
    public void Construct()
    {
    }
    
    //Functions
    public void Init(Info info, TaskMultipleChoice taskMultipleChoice, string startString, string separatorString)
    {
        base.Init(info, taskMultipleChoice);
        this.taskMultipleChoice = taskMultipleChoice;
        this.startString = startString;
        this.separatorString = separatorString;
        UpdateSprite(info.sprite);
        UpdateText();
        // Options start unselected, whatever state the prefab had.
        toggle.isOn = false;
        isCorrect = info.IsCorrect;
    }
    
    public void UpdateText()
    {
        if (itemText == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(startString))
        {
            // The letter is the first character of startString shifted by the sibling index: with
            // "A" and index 2 the label is "C". An empty startString leaves the text as it was.
            var asciiStart = startString[0];
            itemText.text = "<b>" + (char)(asciiStart + transform.GetSiblingIndex()) + separatorString + "</b>"; 
        }
    }
    
    public void UpdateSprite(Sprite sprite)
    {
        if (image != null)
        {
            // A null sprite clears the image.
            image.sprite = sprite;
        }
    }
    
    public void ItemClick()
    {
        scenarioActivityAny.PlayClickSound();
    }

    public void UpdateToggleStatus()
    {
        toggle.isOn = !toggle.isOn;
    }
    
    public void UpdateImageStatus()
    {
        taskMultipleChoice.CheckToggleItem(this);
    }
    
    //Factory
    public class Factory : Factory<MultipleChoiceItem>
    {
        //Variables
        //References
    }
    
    [System.Serializable]
    public class Info : ActivityItem.InfoAny
    {
        public Sprite sprite;
        public bool IsCorrect;
    }
}

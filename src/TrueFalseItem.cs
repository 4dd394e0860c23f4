/*
 * One true/false statement with a True toggle and a False toggle. Init sets the text, clears both
 * toggles and stores the expected answer, while the toggle and click events forward to the owning
 * activity.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Zenject;

public class TrueFalseItem : ActivityItem
{
    public class Factory : Factory<TrueFalseItem> { }

    [System.Serializable]
    public class Info : InfoAny
    {
        public string text;
        public bool isCorrect;
    }

    public TextMeshProUGUI text;
    public Toggle toggleTrue;
    public Toggle toggleFalse;

    [HideInInspector] public bool isCorrect;

    public void Init(Info info, TaskTrueFalse taskTrueFalse)
    {
        base.Init(info, taskTrueFalse);

        scenarioActivityAny = taskTrueFalse;
        UpdateText(info.text);
        // Both toggles start off, so an item left untouched is scored wrong whatever its flag.
        toggleTrue.isOn = toggleFalse.isOn = false;
        isCorrect = info.isCorrect;
    }

    public void UpdateText(string txt)
    {
        if(text != null)
        {
            text.text = txt;
        }
    }

    //Check matching items
    public bool CheckCorrectAnswer()
    {
        // && binds before ||, so a true statement needs toggleTrue on and a false one needs
        // toggleFalse on.
        return (isCorrect && toggleTrue.isOn || !isCorrect && toggleFalse.isOn);
    }

    public void UpdateToggleStatus()
    {
        scenarioActivityAny.SelectedItem(this);
    }

    public void ItemClick()
    {
        scenarioActivityAny.PlayClickSound();
    }
}

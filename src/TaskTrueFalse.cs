/*
 * Runs a true/false task: CreateSet spawns one TrueFalseItem per statement in the set, and
 * Continue scores them all at once. The continue button is enabled from injection onward and again
 * on each selection, so submitting does not wait for any item to be answered. An item counts only
 * when its chosen toggle matches its flag, and the reported answer is correct only when every item
 * counts.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using UnityEngine.UI;

public class TaskTrueFalse : ScenarioActivityAny
{
    [System.Serializable]
    public class Settings
    {
        public TrueFalseSet trueFalseSet;
    }

    public class Factory : Factory<TaskTrueFalse> { }

    private StemType stemType; //question type
    private TrueFalseItem.Factory trueFalseItemFactory;

    private List<TrueFalseItem> items = new List<TrueFalseItem>();
    private Settings settings = new Settings();

    //Context dependency injection
    [Inject]
    public void Construct(TrueFalseItem.Factory trueFalseItemFactory)
    {
        this.trueFalseItemFactory = trueFalseItemFactory;

        SetContinueButton(true);
    }

    //Populate
    public void CreateSet(TrueFalseSet trueFalseSet)
    {
        settings.trueFalseSet = trueFalseSet;

        stemType = UpdateStem(trueFalseSet.stemText, trueFalseSet.stemImage);

        //foreach answer in set
        foreach (TrueFalseItem.Info itemInfo in trueFalseSet.items)
        {
            CreateItem(itemInfo);
        }

        Canvas.ForceUpdateCanvases();
    }

    //Select answer in list
    public override void SelectedItem(ActivityItem activityItem)
    {
        CheckContinueButton();
    }

    //If an answer is selected, enable continue button
    void CheckContinueButton()
    {
        SetContinueButton(true);
    }

    void CheckToggleItem(CorrectChoiceImageItem correctChoiceImageItem)
    {
        correctChoiceImageItem.toggle.isOn = !correctChoiceImageItem.toggle.isOn;
    }

    public override void ContinueButton()
    {
        base.ContinueButton();
        CheckCorrectAnswer();
    }

    public void CheckCorrectAnswer()
    {
        // E.g. 4 items with 3 matching give numCorrect 3 and a wrong answer; an empty set gives 0
        // == 0 and is reported correct.
        int numCorrect = (from item in items
                          where (item.CheckCorrectAnswer())
                          select item).Count();

        bool correct = items.Count == numCorrect;

        if (scenarioManager.debugON)
        {
            Debug.Log("Card: " + scenarioManager.ReturnCardNumber() + " Task: " + settings.trueFalseSet.description + " Type: " + taskManager.ReturnCurrentTaskType());
            // The debug output lists the statements flagged true, not the toggles the player
            // chose.
            List<TrueFalseItem> correctItems = items.Where(item => item.isCorrect).ToList();
            correctItems.ForEach(i => Debug.Log("TrueItems: " + i.text.text));
        }

        ReportAnswer(items.Count == numCorrect);

        ContinueDialog();
    }

    void CreateItem(TrueFalseItem.Info itemInfo)
    {
        TrueFalseItem item = trueFalseItemFactory.Create(); //create instance via factory

        // Passing false keeps the prefab's local layout values under the new parent.
        item.transform.SetParent(itemParent.transform, false);

        item.Init(itemInfo, this);
        items.Add(item);
    }
}

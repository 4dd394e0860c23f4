/*
 * Runs an image-choice task. CreateSet stores the set, updates the stem, creates one item per
 * answer under itemParent, and then decides whether the toggles are exclusive. Continue compares
 * the toggled items with the correct ones, reports the result and moves the dialog on.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenject;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TaskCorrectChoiceImage : ScenarioActivityAny
{
	public ToggleGroup toggleGroup;

	private StemType stemType;

	private CorrectChoiceImageItem.Factory correctChoiceImageItemFactory;

	private List<CorrectChoiceImageItem> items = new List<CorrectChoiceImageItem>();
	private Settings settings = new Settings();

	[Inject]
	public void Construct(CorrectChoiceImageItem.Factory correctChoiceImageItemFactory)
	{
		this.correctChoiceImageItemFactory = correctChoiceImageItemFactory;
	}

	void Awake()
	{
		if (itemParent == null)
		{
			itemParent = this.transform;
		}
	}

	public void CreateSet(CorrectChoiceImageSet correctChoiceImageSet)
	{
		settings.correctChoiceImageSet = correctChoiceImageSet;
		stemType = UpdateStem(settings.correctChoiceImageSet.stemText, settings.correctChoiceImageSet.stemImage);

		foreach (CorrectChoiceImageItem.Info info in correctChoiceImageSet.items)
		{
			CreateItem(info);
		}
		UpdateToggleGroup();
		Canvas.ForceUpdateCanvases();
	}

	void UpdateToggleGroup()
	{
		// With exactly one correct answer every toggle joins toggleGroup, so choosing one clears
		// the others; with several, the toggles stay independent for multi-select. Zero correct
		// answers only log a warning, and such a task passes only when nothing is toggled.
		int correctAnswers = settings.correctChoiceImageSet.items.Count(item => item.isCorrect);

		if (correctAnswers == 0)
		{
			Debug.LogWarning("No correct answer on task: " + settings.correctChoiceImageSet.description);
		}
		else if (correctAnswers == 1)
		{
			items.ForEach((item) => {
				item.toggle.group = toggleGroup;
			});
		}
	}

	public override void SelectedItem(ActivityItem activityItem)
	{
	}
	
	public override void ContinueButton()
	{
		base.ContinueButton();
		// The base handler runs before the answer is checked.
		CheckCorrectAnswer();
	}

	public void CheckCorrectAnswer()
	{
		if (scenarioManager.debugON)
		{
			DebugMessage();
		}

		// Passes when every correct item is selected and no wrong one. Both lists keep the items'
		// order, so they are equal exactly then.
		bool isEqual = ReturnSelectedItems().SequenceEqual(ReturnCorrectItems());
		ReportAnswer(isEqual);
		ContinueDialog();
	}

	void DebugMessage()
	{
		Debug.Log("Card: " + scenarioManager.ReturnCardNumber() + " Task: " + settings.correctChoiceImageSet.description + " Type: " + taskManager.ReturnCurrentTaskType());
		string debugMessage = "Selected: ";
		// Builds one line with the selected texts first, then each correct text prefixed by
		// "Correct:".
		ReturnSelectedItems().ForEach(i => debugMessage += i.itemText.text + " ");
		ReturnCorrectItems().ForEach(i => debugMessage += " Correct: " + i.itemText.text + " ");
		debugMessage += Environment.NewLine;
		Debug.Log(debugMessage);
	}

	void CreateItem(CorrectChoiceImageItem.Info itemInfo)
	{
		CorrectChoiceImageItem item = correctChoiceImageItemFactory.Create();
		// Parented before Init so each item's label letter uses its final sibling index.
		item.transform.SetParent(itemParent.transform, false);
		item.Init(itemInfo, this, settings.correctChoiceImageSet.startString, settings.correctChoiceImageSet.separatorString);
		items.Add(item);
	}

	List<CorrectChoiceImageItem> ReturnCorrectItems()
	{
		return items.Where((i) => i.isCorrect).ToList();
	}

	List<CorrectChoiceImageItem> ReturnSelectedItems()
	{
		// Selection is read from the toggles at the moment of the call.
		return items.Where((i) => i.toggle.isOn).ToList();
	}

	public class Factory : Factory<TaskCorrectChoiceImage>
	{

	}

	[Serializable]
	public class Settings
	{
		public CorrectChoiceImageSet correctChoiceImageSet;
	}
}

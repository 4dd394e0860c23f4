using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Reading-comprehension task: a stem text with numbered gaps, followed by one multiple-choice item
/// per gap; the answer counts as right only if every item is answered correctly.
/// </summary>
public class TaskMultipleChoiceReading : ScenarioActivityAny
{
	#region variables

	#region Zenject

	private MultipleChoiceReadingItem.Factory multipleChoiceReadingItemFactory;

	#endregion Zenject

	private MultipleChoiceReadingItem multipleChoiceReadingItem;

	/// <summary>
	/// Holds the created items in set order; CheckCorrectAnswer and DebugMessage walk this list.
	/// </summary>
	private List<MultipleChoiceReadingItem> items = new List<MultipleChoiceReadingItem>();

	[HideInInspector]
	public Settings settings = new Settings();

	#endregion variables

	#region click functions

	[Inject]
	public void Construct(MultipleChoiceReadingItem.Factory multipleChoiceReadingItemFactory)
	{
		this.multipleChoiceReadingItemFactory = multipleChoiceReadingItemFactory;
	}

	public void UpdateContinueButton()
	{
		SetContinueButton(true);
	}

	#endregion click functions

	#region create

	/// <summary>
	/// Creates the set.
	/// </summary>
	/// <param name="multipleChoiceReadingSet">Set.</param>
	public void CreateSet(MultipleChoiceReadingSet multipleChoiceReadingSet)
	{
		settings.multipleChoiceReadingSet = multipleChoiceReadingSet;
		// The stem is built before the items are created, so the gap numbers 1, 2, 3 appear in the
		// text in the same order the items are added below.
		CreateTaskText(multipleChoiceReadingSet.stemTextList, multipleChoiceReadingSet.gapText);

		foreach (MultipleChoiceReadingItem.Info itemInfo in multipleChoiceReadingSet.items)
		{
			CreateItem(itemInfo);
		}

		// Forces a layout pass so the freshly parented items get their final size and position
		// before the first frame is drawn.
		Canvas.ForceUpdateCanvases();
	}

	#endregion create

	#region gameplay

	/// <summary>
	/// Check and updates the continue button according to the current Tap topology
	/// </summary>
	public override void SelectedItem(ActivityItem activityItem)
	{
		CheckContinueButton();
	}

	private void CheckContinueButton()
	{
		SetContinueButton(true);
	}

	public override void ContinueButton()
	{
		base.ContinueButton();
		CheckCorrectAnswer();
	}

	/// <summary>
	/// Stops at the first wrong item. With an empty item list the loop never runs and false is
	/// reported.
	/// </summary>
	public void CheckCorrectAnswer()
	{
		//check if the selected items of all MultipleChoiceReadingItems are correct
		bool correct = false;
		foreach (MultipleChoiceReadingItem item in items)
		{
			correct = item.CheckCorrectAnswer();
			if (!correct)
			{
				break;
			}
		}

		if (scenarioManager.debugON)
		{
			DebugMessage();
		}

		// Reports the answer before ContinueDialog, because ContinueDialog destroys this object.
		ReportAnswer(correct);
		ContinueDialog();
	}

	/// <summary>
	/// Debugs the message.
	/// </summary>
	private void DebugMessage()
	{
		Debug.Log("Card: " + scenarioManager.ReturnCardNumber() + " Task: " + settings.multipleChoiceReadingSet.description + " Type: " + taskManager.ReturnCurrentTaskType());

		foreach (MultipleChoiceReadingItem item in items)
		{
			string debugMessage = "Selected: ";
			
			//get selected items
			item.ReturnSelectedSubItems().ForEach(i => debugMessage += i.subItemText.text + " ");

			//get correct items just for debugging
			item.ReturnCorrectSubItems().ForEach(i => debugMessage += " Correct: " + i.subItemText.text + " ");

			debugMessage += Environment.NewLine;
			Debug.Log(debugMessage);
		}
	}

	#endregion gameplay

	#region utility

	private void CreateTaskText(List<string> txtList, string gapText)
	{
		int counter = 0;
		foreach (string txt in txtList)
		{
			// Every piece except the last is followed by a bold gap number and the gap text. For
			// example, ["A", "B", "C"] with gap "___" gives "A <b>1)</b> ___ B <b>2)</b> ___ C".
			// The counter is the piece's index, so a piece with the same text as the last still
			// gets its gap.
			stemText.text += (counter < txtList.Count - 1 ? txt + " <b>" + ++counter + ")</b> " + gapText + " " : txt);
		}
	}

	#endregion utility

	#region creation

	private void CreateItem(MultipleChoiceReadingItem.Info itemInfo)
	{
		multipleChoiceReadingItem = multipleChoiceReadingItemFactory.Create();
		// The false argument keeps the local layout values, so the UI layout under itemParent
		// places the item.
		multipleChoiceReadingItem.transform.SetParent(itemParent.transform, false); //needed for correct position of new item
		multipleChoiceReadingItem.Init(itemInfo, this);
		items.Add(multipleChoiceReadingItem);
	}

	#endregion creation

	#region other

	public class Factory : Factory<TaskMultipleChoiceReading>
	{
	}

	[Serializable]
	public class Settings
	{
		public MultipleChoiceReadingSet multipleChoiceReadingSet;
	}
	#endregion other

}

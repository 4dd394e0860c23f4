using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Zenject;

/// <summary>
/// Typed-answer task, shared by the task, rebus and riddle sub-types. The answer counts as right
/// only when every item's typed text matches its answer.
/// </summary>
public class TaskInputText : ScenarioActivityAny
{
	#region variables

	public TextMeshProUGUI headerText;

	private InputTextItem.Factory inputTextItemFactory;

	/// <summary>
	/// Holds the created items in set order.
	/// </summary>
	private List<InputTextItem> items = new List<InputTextItem>();

	[HideInInspector]
	public Settings settings = new Settings();

	#endregion variables

	[Inject]
	public void Construct(InputTextItem.Factory inputTextItemFactory)
	{
		this.inputTextItemFactory = inputTextItemFactory;

		// Empty answers are allowed; they count as wrong.
		SetContinueButton(true);
	}

	#region create

	/// <summary>
	/// Applies the sub-type's settings; called before CreateSet, whose items read them.
	/// </summary>
	public void UpdateSubSet(InputTextSubSet inputTextSubSet)
	{
		settings.inputTextSubSet = inputTextSubSet;

		if (headerText != null)
		{
			headerText.text = inputTextSubSet.headerText;
		}
	}

	public void CreateSet(InputTextSet inputTextSet)
	{
		settings.inputTextSet = inputTextSet;

		UpdateStem(inputTextSet.stemText, inputTextSet.stemImage);

		foreach (InputTextItem.Info itemInfo in inputTextSet.items)
		{
			CreateItem(itemInfo);
		}

		Canvas.ForceUpdateCanvases();

		// The first field takes the keyboard right away.
		if (items.Count > 0)
		{
			items[0].textMeshInputField.ActivateInputField();
		}
	}

	private void CreateItem(InputTextItem.Info itemInfo)
	{
		InputTextItem item = inputTextItemFactory.Create();
		item.transform.SetParent(itemParent.transform, false);
		item.Init(itemInfo, this);
		items.Add(item);
	}

	#endregion create

	#region gameplay

	public override void SelectedItem(ActivityItem activityItem)
	{
		SetContinueButton(true);
	}

	public override void ContinueButton()
	{
		base.ContinueButton();
		CheckCorrectAnswer();
	}

	public void CheckCorrectAnswer()
	{
		bool correct = items.TrueForAll(item => item.CheckCorrectAnswer());

		if (scenarioManager.debugON)
		{
			Debug.Log("Card: " + scenarioManager.ReturnCardNumber() + " Task: " + settings.inputTextSet.description + " Type: " + settings.inputTextSet.taskSubType);
		}

		// Reported before ContinueDialog, which destroys this object.
		ReportAnswer(correct);
		ContinueDialog();
	}

	#endregion gameplay

	#region other

	public class Factory : Factory<TaskInputText>
	{
	}

	[Serializable]
	public class Settings
	{
		public InputTextSubSet inputTextSubSet;
		public InputTextSet inputTextSet;
	}

	#endregion other
}

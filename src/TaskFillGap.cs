using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Zenject;

/// <summary>
/// Fill-in task: a text of plain pieces and typed gaps. Focus moves on to the next gap when one is
/// full and back to the previous one on Backspace at a gap's start; the answer is right only when
/// every gap holds its answer.
/// </summary>
public class TaskFillGap : ScenarioActivityAny
{
	#region variables

	#region Zenject

	private FillGapItem.Factory fillGapItemFactory;
	private FillGapPlainTextItem.Factory fillGapPlainTextItemFactory;

	#endregion Zenject

	/// <summary>
	/// The gaps in text order; focus moves along this list.
	/// </summary>
	private List<FillGapItem> items = new List<FillGapItem>();

	[HideInInspector]
	public Settings settings = new Settings();

	#endregion variables

	[Inject]
	public void Construct(FillGapItem.Factory fillGapItemFactory, FillGapPlainTextItem.Factory fillGapPlainTextItemFactory)
	{
		this.fillGapItemFactory = fillGapItemFactory;
		this.fillGapPlainTextItemFactory = fillGapPlainTextItemFactory;

		// Gaps may be left empty; they then count as wrong.
		SetContinueButton(true);
	}

	#region create

	public void CreateSet(FillGapSet fillGapSet)
	{
		// Stored first, because every gap reads inputFieldFocus from here.
		settings.fillGapSet = fillGapSet;

		for (int i = 0; i < Mathf.Max(fillGapSet.plainTextList.Count, fillGapSet.items.Count); i++)
		{
			if (i < fillGapSet.plainTextList.Count)
			{
				CreatePlainText(fillGapSet.plainTextList[i]);
			}

			if (i < fillGapSet.items.Count)
			{
				CreateItem(fillGapSet.items[i]);
			}
		}

		Canvas.ForceUpdateCanvases();

		// The first gap takes the keyboard right away.
		if (items.Count > 0)
		{
			items[0].textMeshInputField.ActivateInputField();
		}
	}

	private void CreatePlainText(string text)
	{
		FillGapPlainTextItem plainTextItem = fillGapPlainTextItemFactory.Create();
		plainTextItem.transform.SetParent(itemParent.transform, false);
		plainTextItem.Init(text);
	}

	private void CreateItem(FillGapItem.Info itemInfo)
	{
		FillGapItem item = fillGapItemFactory.Create();
		item.transform.SetParent(itemParent.transform, false);
		item.Init(itemInfo, this);
		items.Add(item);
	}

	#endregion create

	#region focus

	/// <summary>
	/// Gives focus to the gap after the field's one; nothing happens after the last gap.
	/// </summary>
	public void FocusNextInputField(TMP_InputField inputField, InputFieldFocus inputFieldFocus)
	{
		int index = items.FindIndex(item => item.textMeshInputField == inputField);

		if (index < 0 || index + 1 >= items.Count || inputFieldFocus == InputFieldFocus.DoNotFocus)
		{
			return;
		}

		FocusInputField(inputField, items[index + 1].textMeshInputField, inputFieldFocus);
	}

	/// <summary>
	/// Gives focus to the gap before the field's one; nothing happens at the first gap. With
	/// removeLastCharacter the Backspace that moved back also deletes that gap's last character.
	/// </summary>
	public void FocusPreviousInputField(TMP_InputField inputField, InputFieldFocus inputFieldFocus, bool removeLastCharacter)
	{
		int index = items.FindIndex(item => item.textMeshInputField == inputField);

		if (index < 1 || inputFieldFocus == InputFieldFocus.DoNotFocus)
		{
			return;
		}

		TMP_InputField previous = items[index - 1].textMeshInputField;

		if (removeLastCharacter && previous.text.Length > 0)
		{
			previous.text = previous.text.Substring(0, previous.text.Length - 1);
		}

		FocusInputField(inputField, previous, inputFieldFocus);
	}

	/// <summary>
	/// BeforeFillCharacter puts the caret at the gap's start, AfterFillCharacter behind the
	/// characters already typed, LastCharacter on the gap's last slot (before the last character of
	/// a full gap).
	/// </summary>
	private void FocusInputField(TMP_InputField current, TMP_InputField target, InputFieldFocus inputFieldFocus)
	{
		current.DeactivateInputField();
		target.ActivateInputField();

		int length = target.text.Length;
		if (inputFieldFocus == InputFieldFocus.BeforeFillCharacter)
		{
			target.caretPosition = 0;
		}
		else if (inputFieldFocus == InputFieldFocus.AfterFillCharacter)
		{
			target.caretPosition = length;
		}
		else
		{
			target.caretPosition = Mathf.Max(0, Mathf.Min(length, target.characterLimit - 1));
		}
	}

	#endregion focus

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

	/// <summary>
	/// A gap matches when its text equals the answer, letter case aside; spaces count, as the gap
	/// shows them.
	/// </summary>
	public void CheckCorrectAnswer()
	{
		bool correct = items.TrueForAll(item => string.Equals(item.textMeshInputField.text, item.itemInfo.answerText, StringComparison.OrdinalIgnoreCase));

		if (scenarioManager.debugON)
		{
			Debug.Log("Card: " + scenarioManager.ReturnCardNumber() + " Task: " + settings.fillGapSet.description + " Type: " + taskManager.ReturnCurrentTaskType());
		}

		// Reported before ContinueDialog, which destroys this object.
		ReportAnswer(correct);
		ContinueDialog();
	}

	#endregion gameplay

	#region other

	public class Factory : Factory<TaskFillGap>
	{
	}

	[Serializable]
	public class Settings
	{
		public FillGapSet fillGapSet;
	}

	#endregion other
}

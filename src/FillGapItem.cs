/*
 * One gap of a fill-the-gap task: an input field limited to the answer's length, drawn over a row
 * of underscores, that hands focus to the neighbouring gap once it is full or when backspace goes
 * past its start.
 */
using System;
using Zenject;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FillGapItem : ActivityItem
{
	public TMP_InputField textMeshInputField;
	public TextMeshProUGUI backgroundText;

	[HideInInspector]
	public Info itemInfo;

	private int caretPosition;
	private TaskFillGap taskFillGap;

	public void Init(Info info, TaskFillGap taskFillGap)
	{
		base.Init(info, taskFillGap);
		this.taskFillGap = taskFillGap;
		itemInfo = info;
		UpdateText(info.answerText);
		UpdateCharacterLimit(info.answerText);
		textMeshInputField.caretPosition = 0;
	}

	void Update()
	{
		if (!textMeshInputField.isFocused)
		{
			return;
		}

		// Backspace at caret 0 makes this -1, which sends focus to the last character of the
		// previous field.
		caretPosition = textMeshInputField.caretPosition;

		if (Input.GetKeyDown(KeyCode.Backspace))
		{
			caretPosition--;
		}

		if (caretPosition == -1)
		{
			taskFillGap.FocusPreviousInputField(textMeshInputField, InputFieldFocus.LastCharacter, true);
		}
	}

	public void FocusNextInputField()
	{
		if (textMeshInputField.text.Length == 0 && caretPosition == -1)
		{
			taskFillGap.FocusPreviousInputField(textMeshInputField, InputFieldFocus.LastCharacter, false);
		}

		// The limit equals the answer length, so a full field passes focus to the next gap using
		// the set's focus mode.
		if (textMeshInputField.text.Length == textMeshInputField.characterLimit)
		{
			taskFillGap.FocusNextInputField(textMeshInputField, taskFillGap.settings.fillGapSet.inputFieldFocus);
			return;
		}
	}

	public void UpdateText(string txt)
	{
		if (backgroundText == null)
		{
			return;
		}

		backgroundText.text = string.Empty;

		// Each non-space character becomes an underscore and spaces stay, so "to be" shows as "__
		// __".
		for (int i = 0; i < txt.Length; i++)
		{
			if (string.Compare(txt[i].ToString(), " ") != 0)
			{
				backgroundText.text += "_";
			}
			else
			{
				backgroundText.text += " ";
			}
		}
	}

	void UpdateCharacterLimit(string txt)
	{
		if (textMeshInputField != null)
		{
			textMeshInputField.characterLimit = txt.Length;
		}
	}

	public class Factory : Factory<FillGapItem>
	{
	}

	[Serializable]
	public class Info : InfoAny
	{
		public Sprite sprite;
		public string answerText;
	}
}

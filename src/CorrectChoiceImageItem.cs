/*
 * One selectable answer of an image-choice task: it keeps its correct flag, starts with its toggle
 * off, and shows its text behind an optional bold letter label, while a click only plays the
 * task's click sound.
 */
using System;
using Zenject;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CorrectChoiceImageItem : ActivityItem
{
	public TextMeshProUGUI itemText;
	public Toggle toggle;

	[HideInInspector]
	public bool isCorrect;

	private string startString;
	private string separatorString;

	private TaskCorrectChoiceImage taskCorrectChoiceImage;

	public void Init(Info info, TaskCorrectChoiceImage taskCorrectChoiceImage, string startString, string separatorString)
	{
		base.Init(info, taskCorrectChoiceImage);
		this.taskCorrectChoiceImage = taskCorrectChoiceImage;
		this.startString = startString;
		this.separatorString = separatorString;
		isCorrect = info.isCorrect;
		toggle.isOn = false;
		UpdateText(info.text);
	}

	public void UpdateText(string txt)
	{
		if (itemText == null || txt == null)
		{
			return;
		}

		if (!string.IsNullOrEmpty(startString))
		{
			char c = startString[0];
			// The letter is startString's first character shifted by the sibling index, so "A"
			// with separator ". " at index 2 gives "<b>C. </b>" before the text; the item must be
			// parented before this runs.
			itemText.text = "<b>" + ((char)(c + transform.GetSiblingIndex())).ToString() + separatorString + "</b>" + txt;
		}
		else
		{
			itemText.text = txt;
		}
	}

	public bool CheckCorrectAnswer(CorrectChoiceImageItem correctChoiceImageItem)
	{
		return correctChoiceImageItem.isCorrect;
	}

	public void ItemClick()
	{
		taskCorrectChoiceImage.PlayClickSound();
	}

	public class Factory : Factory<CorrectChoiceImageItem>
	{

	}

	[Serializable]
	public class Info : InfoAny
	{
		public string text;
		public bool isCorrect;
	}
}

/*
 * One selectable answer inside a reading item. Init copies the correctness flag from the Info data
 * and takes the activity reference from its parent item. It labels itself from its sibling
 * position and registers its Toggle back into the Info, so code holding the data can read the
 * selection.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class MultipleChoiceReadingSubItem : ActivityItem
{
	#region variables

	#region UI

	public TextMeshProUGUI subItemOrderText;
	public TextMeshProUGUI subItemText;
	public Toggle toggle;

	#endregion UI

	[HideInInspector]
	public bool isCorrect;


	#endregion variables

	#region init, start

	/// <summary>
	/// Storing the toggle on info lets code that only holds the Info read whether this answer is
	/// selected. The toggle always starts off.
	/// </summary>
	public void Init(Info info, MultipleChoiceReadingItem multipleChoiceReadingItem, string subItemOrder, string subItemSeparator)
	{
		info.toggle = toggle;
		toggle.isOn = false;

		isCorrect = info.isCorrect;
		scenarioActivityAny = multipleChoiceReadingItem.scenarioActivityAny;
		UpdateOrderText(subItemOrderText, subItemOrder, subItemSeparator);
		UpdateText(subItemText, info.subItemText);
	}

	#endregion init, start

	#region update

	public void UpdateToggleStatus()
	{
		// Flips the current state, so two calls leave it unchanged.
		toggle.isOn = !toggle.isOn;
	}

	#endregion update

	#region utility

	public void UpdateOrderText(TextMeshProUGUI textMeshProUGUI, string orderString, string separatorString)
	{
		if (textMeshProUGUI != null)
		{
			textMeshProUGUI.text = orderString;
		}

		// Convert.ToChar throws unless orderString has exactly one character. The label advances
		// by sibling index: with order "a", separator ")" and sibling index 2, 'a' + 2 gives "c)".
		char orderChar = Convert.ToChar(orderString);
		textMeshProUGUI.text = (char)(orderChar + transform.GetSiblingIndex()) + separatorString;
	}

	public void UpdateText(TextMeshProUGUI textMeshProUGUI, string txt)
	{
		if (textMeshProUGUI != null)
		{
			textMeshProUGUI.text = txt;
		}
	}

	public void ItemClick()
	{
		scenarioActivityAny.PlayClickSound();
	}

	#endregion utility

	#region other

	public class Factory : Factory<MultipleChoiceReadingSubItem>
	{
	}

	[System.Serializable]
	public class Info : InfoAny
	{
		public string subItemText;
		public bool isCorrect;

		[HideInInspector]
		public Toggle toggle;
	}

	#endregion other
}

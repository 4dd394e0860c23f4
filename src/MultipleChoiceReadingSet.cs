/*
 * Serializable content for one reading task with gaps. It holds the stem as text pieces and the
 * text to put into each gap. It also holds the strings used to label items and sub-items and to
 * separate each label from its text, plus the item data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MultipleChoiceReadingSet : ActivityItem.InfoAny
{
	public string stemText;
	public string gapText;
	public string itemOrderText;
	public string itemSeparatorString;
	public string subItemOrderText;
	public string subItemSeparatorString;
	[TextArea]
	public List<string> stemTextList = new List<string>();

	public List<MultipleChoiceReadingItem.Info> items = new List<MultipleChoiceReadingItem.Info>();
}

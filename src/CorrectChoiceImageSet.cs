/*
 * Serializable data for one image-choice task: stem image and text, label strings, and the answer
 * items.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CorrectChoiceImageSet : ActivityItem.InfoAny
{
	public Sprite stemImage;
	public string stemText;
	public string startString;
	public string separatorString;
	public List<CorrectChoiceImageItem.Info> items = new List<CorrectChoiceImageItem.Info>();
}

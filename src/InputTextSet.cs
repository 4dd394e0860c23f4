using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Authored data for one typed-answer task; taskSubType picks the InputTextSubSet that is applied
/// before the set is built.
/// </summary>
[System.Serializable]
public class InputTextSet : ActivityItemSet
{
	public TaskSubType taskSubType;
	public string stemText;
	public Sprite stemImage;

	public List<InputTextItem.Info> items = new List<InputTextItem.Info>();
}

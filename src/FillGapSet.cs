using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Authored data for one fill-in task. Plain pieces and gaps alternate, a piece first: piece 0,
/// gap 0, piece 1, gap 1 and so on. An empty piece lets the text start with a gap or hold two gaps
/// in a row.
/// </summary>
[System.Serializable]
public class FillGapSet : ActivityItemSet
{
	/// <summary>
	/// Where the caret lands in the next gap once a gap is full.
	/// </summary>
	public InputFieldFocus inputFieldFocus;
	[TextArea]
	public List<string> plainTextList = new List<string>();

	public List<FillGapItem.Info> items = new List<FillGapItem.Info>();
}

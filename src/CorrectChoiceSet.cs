/*
 * Serializable list of choice items for a correct-choice activity.
 */
using System.Collections.Generic;

[System.Serializable]
public class CorrectChoiceSet : Info
{
	public List<CorrectChoiceItem.Info> items = new List<CorrectChoiceItem.Info>();
}

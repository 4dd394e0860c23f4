/// <summary>
/// What one task sub-type (task, rebus, riddle) changes: the header shown above the task and
/// whether answers must match letter case.
/// </summary>
[System.Serializable]
public class InputTextSubSet
{
	public TaskSubType taskSubType;
	public string headerText;
	/// <summary>
	/// False by default, so "Paris" and "paris" both match unless the sub-type asks otherwise.
	/// </summary>
	public bool caseSensitive;
}

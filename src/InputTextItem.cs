using System;
using TMPro;
using Zenject;

/// <summary>
/// One question with an input field for the typed answer.
/// </summary>
public class InputTextItem : ActivityItem
{
	public TextMeshProUGUI text;
	public TMP_InputField textMeshInputField;

	private Info itemInfo;
	private TaskInputText taskInputText;

	public void Init(Info info, TaskInputText taskInputText)
	{
		base.Init(info, taskInputText);
		this.taskInputText = taskInputText;
		itemInfo = info;

		if (text != null)
		{
			text.text = info.text;
		}

		textMeshInputField.text = string.Empty;
	}

	/// <summary>
	/// Spaces around the typed answer are ignored; letter case only counts when the task's sub-set
	/// is case sensitive.
	/// </summary>
	public bool CheckCorrectAnswer()
	{
		StringComparison comparison = taskInputText.settings.inputTextSubSet.caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;

		return string.Equals(textMeshInputField.text.Trim(), itemInfo.answerText.Trim(), comparison);
	}

	public class Factory : Factory<InputTextItem>
	{
	}

	[Serializable]
	public class Info : InfoAny
	{
		public string text;
		public string answerText;
	}
}

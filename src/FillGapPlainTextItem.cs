/*
 * A plain text item that only displays the string given to Init.
 */
using Zenject;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class FillGapPlainTextItem : ActivityItem
{
	public TextMeshProUGUI plainText;

    public void Init(string text)
    {
        plainText.text = text;
    }

	public class Factory : Factory<FillGapPlainTextItem>
	{

	}
}

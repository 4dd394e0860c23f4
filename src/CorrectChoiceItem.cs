/*
 * A choice item for a correct-choice activity that shows its text and starts unselected.
 */
using System;
using Zenject;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CorrectChoiceItem : ActivityItem
{
	public TextMeshProUGUI text;
	public Toggle toggle;
	public Image image;

	[Inject]
	public void Construct()
	{
	}

	public void Init(Info info, ScenarioActivityCorrectChoice scenarioActivityCorrectChoice)
	{
		// Init sets only the text; the sprite carried in Info appears only when UpdateSprite is
		// called with it.
		base.Init(info, scenarioActivityCorrectChoice);
		UpdateText(info.text);
		toggle.isOn = false;
	}

	public void UpdateSprite(Sprite sprite)
	{
		if (image != null)
		{
			image.sprite = sprite;
		}
	}

	public void UpdateText(string txt)
	{
		if (text != null)
		{
			text.text = txt;
		}
	}

	public class Factory : Factory<CorrectChoiceItem>
	{

	}

	[Serializable]
	public class Info : InfoAny
	{
		public Sprite sprite;
		public string text;
		public bool correct;
	}
}

/*
 * A correct-choice activity that creates one item per entry of its set under itemParent through
 * the injected factory. Selection is not tracked and no answer is checked: the continue button
 * runs the base handler and then continues the dialog.
 */
using System;
using System.Collections.Generic;
using Zenject;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ScenarioActivityCorrectChoice : ScenarioActivityAny
{
	public ToggleGroup toggleGroup;

	private CorrectChoiceItem.Factory correctChoiceItemFactory;

	private List<CorrectChoiceItem> items = new List<CorrectChoiceItem>();
	private Settings settings = new Settings();

	[Inject]
	public void Construct(CorrectChoiceItem.Factory correctChoiceItemFactory)
	{
		this.correctChoiceItemFactory = correctChoiceItemFactory;
	}

	void Awake()
	{
		// Without an assigned parent, items are created under this object.
		if (itemParent == null)
		{
			itemParent = this.transform;
		}
	}

	public void CreateSet(CorrectChoiceSet correctChoiceSet)
	{
		settings.correctChoiceSet = correctChoiceSet;

		foreach (CorrectChoiceItem.Info info in correctChoiceSet.items)
		{
			CreateItem(info);
		}
	}

	void CreateItem(CorrectChoiceItem.Info itemInfo)
	{
		CorrectChoiceItem item = correctChoiceItemFactory.Create();
		// Passing false keeps the item's local layout values under its new parent.
		item.transform.SetParent(itemParent.transform, false);
		item.Init(itemInfo, this);
		items.Add(item);
	}

	public override void SelectedItem(ActivityItem activityItem)
	{
	}

	public override void ContinueButton()
	{
		base.ContinueButton();
		ContinueDialog();
	}

	public class Factory : Factory<ScenarioActivityCorrectChoice>
	{
		
	}

	[Serializable]
	public class Settings
	{
		public CorrectChoiceSet correctChoiceSet;
	}
}

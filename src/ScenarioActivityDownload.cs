/*
 * A download activity that creates one DownloadItem per entry of its set, handing each the set for
 * its label strings. Selection is ignored, and continue only moves the dialog on.
 */
using System;
using System.Collections.Generic;
using Zenject;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ScenarioActivityDownload : ScenarioActivityAny
{
	private DownloadItem.Factory downloadItemFactory;
	private List<DownloadItem> items = new List<DownloadItem>();
	private Settings settings = new Settings();

	[Inject]
	public void Construct(DownloadItem.Factory downloadItemFactory)
	{
		this.downloadItemFactory = downloadItemFactory;
	}

	void Awake()
	{
		if (itemParent == null)
		{
			// Without an assigned parent, items are created under this object.
			itemParent = this.transform;
		}
	}

	public void CreateSet(DownloadSet downloadSet)
	{
		// Stored first because CreateItem passes settings.downloadSet to every item.
		settings.downloadSet = downloadSet;

		foreach (DownloadItem.Info info in downloadSet.items)
		{
			CreateItem(info);
		}
	}

	void CreateItem(DownloadItem.Info itemInfo)
	{
		DownloadItem item = downloadItemFactory.Create();
		item.transform.SetParent(itemParent.transform, false);
		// Parenting comes before Init because each item's label letter depends on its sibling
		// index.
		item.Init(itemInfo, this, settings.downloadSet);
		items.Add(item);
	}

	public override void ContinueButton()
	{
		base.ContinueButton();
		ContinueDialog();
	}

	public override void SelectedItem(ActivityItem activityItem)
	{
	}

	public class Factory : Factory<ScenarioActivityDownload>
	{

	}

	[Serializable]
	public class Settings
	{
		public DownloadSet downloadSet;
	}
}

/*
 * A download entry that shows a lettered text label and carries the URL its UrlLink opens.
 */
using System;
using Zenject;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DownloadItem : ActivityItem
{
	public TextMeshProUGUI text;
	public Image image;
	public string startString;
	public string orderString;

	public UrlLink urlLink;

	[Inject]
	public void Construct()
	{
	}

	/// <summary>
	/// Missing references are looked up among the children, so the prefab may leave them unset.
	/// </summary>
	void Awake()
	{
		if (text == null)
		{
			text = GetComponentInChildren<TextMeshProUGUI>();
		}

		if (urlLink == null)
		{
			urlLink = GetComponentInChildren<UrlLink>();
		}
	}

	public void Init(Info info, ScenarioActivityDownload scenarioActivityDownload, DownloadSet downloadSet)
	{
		base.Init(info, scenarioActivityDownload);
		this.startString = downloadSet.startString;
		this.orderString = downloadSet.orderString;
		UpdateText(info.text);
		urlLink.url = info.url;
	}

	public void UpdateText(string txt)
	{
		if (text == null)
		{
			return;
		}

		// Convert.ToChar needs startString to be exactly one character. The letter is offset by
		// sibling index minus one, so with "A" the item at index 1 gets "A" and the one at index 3
		// gets "C".
		char c = Convert.ToChar(startString);
		text.text = ((char)(c + transform.GetSiblingIndex() - 1)).ToString() + orderString + txt;
	}

	public void UpdateSprite(Sprite sprite)
	{
		if (image == null)
		{
			return;
		}
		image.sprite = sprite;
	}

	public class Factory : Factory<DownloadItem>
	{

	}

	[Serializable]
	public class Info : InfoAny
	{
		public Sprite sprite;
		public string text;
		public string url;
	}
}

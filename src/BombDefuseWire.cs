/*
 * Represents one wire graphic that joins two puzzle items and forwards pointer enter, exit and
 * down events to its wire manager. Init takes the manager's highlight colour and sets the sprite
 * and base colour. Items then register through ConnectWithItem, and once two have joined, each is
 * matched to the other. Show hides or reveals the wire together with its items' labels.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Zenject;

public class BombDefuseWire : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerExitHandler {

	[System.Serializable]
	public class Settings
	{
		public int[] connectedItemIDs;
		public Sprite sprite;
	}

	public class Factory : Factory<BombDefuseWire>
	{
		
	}

	public Image image;

	[HideInInspector]
	public Settings settings;

	Color wireHighlightColor;
	Color startColor;
	RectTransform rectTransform;
	BombDefuseWireManager bombDefuseWireManager;

	[HideInInspector]
	public List<BombDefuseItem> bombDefuseItems = new List<BombDefuseItem>();

	public void Init(BombDefuseWireManager bombDefuseWireManager, Settings settings, Color color)
	{
		this.bombDefuseWireManager = bombDefuseWireManager;
		this.settings = settings;

		CheckReferences();
		this.wireHighlightColor = bombDefuseWireManager.settings.wireHighlightColor;
		UpdateImage (settings.sprite, color);
    }

	public void ConnectWithItem(BombDefuseItem bombDefuseItem)
	{
		bombDefuseItems.Add (bombDefuseItem);

		// Matching first happens when the second item arrives. Each later addition repeats the
		// match between the first two items only.
		if (bombDefuseItems.Count > 1) {
			bombDefuseItems [0].MatchWithItem (bombDefuseItems [1]);
			bombDefuseItems [1].MatchWithItem (bombDefuseItems [0]);
		}
	}

    public void OnPointerEnter(PointerEventData eventData)
    {
        bombDefuseWireManager.PointerEnterWire(this);
    }


    public void OnPointerExit(PointerEventData eventData)
    {
        bombDefuseWireManager.PointerExitWire(this);
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        bombDefuseWireManager.ItemClicked(this);
    }


	public void SetHighlight(bool enable)
	{
		image.color = enable ? wireHighlightColor : startColor;
	}

	public void UpdateImage(Sprite sprite, Color color)
	{
		if (image != null && sprite != null)
		{
			image.sprite = sprite;
			// The base colour is remembered so SetHighlight(false) can restore it; if either the
			// image or the sprite is null, startColor stays unset.
			image.color = startColor = color;
			// Clicks on pixels with alpha below 0.5 pass through, so overlapping wires are hit
			// only where they are visible. This requires the sprite's texture to be readable.
			this.image.alphaHitTestMinimumThreshold = 0.5f;
		}
	}

	public void Show(bool enable)
	{
		foreach (var item in bombDefuseItems) 
		{
			item.ShowText(enable);
		}

		// Item labels are hidden before the object is deactivated.
		gameObject.SetActive (enable);
	}

    void DebugPointer()
    {
        Debug.Log("Enter: " + (settings.sprite != null ? settings.sprite.name : string.Empty));
    }

	void CheckReferences()
	{
		rectTransform = GetComponent<RectTransform>();
	}

}

/*
 * Sets up one end of a wire in the matching puzzle from an Info that holds per-side texts and
 * sprites. Init takes the side from the column, picks that side's text and sprite, decides whether
 * to show text, an image or both, and prepares the child matching handler. It then registers the
 * item with its wire, which links the two ends once both have joined. Labels are prefixed with a
 * character counted from the column's start string by sibling index, so after items are reordered
 * UpdateItemOrderString renumbers them.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;
using Zenject;

/// <summary>
/// One labelled end of a wire in the matching puzzle, showing text, a sprite or both for its column's
/// side.
/// </summary>
public class BombDefuseItem : ActivityItem {

	public class Factory : Factory<BombDefuseItem>
	{
		
	}

	[System.Serializable]
	public class Info : InfoAny
	{
		public bool correct;
		public string[] texts = new string[2];
		public Sprite[] sprites = new Sprite[2];
	}
		
	public TextMeshProUGUI itemText;
	public Image itemImage;
	public Button button;
	public string startString;
	public string separatorString;
	public Side side;
	public BombDefuseMatchingHandler bombDefuseMatchingHandler;

	[HideInInspector]
	public int matchedId;

	StemType stemType;
	string text;
	Sprite sprite;
	[HideInInspector]
	public bool correct;
	string originalText;
	BombDefuseColumn bombDefuseColumn;
	BombDefuseItem connectedItem;
	BombDefuseWire bombDefuseWire;
	TaskBombDefuse taskBombDefuse;

	void Awake()
	{
		CheckReferences();
	}

	public void Init(BombDefuseItem.Info info,TaskBombDefuse taskBombDefuse,BombDefuseColumn bombDefuseColumn, BombDefuseWire bombDefuseWire)
	{
		base.Init(info, taskBombDefuse);
		this.correct = info.correct;
		this.taskBombDefuse = taskBombDefuse;
		this.bombDefuseColumn = bombDefuseColumn;
		this.bombDefuseWire = bombDefuseWire;
		// The side must be set before PrepareSettings runs, because it is the index into both the
		// texts and the sprites arrays.
		this.side = bombDefuseColumn.settings.side;

		PrepareSettings(info, bombDefuseWire);
		stemType = CheckMatchType(text, sprite);
		UpdateStem(stemType);

		// Registration comes last, so that when the wire matches two items each handler has
		// already chosen its line renderer in Init.
		bombDefuseWire.ConnectWithItem (this);
	}

	void PrepareSettings(BombDefuseItem.Info info, BombDefuseWire bombDefuseWire)
	{
		if(info.texts != null && (int)side < info.texts.Length)
		{
			text = info.texts [(int)side];
		}
		else
		{
			// With no text for this side, ShowWire is called with false for this wire and text
			// stays null. The item then counts as Image if it has a sprite and as Text if it has
			// none.
			taskBombDefuse.bombDefuseWireManager.ShowWire(bombDefuseWire,false);
		}

		if(info.sprites != null && (int)side < info.sprites.Length)
		{
			sprite = info.sprites[(int)side];
		}

		// The prefix and separator always come from the column and overwrite any values set in the
		// Inspector.
		startString = bombDefuseColumn.settings.startString;
		separatorString = bombDefuseColumn.settings.separatorString;
	}

	void UpdateStem(StemType stemType)
	{
		if (stemType == StemType.Text || stemType == StemType.Both) {
			InitText (bombDefuseColumn, taskBombDefuse, text, side);
			// Both shows its sprite beside the label.
			if (stemType == StemType.Both) {
				UpdateSprite (sprite);
			}
		} else if (stemType == StemType.Image) {
			InitImage(bombDefuseColumn, taskBombDefuse,sprite, side);
			itemText.enabled = false;
		}
	}

	void InitText(BombDefuseColumn bombDefuseColumn ,TaskBombDefuse taskBombDefuse, string txt, Side side)
	{
		// Clickability is set per column, and the same flag is passed on to the matching handler.
		button.interactable = bombDefuseColumn.settings.interactable;
		originalText = txt;
		UpdateText();
		bombDefuseMatchingHandler.Init(taskBombDefuse.transform, taskBombDefuse, side,  button.interactable);
	}

	void InitImage(BombDefuseColumn bombDefuseColumn, TaskBombDefuse taskBombDefuse, Sprite sprite, Side side)
	{
		// Image-only items control clicks through raycast targeting instead of through the button.
		itemImage.raycastTarget = bombDefuseColumn.settings.interactable;
		UpdateSprite(sprite);
		bombDefuseMatchingHandler.Init(taskBombDefuse.transform, taskBombDefuse, side, itemImage.raycastTarget);
	}

	StemType CheckMatchType(string txt, Sprite sprite)
	{
		// A sprite with text counts as Both, which UpdateStem initialises as text with the sprite.
		return sprite == null ? StemType.Text : string.IsNullOrEmpty (txt) ? StemType.Image : StemType.Both;
	}

	public void MatchWithItem(BombDefuseItem bombDefuseItem)
	{
		connectedItem = bombDefuseItem;
		bombDefuseMatchingHandler.MatchLineTo(bombDefuseItem.bombDefuseMatchingHandler);
	}

	public void ClearConnectedItem()
	{
		connectedItem = null;
	}

	public void UpdateItemOrderString()
	{
		// Only text-only items are renumbered; Both items keep the label they were given at Init.
		if (stemType == StemType.Text) {
			UpdateText ();
		}
			
	}

	public void UpdateText()
	{
		if (itemText == null)
			return;
		
		// Example: startString "A" and sibling index 2 give "C", then the separator, then the
		// original text. An empty startString drops the prefix entirely, and Convert.ToChar throws
		// unless startString is exactly one character.
		char character = string.IsNullOrEmpty(startString) ? '\0' : Convert.ToChar(startString);
		itemText.text = (string.IsNullOrEmpty (startString) ? string.Empty : ((char)(character + transform.GetSiblingIndex())).ToString()) + separatorString + originalText;
	}

	public void UpdateSprite(Sprite sprite)
	{
		if (itemImage != null) {
			itemImage.type = Image.Type.Simple;
			itemImage.sprite = sprite;
			itemImage.SetNativeSize ();
		}
	}

	public void ShowText(bool enable)
	{
		if (itemText == null)
			return;
		
		// Hiding stores the shown label in text, so a later show restores that prefixed label
		// rather than the raw text. A label already hidden is not stored over it.
		text = enable || itemText.text == string.Empty ? text : itemText.text;
		itemText.text = enable ? text : string.Empty;
	}

	void CheckReferences()
	{
		// When nothing is assigned, the first handler found on this object or its children is
		// used.
		if (bombDefuseMatchingHandler == null) {
			bombDefuseMatchingHandler = GetComponentInChildren<BombDefuseMatchingHandler> ();
		}
	}
}

/*
 * A puzzle tile that shows one sprite. It pairs with a SlidingHandler, found among its children in
 * Awake when none is assigned. The manager hides one tile's image to make the gap. The tile's
 * correctness comes from its handler's slot.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class SlidingPuzzleItem : ActivityItem
{
	public Image image;
	public SlidingHandler slidingHandler;

	private int startIndex;

	#region initialization

	public void Init(Info info, TaskSlidingPuzzle taskSlidingPuzzle)
	{
		base.Init(info, taskSlidingPuzzle);

		// A null sprite leaves whatever sprite the image already has.
		UpdateSprite(info.sprite);
	}

	void Awake()
	{
		CheckReferences();
	}

	#endregion initialization

	#region update

	/// <summary>
	/// hides or shows the sprite 
	/// </summary>
	/// <param name="enable"></param>
	public void ShowSprite(bool enable)
	{
		// Only the Image component is turned off, so a hidden tile still takes up its slot and
		// keeps its handler working.
		if (image != null)
		{
			image.enabled = enable;
		}
	}

	#endregion update

	#region utility

	public void UpdateSprite(Sprite sprite)
	{
		if (image != null && sprite != null)
		{
			image.sprite = sprite;
		}
	}

	public bool CheckCorrectAnswer()
	{
		// True when the tile's handler is back at the sibling index it had before shuffling.
		return slidingHandler.IsCorrect();
	}

	private void CheckReferences()
	{
		if (slidingHandler == null)
		{
			slidingHandler = GetComponentInChildren<SlidingHandler>();
		}
	}

	#endregion utility

	#region other

	public class Factory : Factory<SlidingPuzzleItem>
	{
	}

	[System.Serializable]
	public class Info : InfoAny
	{
		public Sprite sprite;
	}

	#endregion other
}

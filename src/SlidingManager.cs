/*
 * Runs the sliding puzzle on a grid of tiles. Init registers each item's handler and hides one
 * random tile as the gap. It then shuffles the tiles by reordering siblings, corrects the order so
 * it can still be solved, and lets the grid layout place the tiles once. A click on a tile next to
 * the gap starts a swap in which the two handlers trade positions and sibling indices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class SlidingManager : MonoBehaviour
{
	public GridLayoutGroup gridLayoutGroup;
	public float moveSpeed;

	public AudioClip slideSound;

	private TaskSlidingPuzzle taskSlidingPuzzle;
	private SlidingHandler hiddenPart;
	/// <summary>
	/// List order is the new layout order after each shuffle. Sibling indices are then set to match
	/// it.
	/// </summary>
	private List<SlidingHandler> parts = new List<SlidingHandler>();

	#region initialization

	void Awake()
	{
		CheckReferences();
	}

	public void Init(TaskSlidingPuzzle taskSlidingPuzzle, List<SlidingPuzzleItem> items)
	{
		this.taskSlidingPuzzle = taskSlidingPuzzle;

		UpdateItemList(items);

		SetupPuzzle();
	}

	private void UpdateItemList(List<SlidingPuzzleItem> items)
	{
		foreach (SlidingPuzzleItem item in items)
		{
			item.slidingHandler.Init(this, moveSpeed);
			parts.Add(item.slidingHandler);
		}
	}

	/// <summary>
	/// The gap is chosen before the shuffle so the parity check in RandomizePositions can track
	/// where the gap moves.
	/// </summary>
	private void SetupPuzzle()
	{
		HideRandomPart();
		Shuffle();
	}

	#endregion initialization

	#region utility

	public void Shuffle()
	{
		StartCoroutine(ShuffleSeq());
	}

	/// <summary>
	/// The layout group places the tiles from the new sibling order at the end of the frame. It is
	/// disabled afterwards so it does not pull the tiles back while they are lerped.
	/// </summary>
	private IEnumerator ShuffleSeq()
	{
		gridLayoutGroup.enabled = true;
		RandomizePositions();
		yield return new WaitForEndOfFrame();
		gridLayoutGroup.enabled = false;
	}

	private void RandomizePositions()
	{
		Tools.ShuffleListSimple(parts);

		// A slide swaps the hidden tile with a neighbour, so only an order whose swap count from
		// the current one has the parity of the hidden tile's moves can be slid back. Otherwise
		// two shown tiles trade places.
		int swaps = 0;
		for (int i = 0; i < parts.Count; i++)
		{
			for (int j = i + 1; j < parts.Count; j++)
			{
				swaps += parts[i].transform.GetSiblingIndex() > parts[j].transform.GetSiblingIndex() ? 1 : 0;
			}
		}
		// The gap's current slot is its sibling index and its new slot is its list position. Their
		// row and column distance counts the gap's moves.
		int columns = gridLayoutGroup.constraintCount, from = hiddenPart.transform.GetSiblingIndex(), to = parts.IndexOf(hiddenPart);
		if ((swaps + Math.Abs(from / columns - to / columns) + Math.Abs(from % columns - to % columns)) % 2 == 1)
		{
			// The two swapped tiles are always different from the gap's slot: when to is 0 they
			// are 1 and 2, when to is 1 they are 0 and 2, otherwise they are 0 and 1. This needs
			// at least three parts.
			int first = to == 0 ? 1 : 0, second = to <= 1 ? 2 : 1;
			SlidingHandler part = parts[first];
			parts[first] = parts[second];
			parts[second] = part;
		}

		for (int i = 0; i < parts.Count; i++)
		{
			parts[i].transform.SetSiblingIndex(i);
		}
	}

	private void HideRandomPart()
	{
		// The maximum of Random.Range with ints is exclusive, so any index from 0 to Count-1 can
		// be picked.
		hiddenPart = parts[UnityEngine.Random.Range(0, parts.Count)];
		hiddenPart.slidingPuzzleItem.ShowSprite(false);
	}

	public void PartClicked(SlidingHandler slidingHandler)
	{
		int clickedIndex = slidingHandler.transform.GetSiblingIndex();

		// While a swap is still moving, the hidden tile's index is not yet its new one.
		if (!hiddenPart.moving && PartCanMove(clickedIndex))
		{
			if (taskSlidingPuzzle.scenarioManager.debugON)
			{
				Debug.Log(clickedIndex + " can move to " + hiddenPart.transform.GetSiblingIndex());
			}

			// Each of the two tiles heads for the other's current position and sibling index.
			slidingHandler.MoveToPart(hiddenPart);
			hiddenPart.MoveToPart(slidingHandler);

			taskSlidingPuzzle.taskManager.PlaySound(slideSound);

		}
		else
		{
			if (taskSlidingPuzzle.scenarioManager.debugON)
			{
				Debug.Log(clickedIndex + " canNOT move");
			}
		}
	}

	private bool PartCanMove(int siblingIndex)
	{
		List<int> neighbourPartList = GetNeighbourParts(siblingIndex);
		return neighbourPartList.Contains(hiddenPart.transform.GetSiblingIndex());
	}

	/// <summary>
	/// Example with 3 columns and 9 parts: index 4 is row 1, column 1, so its neighbours are 3, 5,
	/// 1 and 7. Left and right neighbours are blocked at the row edges, while up and down
	/// neighbours are only checked against the part count.
	/// </summary>
	private List<int> GetNeighbourParts(int partIndex)
	{
		List<int> neighbourParts = new List<int>();
		int columns = gridLayoutGroup.constraintCount;
		int[] partCoordinates = new int[] { partIndex / columns, partIndex % columns };

		if (partCoordinates[1] > 0)
		{
			neighbourParts.Add(partIndex - 1);
		}

		if (partCoordinates[1] < columns - 1)
		{
			neighbourParts.Add(partIndex + 1);
		}

		if (PartExist(partIndex - columns))
		{
			neighbourParts.Add(partIndex - columns);
		}

		if (PartExist(partIndex + columns))
		{
			neighbourParts.Add(partIndex + columns);
		}

		return neighbourParts;
	}

	private bool PartExist(int partIndex)
	{
		return partIndex >= 0 && partIndex < parts.Count;
	}

	#endregion utility

	#region references

	private void CheckReferences()
	{
		if (gridLayoutGroup == null)
		{
			gridLayoutGroup = GetComponentInChildren<GridLayoutGroup>();
		}
	}

	#endregion references
}

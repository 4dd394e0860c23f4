/*
 * Animates one sliding puzzle tile and remembers its home slot. Init records the tile's sibling
 * index as the solved position. SlidingManager shuffles the tiles after that and calls MoveToPart
 * on a pair of tiles. Update then eases each tile toward its target and gives it the target's
 * sibling index on arrival. IsCorrect compares the current index with the recorded one.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class SlidingHandler : MonoBehaviour
{
	public SlidingPuzzleItem slidingPuzzleItem;

	public bool moving;
	public float moveSpeed;

	private SlidingManager slidingManager;

	private Vector3 targetPosition;
	private Vector3 moveExtention;
	private int startSiblingIndex;
	private int targetSiblingIndex;

	#region initialization

	void Awake()
	{
		CheckReferences();
	}

	public void Init(SlidingManager slidingManager, float moveSpeed)
	{
		this.slidingManager = slidingManager;
		this.moveSpeed = moveSpeed;

		// Must run before the shuffle, because this index is what IsCorrect treats as home.
		startSiblingIndex = transform.GetSiblingIndex();
	}

	#endregion initialization

	#region MONO functions

	public void Clicked()
	{
		slidingManager.PartClicked(this);
	}

	void Update()
	{
		if (moving)
		{
			KeepMoving();
		}
	}

	#endregion MONO functions

	private void KeepMoving()
	{
		// Lerping by deltaTime*moveSpeed covers a fixed fraction of the remaining distance each
		// frame, so the tile slows down as it closes in. Within 0.1 units it snaps to the target
		// instead.
		if (Vector3.Distance(transform.position, targetPosition) > 0.1f)
		{
			transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * moveSpeed);
		}
		else
		{
			moving = false;
			transform.position = targetPosition;
			// The sibling index changes only on arrival, so it still holds the old slot while the
			// tile is moving.
			transform.SetSiblingIndex(targetSiblingIndex);
		}
	}

	public void MoveToPart(SlidingHandler slidingHandler)
	{
		// The position and the index are read now, before either tile of the pair has moved.
		targetPosition = slidingHandler.transform.position;
		targetSiblingIndex = slidingHandler.transform.GetSiblingIndex();
		moving = true;
	}

	public bool IsCorrect()
	{
		return startSiblingIndex == transform.GetSiblingIndex();
	}

	private void CheckReferences()
	{
		if (slidingPuzzleItem == null)
		{
			slidingPuzzleItem = GetComponentInChildren<SlidingPuzzleItem>();
		}
	}
}

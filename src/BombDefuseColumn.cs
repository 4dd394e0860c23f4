using System.Collections.Generic;
using UnityEngine;
using Zenject;

/// <summary>
/// One side of the bomb: builds an item per set entry and joins each to the wire of the same index.
/// </summary>
public class BombDefuseColumn : MonoBehaviour
{
	public Transform itemParent;

	[HideInInspector]
	public Settings settings;

	[HideInInspector]
	public List<BombDefuseItem> items = new List<BombDefuseItem>();

	private BombDefuseItem.Factory bombDefuseItemFactory;

	[Inject]
	public void Construct(BombDefuseItem.Factory bombDefuseItemFactory)
	{
		this.bombDefuseItemFactory = bombDefuseItemFactory;
	}

	void Awake()
	{
		CheckReferences();
	}

	/// <summary>
	/// Needs at least as many wires as items; the wire manager makes one per item.
	/// </summary>
	public void Init(TaskBombDefuse taskBombDefuse, Settings settings, List<BombDefuseItem.Info> itemInfos, List<BombDefuseWire> wires)
	{
		// Set first, because each item reads its side and labels from the column while it inits.
		this.settings = settings;

		for (int i = 0; i < itemInfos.Count; i++)
		{
			BombDefuseItem item = bombDefuseItemFactory.Create();
			// Parented before Init so the label letter comes from the item's final sibling index.
			item.transform.SetParent(itemParent, false);
			item.Init(itemInfos[i], taskBombDefuse, this, wires[i]);
			items.Add(item);
		}
	}

	void CheckReferences()
	{
		if (itemParent == null)
		{
			itemParent = transform;
		}
	}

	public class Factory : Factory<BombDefuseColumn>
	{

	}

	[System.Serializable]
	public class Settings
	{
		public Side side;
		public string startString;
		public string separatorString;
		public bool interactable;
	}
}

/*
 * Builds and runs the cuttable wires of a bomb-defuse task. Init copies the given settings and
 * creates one wire per set item through the injected factory, each with a color drawn from the
 * configured palette. Wire pointer events are ignored unless the task's timer is running. While it
 * runs, hover toggles the highlight and the scissors cursor, and a click either removes a wire or
 * ends the task as wrong; the task later asks CheckCorrect about the wires that remain.
 */
using System;
using System.Collections.Generic;
using Zenject;
using System.Linq;
using UnityEngine;

public class BombDefuseWireManager : MonoBehaviour
{
	public Transform wiresParent;

	public List<BombDefuseWire> wires = new List<BombDefuseWire>();

	private TaskBombDefuse taskBombDefuse;
	private BombDefuseSet bombDefuseSet;

	[HideInInspector]
	public Settings settings;

	private BombDefuseWire.Factory bombDefuseWireFactory;

	[Inject]
	public void Construct(BombDefuseWire.Factory bombDefuseWireFactory)
	{
		this.bombDefuseWireFactory = bombDefuseWireFactory;
		// Construct runs on injection, so wiresParent falls back to this transform before Init
		// creates any wire.
		CheckReferences();
	}

	public void Init(TaskBombDefuse taskBombDefuse, Settings settings, BombDefuseSet bombDefuseSet)
	{
		this.taskBombDefuse = taskBombDefuse;
		// The copy gives the manager its own lists, so the caller's lists are left as they were.
		this.settings = new Settings(settings);
		this.bombDefuseSet = bombDefuseSet;
		CreateWires(settings);
	}

	public void ShowWire(BombDefuseWire bombDefuseWire, bool enable)
	{
		if (bombDefuseWire != null)
		{
			bombDefuseWire.gameObject.SetActive(enable);
		}
	}

	public void CreateWires(Settings settings)
	{
		// Colors are drawn from a copy of the palette, so settings.wireColors itself is not
		// consumed.
		List<Color> availableColors = settings.wireColors.ToList<Color>();

		// One wire per item, so settings.wires needs at least bombDefuseSet.items.Count entries.
		for (int i = 0; i < bombDefuseSet.items.Count; i++)
		{
			CreateWire(settings.wires[i], PickRandomColor(availableColors));
		}
	}

	public void CreateWire(BombDefuseWire.Settings settings, Color color)
	{
		BombDefuseWire bombDefuseWire = bombDefuseWireFactory.Create();
		bombDefuseWire.transform.SetParent(this.wiresParent, false);
		bombDefuseWire.Init(this, settings, color);
		wires.Add(bombDefuseWire);
	}

	Color PickRandomColor(List<Color> colorList)
	{
		// Random.Range with ints excludes the upper bound, so the index stays in [0, Count); a
		// null or empty list yields a random HSV color instead.
		return colorList != null && colorList.Any() ? colorList.RemoveAndGet(UnityEngine.Random.Range(0, colorList.Count)) : UnityEngine.Random.ColorHSV();
	}

	public void PointerEnterWire(BombDefuseWire wire)
	{
		if (!taskBombDefuse.timer.timerOn)
		{
			return;
		}

		if (settings.highlightOnHover)
		{
			wire.SetHighlight(true);
		}

		SetCustomCursor(true);
	}

	public void PointerExitWire(BombDefuseWire wire)
	{
		if (!taskBombDefuse.timer.timerOn)
		{
			return;
		}

		if (settings.highlightOnHover)
		{
			wire.SetHighlight(false);
		}

		SetCustomCursor(false);
	}

	public void ItemClicked(BombDefuseWire bombDefuseWire)
	{
		if (!taskBombDefuse.timer.timerOn)
		{
			return;
		}

		if (taskBombDefuse.scenarioManager.debugON)
		{
			// The log reads bombDefuseItems[0] and [1], so with debug on each wire needs two
			// items.
			Debug.Log(bombDefuseWire.bombDefuseItems[0].correct + " " + bombDefuseWire.image.sprite.name + ", " + bombDefuseWire.bombDefuseItems[0].itemText.text + " " + bombDefuseWire.bombDefuseItems[1].itemText.text);
		}
		SetCustomCursor(false);

		// Cutting a wire whose first item is not correct hides it and drops it from wires, so
		// CheckCorrect no longer sees it; cutting a correct one ends the task at once as wrong.
		if (!bombDefuseWire.bombDefuseItems[0].correct)
		{
			bombDefuseWire.Show(false);
			wires.Remove(bombDefuseWire);
		}
		else
		{
			taskBombDefuse.StopInteraction(CompletionType.wrong);
		}
		taskBombDefuse.PlayClickSound();
	}

	public bool CheckCorrect()
	{
		// True once no remaining wire has an incorrect first item, and also true for an empty
		// list.
		return wires.Where(wire => !wire.bombDefuseItems[0].correct).ToList().Count == 0 ? true : false;
	}

	public void SetCustomCursor(bool enable)
	{
		// A null texture with a zero hotspot restores the default cursor.
		Cursor.SetCursor(enable ? settings.scissorsCursor : null, enable ? settings.hotSpot : Vector2.zero, CursorMode.ForceSoftware);
	}

	void CheckReferences()
	{
		if (wiresParent == null)
		{
			wiresParent = transform;
		}
	}

	[Serializable]
	public class Settings
	{
		public Texture2D scissorsCursor;
		public Vector2 hotSpot;
		public bool highlightOnHover;
		public Color wireHighlightColor = Color.white;
		public List<Color> wireColors = new List<Color>();
		public List<BombDefuseWire.Settings> wires = new List<BombDefuseWire.Settings>();

		public Settings()
		{

		}

		public Settings(Settings settings)
		{
			scissorsCursor = settings.scissorsCursor;
			hotSpot = settings.hotSpot;
			highlightOnHover = settings.highlightOnHover;
			wireHighlightColor = settings.wireHighlightColor;
			wireColors = settings.wireColors.ToList<Color>();
			wires = settings.wires.ToList<BombDefuseWire.Settings>();
		}
	}
}

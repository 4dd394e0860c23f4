/*
 * Builds and scores a sliding puzzle activity. CreateSet shows the stem, creates one tile per item
 * through the Zenject factory and then passes all tiles to the SlidingManager. The manager hides a
 * tile and shuffles the rest. On continue, the answer is correct only when every tile is back in
 * its starting slot, and it is reported before the panel closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class TaskSlidingPuzzle : ScenarioActivityAny
{
	#region variables

	#region injected

	private SlidingManager slidingManager;
	private SlidingPuzzleItem.Factory slidingPuzzleItemFactory;

	#endregion injected

	#region other

	private StemType stemType;

	[HideInInspector]
	public List<SlidingPuzzleItem> items = new List<SlidingPuzzleItem>();

	[HideInInspector]
	public Settings settings = new Settings();

	#endregion other

	#endregion variables

	#region click functions

	[Inject]
	public void Construct(ScenarioManager scenarioManager, TaskManager taskManager, SlidingPuzzleItem.Factory slidingPuzzleItemFactory)
	{
		// Fills the base class's manager references, which ReportAnswer and ContinueDialog rely
		// on.
		Construct(scenarioManager, taskManager);
		this.slidingPuzzleItemFactory = slidingPuzzleItemFactory;

		// Continue is available from the start, so a player can submit at any time.
		SetContinueButton(true);

		CheckReferences();
	}

	#endregion click functions

	#region create

	/// <summary>
	/// Creates the set.
	/// </summary>
	/// <param name="slidingPuzzleSet">Set.</param>
	public void CreateSet(SlidingPuzzleSet slidingPuzzleSet)
	{
		settings.slidingPuzzleSet = slidingPuzzleSet;
		stemType = UpdateStem(slidingPuzzleSet.stemText, slidingPuzzleSet.stemImage);

		foreach (SlidingPuzzleItem.Info itemInfo in slidingPuzzleSet.items)
		{
			CreateItem(itemInfo);
		}

		// Brings the canvas layout up to date for the new tiles before the manager takes them
		// over.
		Canvas.ForceUpdateCanvases();

		// The item list order passed here is the solved order, because each handler records its
		// sibling index during Init.
		slidingManager.Init(this, items);
	}

	private void CreateItem(SlidingPuzzleItem.Info itemInfo)
	{
		SlidingPuzzleItem item = slidingPuzzleItemFactory.Create();
		item.transform.SetParent(itemParent.transform, false); //needed for correct position of new item
		item.Init(itemInfo, this);
		items.Add(item);
	}

	#endregion create

	#region gameplay

	public void Shuffle()
	{
		slidingManager.Shuffle();
	}

	/// <summary>
	/// Check and updates the continue button according to the current Tap topology
	/// </summary>
	public override void SelectedItem(ActivityItem activityItem)
	{
		SetContinueButton(true);
	}

	public override void ContinueButton()
	{
		base.ContinueButton();
		CheckCorrectAnswer();
	}

	/// <summary>
	/// Checks the position of each item, 
	/// </summary>
	public void CheckCorrectAnswer()
	{
		// Counts the tiles that are back home. An empty list gives 0 == 0 and reports correct.
		int correctCounter = items.Where(item => item.CheckCorrectAnswer()).Count();
		bool correctAnswer = items.Count == correctCounter;

		if (scenarioManager.debugON)
		{
			Debug.Log(settings.slidingPuzzleSet.description  + " ," + (correctAnswer? "All Correct" : "NOT all are correct"));
		}

		ReportAnswer(items.Count == correctCounter);
		ContinueDialog();
	}

	#endregion gameplay

	#region utility

	private void CheckReferences()
	{
		if (slidingManager == null)
		{
			// Passing true also finds a SlidingManager on an inactive child object.
			slidingManager = GetComponentInChildren<SlidingManager>(true);
		}
	}

	#endregion utility

	#region other

	public class Factory : Factory<TaskSlidingPuzzle>
	{
	}

	[Serializable]
	public class Settings
	{
		public SlidingPuzzleSet slidingPuzzleSet;
	}
	#endregion other
}

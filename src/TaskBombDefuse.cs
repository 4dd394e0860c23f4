/*
 * Runs a timed bomb-defuse task. CreateSet builds one column per column setting, handing each the
 * set's items and the wire manager's wire list, and starts the timer five seconds later. The
 * player matches items across columns and cuts wires through BombDefuseWireManager. The task ends
 * through the continue button, a wrong cut or TimeUp, and each ending goes through
 * StopInteraction, which reports the result and then continues the dialog either at once or after
 * a bomb sequence.
 */
using System.Collections;
using System.Collections.Generic;
using Zenject;
using System.Linq;
using UnityEngine;

public class TaskBombDefuse : ScenarioActivityAny
{
	public BombDefuseWireManager bombDefuseWireManager;
	public Timer timer;

	private BombDefuseItem currentBombDefuseItem;
	private BombDefuseColumn.Factory bombDefuseColumnFactory;

	private List<BombDefuseColumn> columns = new List<BombDefuseColumn>();
	private Settings settings = new Settings();

	[Inject]
	public void Construct(BombDefuseColumn.Factory bombDefuseColumnFactory)
	{
		this.bombDefuseColumnFactory = bombDefuseColumnFactory;
		SetContinueButton(true);
	}

	public void SetTimer(int timerSeconds)
	{
		timer.timerSettings.timerDuration = timerSeconds;
	}

	public void InitWireManager(BombDefuseWireManager.Settings bombDefuseWireManagerSettings, BombDefuseSet bombDefuseSet)
	{
		bombDefuseWireManager.Init(this, bombDefuseWireManagerSettings, bombDefuseSet);
	}

	public void CreateSet(BombDefuseSet bombDefuseSet)
	{
		settings.bombDefuseSet = bombDefuseSet;
		CreateColumns(settings.bombDefuseSet);
		Canvas.ForceUpdateCanvases();
		StartCoroutine(StartTimerSeq(5));
	}

	public void CreateColumns(BombDefuseSet bombDefuseSet)
	{
		for (int i = 0; i < bombDefuseSet.bombDefuseColumns.Count; i++)
		{
			BombDefuseColumn column = bombDefuseColumnFactory.Create();
			column.transform.SetParent(itemParent, false);
			// Columns receive the manager's wire list as it stands at this call; InitWireManager
			// is what fills it.
			column.Init(this, bombDefuseSet.bombDefuseColumns[i], bombDefuseSet.items, bombDefuseWireManager.wires);
			columns.Add(column);
		}
	}

	IEnumerator StartTimerSeq(float delay)
	{
		yield return new WaitForSeconds(delay);
		timer.StartTimer();
	}

	public void MatchItems()
	{
		int idCounter = 0;
		// Pairs items by id: for each id from 0 to column 0's count minus one, the items with that
		// id in the first two columns are matched, so ids 0 to 2 on both sides give three pairs.
		// SingleOrDefault throws if an id repeats within a column.
		while (idCounter < columns[0].items.Count)
		{
			BombDefuseItem leftItem = columns[0].items.SingleOrDefault(i => i.info.id == idCounter);
			BombDefuseItem rightItem = columns[1].items.SingleOrDefault(i => i.info.id == idCounter);

			if (leftItem != null && rightItem != null)
			{
				MatchItems(leftItem, rightItem);
			}
			idCounter++;
		}
	}

	public override void SelectedItem(ActivityItem activityItem)
	{
		currentBombDefuseItem = (BombDefuseItem)activityItem;
	}

	public void PointerEnterItem(BombDefuseItem bombDefuseItem)
	{
		if (currentBombDefuseItem == null)
		{
			return;
		}
		// A match needs a held item and a different item on the other side.
		if (currentBombDefuseItem != bombDefuseItem && currentBombDefuseItem.side != bombDefuseItem.side)
		{
			MatchItems(currentBombDefuseItem, bombDefuseItem);
		}
		SetContinueButton(true);
	}

	void MatchItems(BombDefuseItem itemA, BombDefuseItem itemB)
	{
		itemA.MatchWithItem(itemB);
		// Only itemA records the partner's id.
		itemA.matchedId = itemB.info.id;
	}

	public override void ContinueButton()
	{
		base.ContinueButton();
		CompletionType completionType = CheckCorrectAnswer();
		StopInteraction(completionType);
	}

	CompletionType CheckCorrectAnswer()
	{
		return bombDefuseWireManager.CheckCorrect() ? CompletionType.correct : CompletionType.wrong;
	}

	public void TimeUp()
	{
		StopInteraction(CompletionType.timeout);
	}

	public void StopInteraction(CompletionType completionType)
	{
		// The timer stops first; input stays blocked until BlackScreenSeq turns it back on for the
		// failure path.
		timer.Stop();

		if (scenarioManager.debugON)
		{
			DebugMessage();
		}

		scenarioManager.allowInput = false;

		ReportAnswer(completionType == CompletionType.correct);

		if (completionType == CompletionType.correct)
		{
			ContinueDialog();
		}
		else
		{
			// Wrong and timeout both get the bomb sound and a 2-second black screen before the
			// dialog continues.
			StartCoroutine(BlackScreenSeq(2f));
		}
	}

	void DebugMessage()
	{
		Debug.Log("Card: " + scenarioManager.ReturnCardNumber() + " Task: " + settings.bombDefuseSet.description + " Type: " + taskManager.ReturnCurrentTaskType());
		foreach (BombDefuseItem.Info info in settings.bombDefuseSet.items)
		{
			if (info.texts.Length > 0)
			{
				// This reads texts[1], so any item with texts needs at least two.
				Debug.Log("Correct: " + info.texts[0] + " -> " + info.texts[1]);
			}
		}
	}

	IEnumerator BlackScreenSeq(float delay)
	{
		taskManager.PlaySound(taskManager.settings.sfxBomb);
		scenarioManager.SetBlackBlock(true);
		yield return new WaitForSeconds(delay);
		scenarioManager.SetBlackBlock(false);
		bombDefuseWireManager.SetCustomCursor(false);
		scenarioManager.allowInput = true;
		ContinueDialog();
	}

	public void ClearItem()
	{
		currentBombDefuseItem = null;
	}

	public class Factory : Factory<TaskBombDefuse>
	{

	}

	[System.Serializable]
	public class Settings
	{
		public BombDefuseSet bombDefuseSet;
	}
}

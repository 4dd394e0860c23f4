/*
 * Holds the authoring data for each kind of activity. Every settings class extends
 * ActivitySettingsAny, which supplies a task type, a panel prefab and an item prefab. Each class
 * also keeps its own list of sets. Most classes find a set with ReturnSetByDescription, which
 * returns the first set whose description matches exactly, or null when none does. A few classes
 * add extra prefabs, timers or sub-set lists for their activity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Adds no members to Info. It is the element type that SetExists searches by description.
/// </summary>
public class ActivityItemSet : Info
{
}

public class ActivitySettingsAny
{
	[SerializeField]
	public TaskType taskType;
	[SerializeField]
	public GameObject panelPrefab;
	[SerializeField]
	public GameObject itemPrefab;

	/// <summary>
	/// Returns true when exactly one element has the description. SingleOrDefault throws
	/// InvalidOperationException if two or more match, so duplicate descriptions surface as an
	/// exception rather than as true.
	/// </summary>
	public bool SetExists(List<ActivityItemSet> list, string setDescription)
	{
		return list.SingleOrDefault(i => i.description == setDescription) != null;
	}
}

[Serializable]
public class MultipleChoiceSettings : ActivitySettingsAny
{
	public List<MultipleChoiceSet> multipleChoiceSets = new List<MultipleChoiceSet>();
	/// <summary>
	/// Numbers the sets in list order, so three sets get ids 0, 1 and 2. Reordering the list and
	/// calling this again renumbers them.
	/// </summary>
	public void AutoCount()
	{
		AutoId<MultipleChoiceSet>(multipleChoiceSets);
	}

	public void AutoId<T>(List<MultipleChoiceSet> itemList)
	{
		int counter = 0;
		// The counter is post-incremented, so the first set gets 0 and the counter ends equal to
		// the list count.
		foreach (MultipleChoiceSet @set in itemList)
		{
			@set.id = counter++;
		}
	}

	/// <summary>
	/// FirstOrDefault with string equality means that when two sets share a description, the
	/// earlier one in the list always wins. Every sibling class repeats this lookup over its own
	/// list.
	/// </summary>
	public MultipleChoiceSet ReturnSetByDescription(string description)
	{
		return multipleChoiceSets.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class CorrectChoiceSettings : ActivitySettingsAny
{
	public List<CorrectChoiceSet> correctChoiceSets = new List<CorrectChoiceSet>();

	public CorrectChoiceSet ReturnSetByDescription(string description)
	{
		return correctChoiceSets.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class InteractiveImageSettings : ActivitySettingsAny
{
	public List<InteractiveImageSet> interactiveImageSets = new List<InteractiveImageSet>();

	public InteractiveImageSet ReturnSetByDescription(string description)
	{
		return interactiveImageSets.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class SortingOrderSettings : ActivitySettingsAny
{
	public List<SortingOrderSet> sortingOrderSets = new List<SortingOrderSet>();

	public SortingOrderSet ReturnSetByDescription(string description)
	{
		return sortingOrderSets.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class MatchingSettings : ActivitySettingsAny
{
	public List<MatchingSet> matchingSets = new List<MatchingSet>();

	public MatchingSet ReturnSetByDescription(string description)
	{
		return matchingSets.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class DownloadSettings : ActivitySettingsAny
{
	public List<DownloadSet> downloadSets = new List<DownloadSet>();

	public DownloadSet ReturnSetByDescription(string description)
	{
		return downloadSets.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class TrueFalseSettings : ActivitySettingsAny
{
	public List<TrueFalseSet> trueFalseSets = new List<TrueFalseSet>();

	public TrueFalseSet ReturnSetByDescription(string description)
	{
		return trueFalseSets.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class CorrectChoiceImageSettings : ActivitySettingsAny
{
	public List<CorrectChoiceImageSet> correctChoiceSets = new List<CorrectChoiceImageSet>();

	public CorrectChoiceImageSet ReturnSetByDescription(string description)
	{
		return correctChoiceSets.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class InputTextSettings : ActivitySettingsAny
{
	/// <summary>
	/// Sub-sets are looked up by TaskSubType through ReturnSubSetByType, separately from the sets,
	/// which are looked up by description.
	/// </summary>
	public List<InputTextSubSet> inputTextSubSets = new List<InputTextSubSet>();
	public List<InputTextSet> inputTextSets = new List<InputTextSet>();

	public InputTextSet ReturnSetByDescription(string description)
	{
		return inputTextSets.FirstOrDefault(set => set.description == description);
	}

	/// <summary>
	/// Returns the first sub-set with the given sub type, or null if no sub-set in the list has it.
	/// </summary>
	public InputTextSubSet ReturnSubSetByType(TaskSubType taskSubType)
	{
		return inputTextSubSets.FirstOrDefault(set => set.taskSubType == taskSubType);
	}
}

[Serializable]
public class MultipleChoiceReadingSettings : ActivitySettingsAny
{
	/// <summary>
	/// An extra prefab beyond the item prefab from the base class, used for the sub-items of a
	/// reading item.
	/// </summary>
	public GameObject subItemPrefab;

	public List<MultipleChoiceReadingSet> multipleChoiceReadingSet = new List<MultipleChoiceReadingSet>();

	public MultipleChoiceReadingSet ReturnSetByDescription(string description)
	{
		return multipleChoiceReadingSet.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class FillGapSettings : ActivitySettingsAny
{
	/// <summary>
	/// A separate prefab for plain text, alongside the item prefab from the base class.
	/// </summary>
	public GameObject plainTextPrefab;
	public List<FillGapSet> fillGapSet = new List<FillGapSet>();

	public FillGapSet ReturnSetByDescription(string description)
	{
		return fillGapSet.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class SlidingPuzzleSettings : ActivitySettingsAny
{
	public List<SlidingPuzzleSet> slidingPuzzleSet = new List<SlidingPuzzleSet>();

	public SlidingPuzzleSet ReturnSetByDescription(string description)
	{
		return slidingPuzzleSet.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class BombDefuseSettings : ActivitySettingsAny
{
	public GameObject columnPrefab;
	public GameObject wirePrefab;
	/// <summary>
	/// The timer length in whole seconds for this activity.
	/// </summary>
	public int timerSeconds;

	/// <summary>
	/// Nested settings object created with the container, so it is never null unless it is
	/// reassigned.
	/// </summary>
	public BombDefuseWireManager.Settings bombDefuseWireManagerSettings = new BombDefuseWireManager.Settings();

	public List<BombDefuseSet> bombDefuseSets = new List<BombDefuseSet>();

	public BombDefuseSet ReturnSetByDescription(string description)
	{
		return bombDefuseSets.FirstOrDefault(set => set.description == description);
	}
}

[Serializable]
public class JigsawPuzzleSettings : ActivitySettingsAny
{
	public GameObject itemSlotPrefab;
	/// <summary>
	/// The timer length in whole seconds, kept separately from the bomb defuse timer.
	/// </summary>
	public int timerSeconds;
	public List<JigsawPuzzleSet> jigsawPuzzleSet = new List<JigsawPuzzleSet>();


	public JigsawPuzzleSet ReturnSetByDescription(string description)
	{
		return jigsawPuzzleSet.FirstOrDefault(set => set.description == description);
	}
}

/// <summary>
/// A plain serializable pair of a variable name and its description.
/// </summary>
[Serializable]
public class DialogVariable
{
	public string name;
	public string description;
}

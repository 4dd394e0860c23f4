/*
 * Sixteen serializable task formats from MultipleChoice (zero) to Riddle; reordering changes
 * stored integer values.
 */
using UnityEngine;

[System.Serializable]
public enum TaskType {

	MultipleChoice,

	CorrectChoice,

	CorrectChoiceImage,

	InteractiveImage,

	SortingOrder,

	Matching,

	Download,

	TrueFalse,

	InputText,

	MultipleChoiceReading,

	FillGap,

	SlidingPuzzle,

	BombDefuse,

	JigsawPuzzle,

	Rebus,

	Riddle


}

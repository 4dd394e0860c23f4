/*
 * Serializable task subtypes; rebus and riddle also appear in ChallengeType.
 */
using UnityEngine;

[System.Serializable]
public enum TaskSubType {
	task, rebus, riddle
}

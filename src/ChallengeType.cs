/*
 * Serializable list of challenge kinds, running from none to Error.
 */
using UnityEngine;

[System.Serializable]
public enum ChallengeType {
	none, bombDefuse, jigsaw, rebus, riddle, Task, Error
}

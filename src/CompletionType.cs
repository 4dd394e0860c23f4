/*
 * Names the three ways a completion can end: correct, wrong, timeout.
 */
using UnityEngine;

public enum CompletionType {
	correct, wrong, timeout
}

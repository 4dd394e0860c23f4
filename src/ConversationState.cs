/*
 * Seven conversation states: none plus six moods such as Smiling.
 */
using UnityEngine;

public enum ConversationState {
	none, Smiling, Sceptical, Relaxed, Happy, Winking, Relieved
}

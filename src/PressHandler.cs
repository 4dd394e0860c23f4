/*
 * Raises OnPress as soon as a pointer goes down on this object, without waiting for release.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PressHandler : MonoBehaviour, IPointerDownHandler
{
	public ButtonPressEvent OnPress = new ButtonPressEvent();

	public void OnPointerDown(PointerEventData eventData)
	{
		OnPress.Invoke();
	}

	[System.Serializable]
	public class ButtonPressEvent : UnityEvent { }
}

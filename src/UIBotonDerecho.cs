/*
 * Forwards press and release on this UI element to GamePlay's right-button down and up handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIBotonDerecho : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public void OnPointerDown(PointerEventData eventData)
	{
		GamePlay.OnBotonDerechoDown();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		GamePlay.OnBotonDerechoUp();
	}
}

/*
 * Forwards press and release on this UI element to GamePlay's left-button down and up handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIBotonIzquierdo : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public void OnPointerDown(PointerEventData eventData)
	{
		GamePlay.OnBotonIzquierdoDown();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		GamePlay.OnBotonIzquierdoUp();
	}
}

/*
 * Forwards each drag's pointer movement since the last event to OnRotatorActive listeners.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Battle_Royale
{
	public class UIHangarRotator : BaseUI, IDragHandler
	{
		public event Action<Vector2> OnRotatorActive;

		public void OnDrag(PointerEventData eventData)
		{
			if (OnRotatorActive != null)
				OnRotatorActive(eventData.delta);
		}
	}
}

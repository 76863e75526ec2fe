/*
 * Raises OnClick with this button as argument whenever the pointer clicks it; subclasses can raise
 * the same event through TriggerOnClickBase.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Battle_Royale
{
	public class ButtonAdvanced : MonoBehaviour, IPointerClickHandler
	{
		public event Action<ButtonAdvanced> OnClick;

		public void OnPointerClick(PointerEventData eventData)
		{
			TriggerOnClickBase();
		}

		protected void TriggerOnClickBase()
		{
			if (OnClick != null)
				OnClick(this);
		}
	}
}

using UnityEngine;
using UnityEngine.EventSystems;

namespace Battle_Royale
{
	public static class Utils
	{
		/// <summary>
		/// The drag's position in the rect's world space; the UI canvas is in screen space, so it is
		/// the pointer's screen position.
		/// </summary>
		public static Vector3 GetDragWorldPos(RectTransform rect, PointerEventData eventData)
		{
			return eventData.position;
		}
	}
}

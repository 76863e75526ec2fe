/*
 * Button whose SetSelected hides its nonSelected object when selected and shows it otherwise;
 * Start is empty and overridable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
	public class UIShopTabButton : ButtonAdvanced
	{
		[SerializeField] protected Image icon;
		[SerializeField] protected GameObject nonSelected;

		protected virtual void Start()
		{
		}

		public virtual void SetSelected(bool selected)
		{
			nonSelected.SetActive(!selected);
		}
	}
}

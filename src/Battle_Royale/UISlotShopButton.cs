/*
 * Sets up a shop slot button that shows a lock and price when the slot costs something, and
 * reports its index to the callback when tapped.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
	public class UISlotShopButton : BaseUI
	{
		[SerializeField]
		private GameObject LockLayer;

		[SerializeField]
		private Text PriceText;

		[SerializeField]
		private ButtonAdvanced BuyButton;

		public void Init(int price, int idx, Action<int> buyCallback)
		{
			if (price > 0)
			{
				LockLayer.gameObject.SetActive(true);
				PriceText.text = price.ToString();
			}
			else if (LockLayer != null)
			{
				LockLayer.gameObject.SetActive(false);
			}
			// Each Init call adds one more handler to the button.
			BuyButton.OnClick += delegate
			{
				buyCallback(idx);
			};
		}

		public void Unlock()
		{
			LockLayer.SetActive(false);
		}
	}
}

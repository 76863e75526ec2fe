/*
 * Shows the profile's money, rewritten every frame in Update so any change appears on the next
 * frame, and exposes two shop buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
	public class UIMenuMoney : BaseUI
	{
		[SerializeField] private ButtonAdvanced buttonOpenShop;
		[SerializeField] private ButtonAdvanced buttonShop;
		[SerializeField] private Text money;

		public ButtonAdvanced ButtonOpenShop => buttonOpenShop;
		public ButtonAdvanced ButtonShop => buttonShop;

		private void Update()
		{
			money.text = Boot.Data.Profile.money.ToString();
		}
	}
}

/*
 * Exposes the shop panel's four serialized tab buttons (skins, weapon skins, emodji, cash shop)
 * through read-only properties for other code to use.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class UIShopTab : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnSkins;
		[SerializeField] private ButtonAdvanced btnWeaponSkins;
		[SerializeField] private ButtonAdvanced btnEmodji;
		[SerializeField] private ButtonAdvanced btnCashShop;

		public ButtonAdvanced BtnSkins => btnSkins;
		public ButtonAdvanced BtnWeaponSkins => btnWeaponSkins;
		public ButtonAdvanced BtnEmodji => btnEmodji;
		public ButtonAdvanced BtnCashShop => btnCashShop;
	}
}

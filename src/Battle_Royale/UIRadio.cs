/*
 * A yes and no pair whose click handlers are attached elsewhere.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class UIRadio : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnYes;
		[SerializeField] private ButtonAdvanced btnNo;

		public ButtonAdvanced BtnYes => btnYes;
		public ButtonAdvanced BtnNo => btnNo;
	}
}

/*
 * Exposes a back button whose handlers are attached elsewhere.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class UIMenuBack : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnBack;

		public ButtonAdvanced BtnBack => btnBack;
	}
}

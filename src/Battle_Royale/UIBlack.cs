/*
 * A panel that hides its hints on spawn and shows them on request.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class UIBlack : BaseUI
	{
		[SerializeField] private UIHints hints;

		protected override void OnSpawn()
		{
			HideHints();
		}

		public void ShowHint()
		{
			hints.SetEnabled(true);
		}

		public void HideHints()
		{
			hints.SetEnabled(false);
		}
	}
}

/*
 * A panel whose close button hides it, hooked up once on spawn.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class UIDaily : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnClose;

		protected override void OnSpawn()
		{
			btnClose.OnClick += delegate
			{
				Deactivate();
			};
		}
	}
}

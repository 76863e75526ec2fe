/*
 * Flips the MusicActive setting on each click of the music button, wired in OnSpawn.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class UISettings : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnMusic;

		protected override void OnSpawn()
		{
			btnMusic.OnClick += delegate
			{
				Settings.Inst.MusicActive.Bool = !Settings.Inst.MusicActive.Bool;
			};
		}
	}
}

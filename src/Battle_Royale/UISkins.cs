/*
 * Each show puts the cursor on the profile's current skin. The arrow buttons wrap that cursor
 * round the game's skin list. Select saves an owned skin to the profile, then raises
 * OnSkinSelected.
 */
using System;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// Steps through the game data's character skins; select takes the shown one if it is owned.
	/// </summary>
	public class UISkins : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnNext;
		[SerializeField] private ButtonAdvanced btnPrev;
		[SerializeField] private ButtonAdvanced btnSelect;
		private int index;

		public ButtonAdvanced BtnNext => btnNext;
		public ButtonAdvanced BtnPrev => btnPrev;

		public event Action<string> OnSkinChanged;

		public event Action OnSkinSelected;

		protected override void OnSpawn()
		{
			btnNext.OnClick += b => Step(1);
			btnPrev.OnClick += b => Step(-1);
			btnSelect.OnClick += b => Select();
		}

		protected override void OnShow()
		{
			// No match gives -1, which Max turns into the first skin.
			index = Math.Max(0, Boot.Data.Game.skins.FindIndex(s => s.name == Boot.Data.Profile.skin));
		}

		private void Step(int step)
		{
			var skins = Boot.Data.Game.skins;
			// Adding Count keeps the result non-negative: with 5 skins, index 0 and step -1 give
			// (0 - 1 + 5) % 5 = 4.
			index = (index + step + skins.Count) % skins.Count;
			if (OnSkinChanged != null)
				OnSkinChanged(skins[index].name);
		}

		private void Select()
		{
			var skin = Boot.Data.Game.skins[index].name;
			if (!Boot.Data.Profile.HasSkin(skin))
				return;
			Boot.Data.Profile.skin = skin;
			Boot.Data.SavePlayFab();
			if (OnSkinSelected != null)
				OnSkinSelected();
		}
	}
}

/*
 * OnUpdateInShow moves the index to the profile's emodji and reports it; OnEmodjiChanged then
 * reports each id stepped to, and OnEmodjiSelected reports a saved choice.
 */
using System;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// Steps through the game data's emodjis; select takes the shown one if it is owned.
	/// </summary>
	public class UIEmodji : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnNext;
		[SerializeField] private ButtonAdvanced btnPrev;
		[SerializeField] private ButtonAdvanced btnSelect;
		private int index;

		public ButtonAdvanced BtnNext => btnNext;
		public ButtonAdvanced BtnPrev => btnPrev;

		public event Action<int> OnEmodjiChanged;

		public event Action OnEmodjiSelected;

		protected override void OnSpawn()
		{
			btnNext.OnClick += b => Step(1);
			btnPrev.OnClick += b => Step(-1);
			btnSelect.OnClick += b => Select();
		}

		public void OnUpdateInShow()
		{
			// FindIndex gives -1 for an emodji missing from the catalog, which Max turns into the
			// first entry.
			index = Math.Max(0, Boot.Data.Game.emodjis.FindIndex(e => e.id == Boot.Data.Profile.emodji));
			Step(0);
		}

		private void Step(int step)
		{
			var emodjis = Boot.Data.Game.emodjis;
			// Adding Count before the modulo keeps a backward step in range: with 5 emodjis, index
			// 0 and step -1 give 4.
			index = (index + step + emodjis.Count) % emodjis.Count;
			if (OnEmodjiChanged != null)
				OnEmodjiChanged(emodjis[index].id);
		}

		private void Select()
		{
			var id = Boot.Data.Game.emodjis[index].id;
			// Emodjis the player does not own can be browsed but not chosen.
			if (!Boot.Data.Profile.HasEmodji(id))
				return;
			Boot.Data.Profile.emodji = id;
			Boot.Data.SavePlayFab();
			if (OnEmodjiSelected != null)
				OnEmodjiSelected();
		}
	}
}

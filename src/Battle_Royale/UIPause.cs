/*
 * Pause controls whose buttons are handled elsewhere; SetPaused switches which of them are
 * visible.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class UIPause : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnPause;
		[SerializeField] private ButtonAdvanced btnUnpause;
		[SerializeField] private ButtonAdvanced btnQuit;

		public ButtonAdvanced BtnPause => btnPause;
		public ButtonAdvanced BtnUnpause => btnUnpause;
		public ButtonAdvanced BtnQuit => btnQuit;

		/// <summary>
		/// While running only pause shows; while paused unpause and quit show instead.
		/// </summary>
		public void SetPaused(bool paused)
		{
			btnPause.gameObject.SetActive(!paused);
			btnUnpause.gameObject.SetActive(paused);
			btnQuit.gameObject.SetActive(paused);
		}
	}
}

/*
 * Main menu panel: it exposes its buttons for handlers attached elsewhere and lets callers show or
 * hide the skip button and the offline marker.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class UIMain : BaseUI
	{
		[SerializeField] private ButtonAdvanced btnPlay;
		[SerializeField] private ButtonAdvanced btnSkip;
		[SerializeField] private ButtonAdvanced btnShop;
		[SerializeField] private ButtonAdvanced btnSettings;
		[SerializeField] private ButtonAdvanced btnUpgrade;
		[SerializeField] private ButtonAdvanced btnBuyRadio;
		[SerializeField] private ButtonAdvanced btnLeaderBoard;
		[SerializeField] private ButtonAdvanced btnAchievements;
		[SerializeField] private ButtonAdvanced btnDaily;
		[SerializeField] private GameObject offline;
		/// <summary>
		/// Unlike the other buttons this field is public, so it can be set and read directly as
		/// well as through BtnRestorePurchasing.
		/// </summary>
		public ButtonAdvanced btnRestorePurchasing;

		public ButtonAdvanced BtnPlay => btnPlay;
		public ButtonAdvanced BtnSkip => btnSkip;
		public ButtonAdvanced BtnShop => btnShop;
		public ButtonAdvanced BtnSettings => btnSettings;
		public ButtonAdvanced BtnUpgrade => btnUpgrade;
		public ButtonAdvanced BtnBuyRadio => btnBuyRadio;
		public ButtonAdvanced BtnRestorePurchasing => btnRestorePurchasing;
		public ButtonAdvanced BtnLeaderBoard => btnLeaderBoard;
		public ButtonAdvanced BtnAchievements => btnAchievements;
		public ButtonAdvanced BtnDaily => btnDaily;

		protected override void OnSpawn()
		{
			// The restore button is offered until a restore has been requested once.
			btnRestorePurchasing.gameObject.SetActive(PlayerPrefs.GetInt("Restored", 0) == 0);
			// Each spawn starts with the offline marker hidden until a caller reports otherwise.
			SetOffline(false);
		}

		/// <summary>
		/// Only the button's object is toggled; its click handlers stay attached while it is
		/// hidden.
		/// </summary>
		public void SetSkip(bool value)
		{
			btnSkip.gameObject.SetActive(value);
		}

		public void SetOffline(bool value)
		{
			offline.SetActive(value);
		}
	}
}

/*
 * Shows a panel with a money amount and calls an optional callback once the player closes it.
 * OnSpawn hooks up the close button and language changes, then hides the panel; ShowMessage fills
 * in the amount and shows it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
	public class UIFreeCashMessage : BaseUI
	{
		[SerializeField]
		private Text title;

		[SerializeField]
		private Text moneyText;

		[SerializeField]
		private ButtonAdvanced btnClose;

		[Header("Localization")]
		[SerializeField]
		private Text TextTitle;

		[SerializeField]
		private Text TextTakeIt;

		private Localization localization;

		private Action closeCB;

		protected override void OnSpawn()
		{
			localization = Boot.Localization;
			localization.OnLanguageChanged += InitLocalization;
			btnClose.OnClick += BtnClose_OnClick;
			Deactivate();
		}

		public void InitLocalization()
		{
			TextTitle.text = localization.Get("gotFreeCahs");
			TextTakeIt.text = localization.Get("takeIt");
		}

		public void ShowMessage(int money, Action closeCallback = null)
		{
			moneyText.text = money.ToString();
			closeCB = closeCallback;
			Activate();
		}

		private void BtnClose_OnClick(ButtonAdvanced button)
		{
			Deactivate();
			// The callback is cleared before it runs, so a callback that calls ShowMessage again
			// keeps its new callback.
			Action action = closeCB;
			closeCB = null;
			if (action != null)
			{
				action();
			}
		}
	}
}

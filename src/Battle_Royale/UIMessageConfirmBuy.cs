/*
 * Asks a yes/no question with a caption and price, and runs the matching callback when a button is
 * tapped. ShowQuestion stores both callbacks and shows the panel; each button hides it, drops both
 * callbacks, then runs its own one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
	public class UIMessageConfirmBuy : BaseUI
	{
		[SerializeField]
		private Text title;

		[SerializeField]
		private Text priceText;

		[SerializeField]
		private ButtonAdvanced btnYes;

		[SerializeField]
		private ButtonAdvanced btnNo;

		private Action yesCB;

		private Action noCB;

		[Header("Localization")]
		[SerializeField]
		private Text yes;

		[SerializeField]
		private Text no;

		private Localization localization;

		public void InitLocalization()
		{
			yes.text = localization.Get("yes");
			no.text = localization.Get("no");
		}

		protected override void OnSpawn()
		{
			btnYes.OnClick += BtnYes_OnClick;
			btnNo.OnClick += BtnNo_OnClick;
			Deactivate();
			localization = Boot.Localization;
			localization.OnLanguageChanged += InitLocalization;
		}

		public void ShowQuestion(string caption, int price, Action yesCallback, Action noCallback)
		{
			title.text = caption;
			priceText.text = price.ToString();
			yesCB = yesCallback;
			noCB = noCallback;
			btnYes.gameObject.SetActive(true);
			btnNo.gameObject.SetActive(true);
			Activate();
		}

		private void BtnYes_OnClick(ButtonAdvanced button)
		{
			Deactivate();
			Action action = yesCB;
			yesCB = null;
			noCB = null;
			if (action != null)
			{
				action();
			}
		}

		private void BtnNo_OnClick(ButtonAdvanced button)
		{
			Deactivate();
			// Both callbacks are cleared so neither can run on a later tap; the chosen one runs
			// last, after the panel is hidden.
			Action action = noCB;
			yesCB = null;
			noCB = null;
			if (action != null)
			{
				action();
			}
		}

		/// <summary>
		/// Escape also reaches this: it deactivates the object without running or clearing either
		/// callback, so the next ShowQuestion overwrites them.
		/// </summary>
		public new void Close()
		{
			gameObject.SetActive(false);
		}

		private void Update()
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				Close();
			}
		}
	}
}

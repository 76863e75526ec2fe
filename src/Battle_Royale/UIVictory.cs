/*
 * Runs the victory screen. Show fills in the reward, kill count and rating points, offers an ad to
 * multiply the reward, and starts a three-second delay before the underlay button can close the
 * screen. Both exits call UIRoot.LeaveGame, but only when the main state is still Game.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
	public class UIVictory : BaseUI
	{
		[SerializeField]
		private Transform container;

		[SerializeField]
		private Text textReward;

		[SerializeField]
		private Text textMulti;

		[SerializeField]
		private ButtonAdvanced btnUnder;

		[SerializeField]
		private ButtonAdvanced btnDouble;

		[SerializeField]
		private ButtonAdvanced btnLeave;

		[SerializeField]
		private Text ratingPoints;

		[SerializeField]
		private Text killsCounts;

		[Header("Localization")]
		[SerializeField]
		private Text TextTitle;

		[SerializeField]
		private Text TextCollect;

		[SerializeField]
		private Text addRatingTxt;

		[SerializeField]
		private Text killRatingTxt;

		private Localization localization;

		private int currentReward;

		/// <summary>
		/// Set to false for three seconds after each Show by CountCloseFreeze; only
		/// BtnUnder_OnClick checks it.
		/// </summary>
		private bool canClose;

		protected override void OnSpawn()
		{
			localization = Boot.Localization;
			localization.OnLanguageChanged += InitLocalization;
			container.gameObject.SetActive(false);
			btnUnder.OnClick += BtnUnder_OnClick;
			btnDouble.OnClick += BtnDouble_OnClick;
			btnLeave.OnClick += BtnLeave_OnClick;
			gameObject.SetActive(false);
		}

		public void InitLocalization()
		{
			TextTitle.text = localization.Get("youWin");
			TextCollect.text = localization.Get("collect");
			addRatingTxt.text = localization.Get("youGetPoints");
			killRatingTxt.text = localization.Get("youKilled");
		}

		private void BtnUnder_OnClick(ButtonAdvanced button)
		{
			// Taps within the first three seconds are ignored. Unlike the leave button, this hides
			// only the container and leaves the panel object active.
			if (canClose)
			{
				container.gameObject.SetActive(false);
				Debug.Log(Boot.UIRoot.GetMainState + " BtnUnder_OnClick");
				if (Boot.UIRoot.GetMainState == UIRoot.MainState.Game)
				{
					Boot.UIRoot.LeaveGame();
				}
			}
		}

		private void BtnLeave_OnClick(ButtonAdvanced button)
		{
			gameObject.SetActive(false);
			container.gameObject.SetActive(false);
			Debug.Log(Boot.UIRoot.GetMainState);
			if (Boot.UIRoot.GetMainState == UIRoot.MainState.Game)
			{
				Boot.UIRoot.LeaveGame();
			}
		}

		public void Show(int reward, int kills, int points)
		{
			gameObject.SetActive(true);
			container.gameObject.SetActive(true);
			currentReward = reward;
			textReward.text = currentReward.ToString();
			textMulti.text = "x" + Boot.Data.Game.adRewardMultiplier;
			killsCounts.text = kills.ToString();
			ratingPoints.text = "+" + points;
			// The double-reward button appears only if an ad is ready at the moment Show is
			// called.
			btnDouble.gameObject.SetActive(Boot.AdsManager.IsReady());
			btnLeave.gameObject.SetActive(true);
			StartCoroutine(CountCloseFreeze());
		}

		private void BtnDouble_OnClick(ButtonAdvanced button)
		{
			Boot.AdsManager.ShowRewarded(delegate
			{
				RectTransform leaveRect = btnLeave.gameObject.GetComponent<RectTransform>();
				// Only the extra above the shown reward is added: a reward of 100 with multiplier
				// 3 shows 300 and adds 200.
				int multipliedReward = currentReward * Boot.Data.Game.adRewardMultiplier;
				Boot.Data.AddMoney(multipliedReward - currentReward);
				textReward.text = multipliedReward.ToString();
				btnDouble.gameObject.SetActive(false);
				btnLeave.gameObject.SetActive(true);
				// With the double button hidden, the leave button is anchored to the upper-right
				// quarter of its parent and its x position is set to 0.
				leaveRect.anchorMin = new Vector2(0.5f, 0.5f);
				leaveRect.anchorMax = new Vector2(1f, 1f);
				leaveRect.position = new Vector3(0f, leaveRect.position.y, leaveRect.position.z);
			}, delegate
			{
			});
		}

		private IEnumerator CountCloseFreeze()
		{
			canClose = false;
			yield return new WaitForSeconds(3f);
			canClose = true;
		}
	}
}

/*
 * Drives the weapon skin shop. It fills a scroll area with one button per skin of a weapon, and
 * shows a buy, IAP buy or select control, or an in-use marker, for the chosen skin.
 * currentWeaponID must be set before SetWeaponSkinData, and that call must come before
 * UpdateBuyButtons, because each step reads the field set by the one before. Showing the panel
 * resets it to the first weapon group, and disabling it frees the cached skin materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
	public class UIWeaponSkins : BaseUI
	{
		[SerializeField]
		private RectTransform groupRoot;

		[SerializeField]
		private VerticalLayoutGroup weaponGroupVerticalLayout;

		[SerializeField]
		private UIWeaponButton onShowSelectedWeaponButton;

		/// <summary>
		/// Must be set before SetWeaponSkinData and the buy handlers, which look up and save data
		/// with it.
		/// </summary>
		public int currentWeaponID;

		/// <summary>
		/// Null until SetWeaponSkinData runs; UpdateBuyButtons and every buy or select handler read
		/// it.
		/// </summary>
		private WeaponSkinData currentWeaponSkinData;

		[SerializeField]
		private UIWeaponSkinButton buttonTemplate;

		[SerializeField]
		private GameObject scrollAreaRoot;

		[SerializeField]
		private ButtonAdvanced btnBuy;

		[SerializeField]
		private ButtonAdvanced btnBuyDonate;

		[SerializeField]
		private ButtonAdvanced btnSelect;

		[SerializeField]
		private GameObject inUse;

		[SerializeField]
		private Text buyText;

		[SerializeField]
		private Text buyDonateText;

		[SerializeField]
		private Text buyLabelText;

		[SerializeField]
		private Text selectText;

		[SerializeField]
		public GameObject buttons;

		[SerializeField]
		public GameObject PopUpAd;

		[Header("Localization")]
		[SerializeField]
		private Text btnPistolLabel;

		[SerializeField]
		private Text btnAssaultLabel;

		[SerializeField]
		private Text btnShotgunLabel;

		[SerializeField]
		private Text btnRifleLabel;

		[SerializeField]
		private Text btnHeavyLabel;

		[SerializeField]
		private Text btnSelectLabel;

		[SerializeField]
		private Text btnBuyLabel;

		[SerializeField]
		private Text inUseLabel;

		[SerializeField]
		private Text adsAlert;

		[SerializeField]
		private List<UIWeaponGroupTab> weaponGroups = new List<UIWeaponGroupTab>();

		/// <summary>
		/// Pool of skin buttons under scrollAreaRoot, rebuilt from its children; buttons are hidden
		/// when unused, never destroyed.
		/// </summary>
		private List<UIWeaponSkinButton> templates = new List<UIWeaponSkinButton>();

		public event Action OnWeaponButtonTap;

		public event Action OnWeaponSkinButtonTap;

		public event Action<int> OnWeaponChanged;

		public event Action<int> OnSkinBought;

		public void SetWeaponSkinData(int weaponSkinId)
		{
			currentWeaponSkinData = Boot.Data.Weapons.GetWeaponSkinData(currentWeaponID, weaponSkinId);
		}

		public void UpdateWeaponSkinsPanel(int weaponID)
		{
			List<WeaponSkinData> weaponSkins = Boot.Data.Weapons.GetWeaponSkins(weaponID);
			// Hidden buttons are counted too, so they are reused rather than added beside.
			templates = new List<UIWeaponSkinButton>(scrollAreaRoot.transform.GetComponentsInChildren<UIWeaponSkinButton>(true));
			// Only the shortfall is instantiated: 3 existing buttons and 5 skins create 2 more,
			// while 5 buttons and 2 skins create none and hide the last 3 below.
			if (templates.Count < weaponSkins.Count)
			{
				int shortfall = weaponSkins.Count - templates.Count;
				for (int i = 0; i < shortfall; i++)
				{
					templates.Add((Instantiate(buttonTemplate.gameObject, scrollAreaRoot.transform, false) as GameObject).GetComponent<UIWeaponSkinButton>());
				}
			}
			for (int j = 0; j < templates.Count; j++)
			{
				if (j < weaponSkins.Count)
				{
					templates[j].gameObject.SetActive(true);
					templates[j].Init(weaponSkins[j]);
				}
				else
				{
					templates[j].gameObject.SetActive(false);
				}
			}
			if (this.OnWeaponChanged != null)
			{
				this.OnWeaponChanged(weaponID);
			}
		}

		public void UpdateBuyButtons()
		{
			buttons.SetActive(true);
			// In use wins over bought: an equipped skin shows only the in-use marker, a bought one
			// shows select, and otherwise the buy button matching PurchaseType shows.
			bool isInUse = Boot.Data.Profile.GetWeaponSkin(currentWeaponID) == currentWeaponSkinData.SkinID;
			bool isBought = Boot.Data.Profile.HasWeaponSkin(currentWeaponID, currentWeaponSkinData.SkinID);
			btnBuy.gameObject.SetActive(currentWeaponSkinData.PurchaseType == SkinData.PurchaseType.InGameCurrency && !isBought && !isInUse);
			btnBuyDonate.gameObject.SetActive(currentWeaponSkinData.PurchaseType == SkinData.PurchaseType.IAP && !isBought && !isInUse);
			btnSelect.gameObject.SetActive(isBought && !isInUse);
			inUse.SetActive(isInUse);
			// Only the price label for the skin's purchase type is refreshed: an IAP price string
			// comes from the purchaser, an in-game price from the skin data.
			switch (currentWeaponSkinData.PurchaseType)
			{
			case SkinData.PurchaseType.InGameCurrency:
				buyText.text = currentWeaponSkinData.Price.ToString();
				break;
			case SkinData.PurchaseType.IAP:
				buyDonateText.text = Boot.Purchaser.GetPrice(currentWeaponSkinData.PurchaserID);
				break;
			}
			if (currentWeaponSkinData.PurchaseType == SkinData.PurchaseType.IAP && string.IsNullOrEmpty(currentWeaponSkinData.PurchaserID))
			{
				Debug.LogError("Скин " + currentWeaponSkinData.Name + " помечен как IAP, но не имеет кода покупки");
			}
			// The ad pop-up is shown only for an IAP skin that has a purchaser ID.
			if (currentWeaponSkinData.PurchaseType == SkinData.PurchaseType.IAP && !string.IsNullOrEmpty(currentWeaponSkinData.PurchaserID))
			{
				PopUpAd.SetActive(true);
			}
			else
			{
				PopUpAd.SetActive(false);
			}
		}

		public void WeaponSkinButtonTapEvent()
		{
			if (this.OnWeaponSkinButtonTap != null)
			{
				this.OnWeaponSkinButtonTap();
			}
		}

		public void WeaponButtonTapEvent()
		{
			if (this.OnWeaponButtonTap != null)
			{
				this.OnWeaponButtonTap();
			}
		}

		public void ResizeWeaponGroup()
		{
			// Toggling the layout group off and on makes it mark its layout dirty, so its rows are
			// laid out again.
			weaponGroupVerticalLayout.enabled = false;
			weaponGroupVerticalLayout.enabled = true;
		}

		public void SetDefaultState()
		{
			if (this.OnWeaponButtonTap != null)
			{
				this.OnWeaponButtonTap();
			}
			if (this.OnWeaponSkinButtonTap != null)
			{
				this.OnWeaponSkinButtonTap();
			}
			// Besides hiding these controls, this step despawns the shown weapon; the cast means
			// Boot.Map must be a MapLobby, or the cast throws.
			btnBuy.gameObject.SetActive(false);
			btnBuyDonate.gameObject.SetActive(false);
			btnSelect.gameObject.SetActive(false);
			inUse.SetActive(false);
			((MapLobby)Boot.Map).DespawnCurrentWeapon();
			// Without the include-inactive flag only active skin buttons are found, and those are
			// the ones that need hiding.
			foreach (UIWeaponSkinButton skinButton in scrollAreaRoot.transform.GetComponentsInChildren<UIWeaponSkinButton>())
			{
				skinButton.gameObject.SetActive(false);
			}
			weaponGroups[0].SetSelected(true);
			// The click on the selected-weapon button is delayed one frame, until after the first
			// group tab has been selected.
			Boot.WaitFrames(1, delegate
			{
				onShowSelectedWeaponButton.TriggerOnClick();
				onShowSelectedWeaponButton.SetSelected(true);
			});
		}

		protected override void OnSpawn()
		{
			foreach (UIWeaponGroupTab weaponGroup in weaponGroups)
			{
				// Any tab click clears the selection of every tab, including the one clicked.
				weaponGroup.OnClick += delegate
				{
					SetAllGroupTabsIncactive();
				};
			}
			Boot.WaitFrames(1, delegate
			{
				SetAllGroupTabsIncactive();
			});
			InitLocalization();
			Boot.Localization.OnLanguageChanged += InitLocalization;
			btnBuy.OnClick += delegate
			{
				// On success the callback adds the skin and equips it, saves, raises OnSkinBought
				// and then refreshes the buttons.
				Boot.Game.TryBuy(currentWeaponSkinData.Price, currentWeaponSkinData.Name + " weapon skin", delegate
				{
					Boot.Data.Profile.AddWeaponSkin(currentWeaponID, currentWeaponSkinData.SkinID);
					Boot.Data.Profile.SetWeaponSkin(currentWeaponID, currentWeaponSkinData.SkinID);
					Boot.Data.SavePlayFab();
					if (this.OnSkinBought != null)
					{
						this.OnSkinBought(currentWeaponSkinData.SkinID);
					}
					UpdateBuyButtons();
				});
			};
			btnSelect.OnClick += delegate
			{
				// Selecting checks ownership first; a skin not in the profile only logs an error
				// and changes nothing.
				if (!Boot.Data.Profile.HasWeaponSkin(currentWeaponID, currentWeaponSkinData.SkinID))
				{
					Debug.LogError("Weapon skin or weapon not found");
				}
				else
				{
					Boot.Data.Profile.SetWeaponSkin(currentWeaponID, currentWeaponSkinData.SkinID);
					Boot.Data.SavePlayFab();
					UpdateBuyButtons();
				}
			};
			btnBuyDonate.OnClick += delegate
			{
				// This only starts the store purchase and does not change the profile, so the
				// buttons stay as they are until PurchaseCallBack or another UpdateBuyButtons
				// call.
				Boot.Purchaser.BuyProductID(currentWeaponSkinData.PurchaserID);
			};
		}

		protected override void OnShow()
		{
			// The reset runs in order: default state, then the active skin buttons are hidden,
			// then the buy controls stay hidden until UpdateBuyButtons shows them again.
			base.OnShow();
			SetDefaultState();
			ClearTempates();
			buttons.SetActive(false);
		}

		private void OnDisable()
		{
			// The skin materials that WeaponPrefab loads under this category are released whenever
			// the panel is disabled.
			Boot.ResourcesManager.ClearCategory(ResourceCategory.WeaponSkinMaterial);
		}

		private void ClearTempates()
		{
			templates = new List<UIWeaponSkinButton>(scrollAreaRoot.transform.GetComponentsInChildren<UIWeaponSkinButton>());
			foreach (UIWeaponSkinButton template in templates)
			{
				template.gameObject.SetActive(false);
			}
		}

		public void PurchaseCallBack()
		{
			// Unlike the in-game buy, this neither adds nor equips the skin; UpdateBuyButtons then
			// reflects whatever the profile already holds.
			Boot.Data.SavePlayFab();
			if (this.OnSkinBought != null)
			{
				this.OnSkinBought(currentWeaponSkinData.SkinID);
			}
			UpdateBuyButtons();
		}

		private void SetAllGroupTabsIncactive()
		{
			foreach (UIWeaponGroupTab weaponGroup in weaponGroups)
			{
				weaponGroup.SetSelected(false);
			}
		}

		public void InitLocalization()
		{
			btnPistolLabel.text = Boot.Localization.Get("shop_weapon_skins_pistols");
			btnAssaultLabel.text = Boot.Localization.Get("shop_weapon_skins_assault");
			btnShotgunLabel.text = Boot.Localization.Get("shop_weapon_skins_shotguns");
			btnRifleLabel.text = Boot.Localization.Get("shop_weapon_skins_rifles");
			btnHeavyLabel.text = Boot.Localization.Get("shop_weapon_skins_heavy");
			adsAlert.text = Boot.Localization.Get("adsOffAlert");
			btnBuyLabel.text = Boot.Localization.Get("buy");
			btnSelectLabel.text = Boot.Localization.Get("select");
			inUseLabel.text = Boot.Localization.Get("in_use_label");
		}
	}
}

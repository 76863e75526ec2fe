/*
 * Upgrade screen with a weapons tab and a vehicles tab. OnSpawn caches the price lists and brake
 * manager, subscribes to slot and language changes, and wires the tab toggles and each row's buy
 * button. A buy click looks up the next level's price and passes an upgrade callback to
 * Boot.Game.TryBuy. That callback changes the profile level and redraws only that row.
 * UpgardeSlotsChanged redraws every row from the profile levels. Weapon levels run from 0 to
 * prices.Count-1; vehicle levels run from 0 to 5, with data from the brake manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.Common;
using CodeStage.AntiCheat.ObscuredTypes;
namespace Battle_Royale
{
	public class UIUpgradeWeapons : BaseUI
	{

        [System.Serializable]
        public class SlotUpgradeData
        {
            public Text headerText;
            public Image progress;
            public Image progressPlus;
            public ButtonAdvanced btn;
            public Text price;
            public Text stats;
            public Text perText;
            public Image Icon;
            public GameObject backObj;
            public GameObject backFullObj;
            public GameObject lightObj;
            public GameObject maxUpgrade;
            public GameObject upgradeButtonSector;
        }

        [System.Serializable]
        public class SlotUpgradeVehiclesData
        {
            public Image progress;
            public Image progressPlus;
            public ButtonAdvanced btn;
            public Text price;
            public Text perText;
            public Text percText;
            public Text timeText;
            public VehicleType type;
            public GameObject buttonSector;
            public Text maxObj;
            public Image lightImage;
            public Image maxBack;
            public Image back;
        }

        [SerializeField] private List<UIUpgradeSector> dataWeapons;
		[SerializeField] private List<UIUpgradeSector> dataVehicles;

		[SerializeField] private ButtonAdvanced weaponsTabBtn;
		[SerializeField] private ButtonAdvanced vehiclesTabBtn;
		[SerializeField] private GameObject weaponsTab;

        /// <summary>
        /// Styles a tab button: when active it has unit scale and opaque icon and text; when
        /// inactive it uses inactiveScale and inactiveAlpha.
        /// </summary>
        [System.Serializable] public class UpgradeTabButtonView
        {
            [SerializeField] Image icon;
            [SerializeField] Text text;
            [SerializeField] RectTransform rectTransform;
            [SerializeField] Vector3 inactiveScale;
            [SerializeField] float inactiveAlpha;
            public void SetActive(bool val)
            {
                if (val)
                {
                    rectTransform.localScale = Vector3.one;
                    icon.color = new Color(1, 1, 1, 1);
                    text.color = new Color(1, 1, 1, 1);
                }
                else
                {
                    rectTransform.localScale = inactiveScale;
                    icon.color = new Color(1, 1, 1, inactiveAlpha);
                    text.color = new Color(1, 1, 1, inactiveAlpha);
                }
            }

        }
        [SerializeField] private UpgradeTabButtonView weaponTabButtonView;
        [SerializeField] private GameObject vehiclesTab;
        [SerializeField] private UpgradeTabButtonView vehiclesTabButtonView;

        [Header("Localization")]
        [SerializeField] private Text weapontTabTitle;
        [SerializeField] private Text vehiclesTabTitle;
        [SerializeField] private Text psedoWeapontTabTitle;
        [SerializeField] private Text psedoVehiclesTabTitle;

        private Localization localization;

		/// <summary>
		/// Indexed by level, and read only at level+1 (the cost of the next level), so the last
		/// index also fixes the maximum level.
		/// </summary>
		private List<ObscuredInt> slotUpgradeWeaponsPrices;
		private List<ObscuredInt> slotUpgradeVehiclesPrices;

        private IBrakerManager brakeManager;

		protected override void OnSpawn()
		{
			brakeManager = Boot.BrakeManager;

			Boot.Data.OnUpgardeSlotsChanged += UpgardeSlotsChanged;
			slotUpgradeWeaponsPrices = Boot.Data.Game.slotUpgradeWeaponsPrices;
			slotUpgradeVehiclesPrices = Boot.Data.Game.slotUpgradeVehiclesPrices;

			// Must run after the price lists are assigned, because SetSlotUpgradeData reads
			// slotUpgradeWeaponsPrices.
			UpgardeSlotsChanged();

            localization = Boot.Localization;
            // Tab titles are rewritten each time the language changes.
            localization.OnLanguageChanged += InitLocalization;


            // This handler and the one below are mirror images: exactly one tab and its button
            // view end up active.
            weaponsTabBtn.OnClick += (button) =>
			{
				weaponsTab.gameObject.SetActive(true);
                weaponTabButtonView.SetActive(true);
                vehiclesTab.gameObject.SetActive(false);
                vehiclesTabButtonView.SetActive(false);
            };


			vehiclesTabBtn.OnClick += (button) =>
			{
				weaponsTab.gameObject.SetActive(false);
                weaponTabButtonView.SetActive(false);
                vehiclesTab.gameObject.SetActive(true);
                vehiclesTabButtonView.SetActive(true);
            };


			foreach (var data in dataWeapons)
			{
				data.SlotWeaponData.btn.OnClick += (button) =>
				{
					// The index is looked up at click time; it must match the slot's position in
					// Profile.slotsUpgrade.
					int index = dataWeapons.IndexOf(data);
					// Charges the price of the next level. For example, a slot at level 2 costs
					// prices[3]. The lambda passed to TryBuy performs the upgrade.
					Boot.Game.TryBuy(slotUpgradeWeaponsPrices[Boot.Data.Profile.slotsUpgrade[index] + 1],
						Boot.Localization.Get("upgrade_2"),
						() =>
						{
							UpgradeWeaponsSlot(index, data.SlotWeaponData, slotUpgradeWeaponsPrices);
						});
				};
			}


			foreach (var data in dataVehicles)
			{
				data.SlotVehiclesData.btn.OnClick += (button) =>
				{
					int index = dataVehicles.IndexOf(data);
					// A vehicle's next-level price comes from the brake data for that row's
					// VehicleType at current level + 1.
					Boot.Game.TryBuy(brakeManager.GetBrakeData(data.SlotVehiclesData.type, Boot.Data.Profile.slotsVehiclesUpgrade[index] + 1).price,
					Boot.Localization.Get("upgrade_2"),
						() =>
						{
							UpgradeVehiclesSlot(index, data.SlotVehiclesData);
						});
				};
			}
		}

        public void InitLocalization()
        {
            weapontTabTitle.text = localization.Get("upgradeWeapons");
            vehiclesTabTitle.text = localization.Get("vehicles");
            psedoWeapontTabTitle.text = localization.Get("upgradeWeapons");
            psedoVehiclesTabTitle.text = localization.Get("vehicles");
        }



        /// <summary>
        /// Example with 6 prices (max level 5): at lvl 2 the price shows prices[3], stats shows
        /// "+2%", progress is 2/5 = 0.4 and progressPlus is 3/5 = 0.6. At lvl 5 the price text is
        /// empty, the max visuals show and both fills are 1.
        /// </summary>
        public void SetSlotUpgradeData(int lvl, SlotUpgradeData data, List<ObscuredInt> slotUpgradePrices)
		{
			// This label shows the gain of one more level, while stats shows the total so far.
			data.perText.text = "+1%";

			if (lvl < slotUpgradePrices.Count - 1)
			{
				data.price.text = slotUpgradePrices[lvl + 1].ToString();
			}
			else
			{
				data.price.text = string.Empty;
			}

			// At level 0 there is no bonus yet, so the stats label is hidden.
			if (lvl == 0)
			{
				data.stats.gameObject.SetActive(false);
			}
			else
			{
				data.stats.text = "+" + lvl + "%";
				data.stats.gameObject.SetActive(true);
			}

            bool maxedOut = lvl >= slotUpgradePrices.Count - 1;
            data.backObj.SetActive(!maxedOut);
            data.backFullObj.SetActive(maxedOut);
            data.maxUpgrade.SetActive(maxedOut);
            data.upgradeButtonSector.SetActive(!maxedOut);
            data.lightObj.SetActive(maxedOut);

			float value = lvl / (float)(slotUpgradePrices.Count - 1);
			float valuePlus;

			if (lvl >= slotUpgradePrices.Count - 1) valuePlus = 1;
			else valuePlus = (lvl + 1) / (float)(slotUpgradePrices.Count - 1);

			data.progress.fillAmount = value;
			data.progressPlus.fillAmount = valuePlus;


			
		}

		/// <summary>
		/// Chance, time and upgrade chance come from the current level's brake data, and the price
		/// from the next level's. Example: lvl 3 gives progress 0.6, progressPlus 0.8 and the price
		/// of level 4.
		/// </summary>
		public void SetSlotUpgradeVehiclesData(int lvl, SlotUpgradeVehiclesData data)
		{

			data.percText.text = brakeManager.GetBrakeData(data.type, lvl).chance + "%";
			data.timeText.text = brakeManager.GetBrakeData(data.type, lvl).time + "s";
			data.perText.text = brakeManager.GetBrakeData(data.type, lvl).upgradeChance + "%";

            // The vehicle cap is fixed here, so the brake data has to cover every level up to 5
            // for each VehicleType shown.
            int maxLevel = 5;

            if (lvl < maxLevel)
			{
				data.price.text = brakeManager.GetBrakeData(data.type, lvl + 1).price.ToString();
			}
			else
			{
				data.price.text = string.Empty;
			}

            bool maxedOut = lvl >= maxLevel;
            data.back.gameObject.SetActive(!maxedOut);
            data.maxBack.gameObject.SetActive(maxedOut);
            data.lightImage.gameObject.SetActive(maxedOut);
            data.maxObj.gameObject.SetActive(maxedOut);
            data.buttonSector.SetActive(!maxedOut);

			float value = lvl / (float)maxLevel;
			float valuePlus;

			if (lvl >= maxLevel) valuePlus = 1f;
			else valuePlus = (lvl + 1) / (float)maxLevel;

			data.progress.fillAmount = value;
			data.progressPlus.fillAmount = valuePlus;
		}

		/// <summary>
		/// The row is redrawn from the level read back from the profile after UpgradeSlot, not from
		/// a level worked out here.
		/// </summary>
		private void UpgradeWeaponsSlot(int index, SlotUpgradeData data, List<ObscuredInt> slotUpgradePrices)
		{
			Boot.Data.UpgradeSlot(index);
			SetSlotUpgradeData(Boot.Data.Profile.slotsUpgrade[index], data, slotUpgradePrices);
		}

		private void UpgradeVehiclesSlot(int index, SlotUpgradeVehiclesData data)
		{
			Boot.Data.UpgradeVehiclesSlot(index);
			SetSlotUpgradeVehiclesData(Boot.Data.Profile.slotsVehiclesUpgrade[index], data);
		}

		/// <summary>
		/// Also runs on Boot.Data.OnUpgardeSlotsChanged. Weapon rows are skipped while the
		/// profile's slotsUpgrade list is empty; vehicle rows are always redrawn.
		/// </summary>
		public void UpgardeSlotsChanged()
		{
			List<int> slotsUpgrade = Boot.Data.Profile.slotsUpgrade;

			foreach (var data in dataWeapons)
			{
				int index = dataWeapons.IndexOf(data);

				if (index >= 0)
				{
					if (slotsUpgrade.Count > 0)
					{
						SetSlotUpgradeData(slotsUpgrade[index], data.SlotWeaponData, slotUpgradeWeaponsPrices);
					}
				}
			}

			List<int> slotsVehiclesUpgrade = Boot.Data.Profile.slotsVehiclesUpgrade;

			foreach (var data in dataVehicles)
			{
				int index = dataVehicles.IndexOf(data);

				SetSlotUpgradeVehiclesData(slotsVehiclesUpgrade[index], data.SlotVehiclesData);
			}

		}
	}
}

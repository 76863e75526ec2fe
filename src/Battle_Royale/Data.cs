using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// The player's profile with the game and weapon data. The profile is kept as Profile.ToJson in
	/// PlayerPrefs, the plain local store standing for the account's server.
	/// </summary>
	public class Data
	{
		private const string ProfileKey = "Profile";

		public Profile Profile { get; private set; }

		public GameData Game { get; private set; }

		public WeaponsData Weapons { get; private set; }

		public event Action OnUpgardeSlotsChanged;

		public Data()
		{
			Game = Resources.Load<GameData>("GameData");
			Weapons = Resources.Load<WeaponsData>("Weapons");
			Profile = new Profile();
			if (PlayerPrefs.HasKey(ProfileKey))
			{
				Profile.ParseJson(PlayerPrefs.GetString(ProfileKey));
				return;
			}
			Profile.nick = "Player";
			Profile.skin = Game.defaultSkin;
			Profile.emodji = Game.defaultEmodji;
			Profile.money = Game.defaultMoney;
			Profile.daily = new DailyData();
			Profile.skins = new List<string> { Game.defaultSkin };
			Profile.emodjis = new List<int> { Game.defaultEmodji };
			Profile.slots = new List<int>(Game.defaultSlots);
			Profile.slotsUpgrade = new List<int>(new int[Game.defaultSlots.Count]);
			Profile.slotsVehiclesUpgrade = new List<int>(new int[Enum.GetValues(typeof(VehicleType)).Length]);
			Profile.achievements = new List<int>();
		}

		public void AddMoney(int money)
		{
			Profile.money = Profile.money + money;
			SavePlayFab();
		}

		public void UpgradeSlot(int index)
		{
			Profile.slotsUpgrade[index]++;
			SavePlayFab();
			if (OnUpgardeSlotsChanged != null)
				OnUpgardeSlotsChanged();
		}

		public void UpgradeVehiclesSlot(int index)
		{
			Profile.slotsVehiclesUpgrade[index]++;
			SavePlayFab();
			if (OnUpgardeSlotsChanged != null)
				OnUpgardeSlotsChanged();
		}

		public void SavePlayFab()
		{
			PlayerPrefs.SetString(ProfileKey, Profile.ToJson());
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Each message in the inbox is a gift of money, shown and then added when closed.
		/// </summary>
		public void GetMessages()
		{
			foreach (int money in Backend.GetMessages())
				Boot.UIRoot.MessageFreeCash.ShowMessage(money, () => AddMoney(money));
		}
	}
}

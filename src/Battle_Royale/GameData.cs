/*
 * ScriptableObject that Data loads from Resources as GameData: the new profile's defaults, slot
 * upgrade prices, the ad reward multiplier, and the skin and emodji catalogs.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Battle_Royale
{
	public class GameData : ScriptableObject
	{
		public string defaultSkin;
		public int defaultEmodji;
		public int defaultMoney;
		public List<int> defaultSlots;
		public List<ObscuredInt> slotUpgradeWeaponsPrices;
		public List<ObscuredInt> slotUpgradeVehiclesPrices;
		public int adRewardMultiplier;
		public List<SkinData> skins;
		public List<EmodjiData> emodjis;

		/// <summary>
		/// Linear search by name; returns null when no skin matches, as GetEmodji does for ids.
		/// </summary>
		public SkinData GetSkin(string name)
		{
			return skins.Find(s => s.name == name);
		}

		public EmodjiData GetEmodji(int id)
		{
			return emodjis.Find(e => e.id == id);
		}
	}
}

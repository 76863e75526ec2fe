/*
 * Fields only, with no logic; Data fills the same fields on a new profile.
 */
using System;
using System.Collections.Generic;

namespace Battle_Royale
{
	/// <summary>
	/// The profile's fields that JsonUtility writes for Profile.ToJson.
	/// </summary>
	[Serializable]
	public class ProfilePlayfabJsonUtilitySerializable
	{
		public string nick;
		public string skin;
		public int emodji;
		public int money;
		public DailyData daily;
		public List<string> skins;
		public List<int> emodjis;
		public List<int> slots;
		public int radios;
		/// <summary>
		/// One upgrade level per default slot, all starting at zero; slotsVehiclesUpgrade holds one
		/// per VehicleType value.
		/// </summary>
		public List<int> slotsUpgrade;
		public List<int> slotsVehiclesUpgrade;
		public bool adsOff;
		public List<int> achievements;
	}
}

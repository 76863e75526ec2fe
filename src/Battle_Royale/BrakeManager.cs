using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// The brake data of each vehicle type, a level an entry.
	/// </summary>
	public class BrakeManager : ScriptableObject, IBrakerManager
	{
		[Serializable]
		public class VehicleBrakeData
		{
			public VehicleType type;
			public List<BrakeData> levels;
		}

		[SerializeField] private List<VehicleBrakeData> vehicles;

		public BrakeData GetBrakeData(VehicleType type, int level)
		{
			return vehicles.Find(v => v.type == type).levels[level];
		}
	}
}

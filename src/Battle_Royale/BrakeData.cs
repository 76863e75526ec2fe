/*
 * Serializable per-level brake values that BrakeManager lists for each vehicle type.
 */
using System;

namespace Battle_Royale
{
	[Serializable]
	public class BrakeData
	{
		public int price;
		public int chance;
		public float time;
		public int upgradeChance;
	}
}

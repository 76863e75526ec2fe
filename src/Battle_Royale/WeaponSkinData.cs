/*
 * Serializable weapon skin record; its purchase type reuses SkinData's PurchaseType enum.
 */
using System;
using UnityEngine;

namespace Battle_Royale
{
	[Serializable]
	public class WeaponSkinData
	{
		public int SkinID;
		public string Name;
		public Sprite Icon;
		public int Price;
		public SkinData.PurchaseType PurchaseType;
		public string PurchaserID;
		public string Path;
	}
}

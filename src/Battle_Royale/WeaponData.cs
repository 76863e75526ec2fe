/*
 * Serializable weapon record: id, view (prefab, default skin id, icon) and the list of skins it
 * offers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
	[Serializable]
	public class WeaponData
	{
		[Serializable]
		public class WeaponView
		{
			public GameObject prefab;
			public int defaultSkinID;
			public Sprite icon;
		}

		public int id;
		public WeaponView View;
		public List<WeaponSkinData> skins;
	}
}

/*
 * Asset holding the weapon list, looked up by weapon id and by skin id within one weapon; each
 * Find returns the first match.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
	public class WeaponsData : ScriptableObject
	{
		public List<WeaponData> weapons;

		public bool HasID(int weaponID)
		{
			return weapons.Exists(w => w.id == weaponID);
		}

		public bool HasWeaponSkin(int weaponID, int skinID)
		{
			// HasID goes first because GetWeaponSkinData reads the found weapon's skins, and Find
			// gives null for an unknown id.
			return HasID(weaponID) && GetWeaponSkinData(weaponID, skinID) != null;
		}

		public WeaponData GetWeaponById(int weaponID)
		{
			return weapons.Find(w => w.id == weaponID);
		}

		public WeaponSkinData GetWeaponSkinData(int weaponID, int skinID)
		{
			return GetWeaponById(weaponID).skins.Find(s => s.SkinID == skinID);
		}

		public List<WeaponSkinData> GetWeaponSkins(int weaponID)
		{
			return GetWeaponById(weaponID).skins;
		}
	}
}

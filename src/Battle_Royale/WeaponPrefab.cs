/*
 * Applies skin materials to a weapon model's renderer, loading each material by the skin's Path
 * through the resource manager under the WeaponSkinMaterial category. With setDefaultOnEnable set,
 * enabling the object applies the weapon's default skin; the keys Z, X, C and V apply skins 0 to
 * 3, and T clears the cached category.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class WeaponPrefab : BaseObj
	{
		[SerializeField]
		private MeshRenderer renderer;

		[SerializeField]
		private bool setDefaultOnEnable;

		[SerializeField]
		private int weaponID;

		public void SetSkinWeapon(int skinID)
		{
			// The skin is looked up with this prefab's serialized weaponID, so the same skinID can
			// load different materials on different weapons.
			renderer.material = Boot.ResourcesManager.GetResource<Material>(Boot.Data.Weapons.GetWeaponSkinData(weaponID, skinID).Path, ResourceCategory.WeaponSkinMaterial);
		}

		private void OnEnable()
		{
			if (setDefaultOnEnable)
			{
				WeaponData weaponById = Boot.Data.Weapons.GetWeaponById(weaponID);
				SetSkinWeapon(weaponById.View.defaultSkinID);
			}
		}

		private void Update()
		{
			if (Input.GetKeyDown(KeyCode.Z))
			{
				renderer.material = Boot.ResourcesManager.GetResource<Material>(Boot.Data.Weapons.GetWeaponSkinData(weaponID, 0).Path, ResourceCategory.WeaponSkinMaterial);
			}
			if (Input.GetKeyDown(KeyCode.X))
			{
				renderer.material = Boot.ResourcesManager.GetResource<Material>(Boot.Data.Weapons.GetWeaponSkinData(weaponID, 1).Path, ResourceCategory.WeaponSkinMaterial);
			}
			if (Input.GetKeyDown(KeyCode.C))
			{
				renderer.material = Boot.ResourcesManager.GetResource<Material>(Boot.Data.Weapons.GetWeaponSkinData(weaponID, 2).Path, ResourceCategory.WeaponSkinMaterial);
			}
			if (Input.GetKeyDown(KeyCode.V))
			{
				renderer.material = Boot.ResourcesManager.GetResource<Material>(Boot.Data.Weapons.GetWeaponSkinData(weaponID, 3).Path, ResourceCategory.WeaponSkinMaterial);
			}
			if (Input.GetKeyDown(KeyCode.T))
			{
				Boot.ResourcesManager.ClearCategory(ResourceCategory.WeaponSkinMaterial);
			}
		}
	}
}

/*
 * Holds the serialized references for one upgrade row, weapon or vehicle, which UIUpgradeWeapons
 * reads through these read-only properties.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
	public class UIUpgradeSector : MonoBehaviour
	{
        [SerializeField] private UIUpgradeWeapons.SlotUpgradeData _slotWeaponData;
        public UIUpgradeWeapons.SlotUpgradeData SlotWeaponData { get { return _slotWeaponData; } }
        [SerializeField] private UIUpgradeWeapons.SlotUpgradeVehiclesData _slotVehicleData;
        public UIUpgradeWeapons.SlotUpgradeVehiclesData SlotVehiclesData { get { return _slotVehicleData; } }
    }
}

/*
 * Enum of the slot kinds Weapon and Melee.
 */
namespace Battle_Royale
{
	public enum SlotType
	{
		Weapon,
		Melee
	}
}

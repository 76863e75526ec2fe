/*
 * Adds no members to BaseUI; all it does comes from the base.
 */
namespace Battle_Royale
{
	public class UISniperAim : BaseUI
	{
	}
}

/*
 * A panel with no behavior beyond BaseUI's spawn and show handling.
 */
namespace Battle_Royale
{
	public class UICashShop : BaseUI
	{
	}
}

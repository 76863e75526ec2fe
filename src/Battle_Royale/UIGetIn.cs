/*
 * A panel adding nothing to BaseUI's spawn and show handling.
 */
namespace Battle_Royale
{
	public class UIGetIn : BaseUI
	{
	}
}

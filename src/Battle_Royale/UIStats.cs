/*
 * A BaseUI panel that declares no members of its own.
 */
namespace Battle_Royale
{
	public class UIStats : BaseUI
	{
	}
}

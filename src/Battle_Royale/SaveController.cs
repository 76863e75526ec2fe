/*
 * Has no members; the profile is saved by Data.SavePlayFab.
 */
namespace Battle_Royale
{
	public class SaveController
	{
	}
}

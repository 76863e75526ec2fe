/*
 * Empty MonoBehaviour base shared by UI panels and the lobby character.
 */
namespace Battle_Royale
{
	public class BaseObj : UnityEngine.MonoBehaviour
	{
	}
}

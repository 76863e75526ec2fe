/*
 * An empty serializable record kept in the profile's daily field.
 */
namespace Battle_Royale
{
	[System.Serializable]
	public class DailyData
	{
	}
}

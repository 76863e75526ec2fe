/*
 * Looks up brake data by vehicle type and level; BrakeManager implements it.
 */
namespace Battle_Royale
{
	public interface IBrakerManager
	{
		BrakeData GetBrakeData(VehicleType type, int level);
	}
}

/*
 * Lists the two vehicle kinds, Car and Moto.
 */
namespace Battle_Royale
{
	public enum VehicleType
	{
		Car,
		Moto
	}
}

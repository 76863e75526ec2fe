/*
 * An object in the world holding a list of items; Pickup tracks these.
 */
using System.Collections.Generic;

namespace Battle_Royale
{
	public interface IWorldItem
	{
		List<ItemData> Data { get; }
	}
}

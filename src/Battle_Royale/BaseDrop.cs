/*
 * Parses a raw item array and reports through empty whether it holds no items.
 */
using System.Collections.Generic;

namespace Battle_Royale
{
	public class BaseDrop : Photon.PunBehaviour
	{
		public static void NetWorldItemDataBase(int[] raw, out bool empty)
		{
			var items = new List<ItemData>();
			DataUtils.ParseRawItemsData(raw, items);
			empty = items.Count == 0;
		}
	}
}

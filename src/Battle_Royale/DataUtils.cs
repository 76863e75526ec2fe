using System.Collections.Generic;

namespace Battle_Royale
{
	public static class DataUtils
	{
		/// <summary>
		/// The raw layout of a list of items is [count, then per item: type, id, amount]; for
		/// example [2, 0, 3, 30, 1, 0, 1] is weapon 3 with 30 rounds and one medkit. The list is
		/// replaced by the items read.
		/// </summary>
		public static void ParseRawItemsData(int[] raw, List<ItemData> list)
		{
			list.Clear();
			for (int i = 0; i < raw[0]; i++)
				list.Add(new ItemData { type = (ItemType)raw[1 + i * 3], id = raw[2 + i * 3], amount = raw[3 + i * 3] });
		}
	}
}

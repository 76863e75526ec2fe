/*
 * One item stack; DataUtils fills type, id and amount from raw data, leaving name unset.
 */
using System;

namespace Battle_Royale
{
	[Serializable]
	public class ItemData
	{
		public ItemType type;
		public string name;
		public int id;
		public int amount;
	}
}

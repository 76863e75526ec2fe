/*
 * Tracks the world items currently in reach and logs their items, using each item's name or, when
 * it has none, its type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// The world items in the character's reach.
	/// </summary>
	public class Pickup
	{
		private readonly List<IWorldItem> inReach = new List<IWorldItem>();

		public void StepOnWorldItem(IWorldItem item)
		{
			// The Contains check keeps an item listed once even if it is stepped on twice.
			if (!inReach.Contains(item))
				inReach.Add(item);
		}

		public void StepOutWorldItem(IWorldItem item)
		{
			inReach.Remove(item);
		}

		public void UpdatePickup()
		{
			Debug.Log("In reach: " + string.Join(", ", inReach.SelectMany(i => i.Data).Select(d => string.IsNullOrEmpty(d.name) ? d.type.ToString() : d.name)));
		}
	}
}

/*
 * Fills the text with one line per leaderboard entry: place from 1, then key and value.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Battle_Royale
{
	public class UILeaderboard : BaseUI
	{
		[SerializeField] private Text list;

		public void Initialize()
		{
			var places = Backend.GetLeaderboard(Boot.Data.Profile.nick);
			list.text = string.Join("\n", places.Select((p, i) => (i + 1) + ". " + p.Key + " " + p.Value));
		}
	}
}

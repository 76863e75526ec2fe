using System;
using UnityEngine;

namespace Battle_Royale
{
	public class Game
	{
		/// <summary>
		/// With money enough asks to confirm, and yes takes the price and runs onBought; with too
		/// little the cash shop opens.
		/// </summary>
		public void TryBuy(int price, string caption, Action onBought)
		{
			if (Boot.Data.Profile.money < price)
			{
				Boot.UIRoot.SetMenuCashShop();
				return;
			}
			Boot.UIRoot.MessageConfirmBuy.ShowQuestion(caption, price, delegate
			{
				Boot.Data.AddMoney(-price);
				onBought();
			}, null);
		}

		public void TakeRadio()
		{
			Boot.Data.Profile.radios = Boot.Data.Profile.radios + 1;
			Boot.Data.SavePlayFab();
		}

		/// <summary>
		/// Uses a held radio to have the map's spawner drop a random item beside the self character.
		/// </summary>
		public void RadioSpawn()
		{
			var spawner = MapItemSpawner.Instance;
			if (Boot.Data.Profile.radios <= 0 || spawner == null)
				return;
			Boot.Data.Profile.radios = Boot.Data.Profile.radios - 1;
			Boot.Data.SavePlayFab();
			spawner.SpawnMapItem(spawner.GetRandomMapItemPrefabName(), Boot.NetGame.SelfPlayer.Character.Pos + new Vector3(0, 0, 2));
		}
	}
}

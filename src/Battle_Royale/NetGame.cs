/*
 * Starts and ends the match. StartGame creates a Photon room named after Boot.Mode, replaces the
 * lobby with the default battle map, makes a bare character for the self player and shows the wait
 * screen; Leave undoes each step, raises Disconnected and returns to the lobby map and main menu.
 */
using System;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// The match: one room through Photon, this client its master, on the default battle map.
	/// </summary>
	public class NetGame
	{
		public event EventHandler Disconnected;

		public Player SelfPlayer { get; private set; }

		public void StartGame()
		{
			// A second call while a match is running is ignored.
			if (SelfPlayer != null)
				return;
			var desc = new Boot.StartDesc();
			Boot.MapsConfig.FillDefaultMap(desc);
			PhotonNetwork.CreateRoom(Boot.Mode.ToString());
			Boot.LoadMap("Maps/" + desc.mapBattleName);
			var character = new GameObject("Character");
			character.AddComponent<SphereCollider>();
			SelfPlayer = new Player(character.AddComponent<Character>());
			Boot.UIRoot.SetWait();
		}

		public void Leave()
		{
			MapItemSpawner.DespawnMapItems();
			if (SelfPlayer != null)
				UnityEngine.Object.Destroy(SelfPlayer.Character.gameObject);
			SelfPlayer = null;
			PhotonNetwork.LeaveRoom();
			if (Disconnected != null)
				Disconnected(this, EventArgs.Empty);
			Boot.LoadMap("Maps/Map_Lobby");
			Boot.UIRoot.SetMenuMain();
		}
	}
}

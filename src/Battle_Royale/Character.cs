/*
 * Moves the self character over the ground each time the UI stick raises StickChanged, listening
 * only while enabled, so a stick held still that raises no event moves nothing.
 */
using System;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// The self character: moves by the stick's input, and keeps the world items in reach.
	/// </summary>
	public class Character : MonoBehaviour, IMapItemSpawnPointUser
	{
		[SerializeField] private float speed = 5f;
		private readonly Pickup pickup = new Pickup();

		public Vector3 Pos => transform.position;

		public bool IsZombi => false;

		public Vehicle ActiveVehicle => null;

		public Pickup Pickup => pickup;

		public bool IsCanTriggerSpawnPoint()
		{
			return true;
		}

		private void OnEnable()
		{
			Boot.UIRoot.Stick.StickChanged += OnStickChanged;
		}

		private void OnDisable()
		{
			Boot.UIRoot.Stick.StickChanged -= OnStickChanged;
		}

		private void OnStickChanged(object sender, EventArgs e)
		{
			var input = Boot.UIRoot.Stick.Input;
			// Stick x maps to world x and stick y to world z: with speed 5 and a 0.1 s frame,
			// input (1, 0) moves 0.5 units along x.
			transform.position = transform.position + new Vector3(input.x, 0, input.y) * speed * Time.deltaTime;
		}
	}
}

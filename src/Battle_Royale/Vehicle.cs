/*
 * MonoBehaviour carrying one public flag, IsShowReticle, and no code.
 */
using UnityEngine;

namespace Battle_Royale
{
	public class Vehicle : MonoBehaviour
	{
		public bool IsShowReticle;
	}
}

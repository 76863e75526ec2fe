/*
 * Pairs an emodji id with the material CharSkin puts on its emodji.
 */
using System;
using UnityEngine;

namespace Battle_Royale
{
	[Serializable]
	public class EmodjiData
	{
		public int id;
		public Material material;
	}
}

/*
 * A named profile skin and the material CharSkin puts on the body.
 */
using System;
using UnityEngine;

namespace Battle_Royale
{
	[Serializable]
	public class SkinData
	{
		public enum PurchaseType
		{
			InGameCurrency,
			IAP
		}

		public string name;
		public Material material;
	}
}

/*
 * Settings stored as PlayerPrefs ints; Boot creates the shared Inst at start.
 */
using System;
using UnityEngine;

namespace Battle_Royale
{
	public class Settings
	{
		/// <summary>
		/// A switch kept in PlayerPrefs.
		/// </summary>
		public class BoolSetting
		{
			private readonly string key;
			private readonly bool defaultValue;

			public event Action OnChanged;

			public BoolSetting(string key, bool defaultValue)
			{
				this.key = key;
				this.defaultValue = defaultValue;
			}

			public bool Bool
			{
				get
				{
					// Any stored value other than 1 reads as false; an unset key gives the
					// default.
					return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
				}
				set
				{
					// The setter saves at once and raises OnChanged even when the value is
					// unchanged.
					PlayerPrefs.SetInt(key, value ? 1 : 0);
					PlayerPrefs.Save();
					if (OnChanged != null)
						OnChanged();
				}
			}
		}

		public static Settings Inst;

		public readonly BoolSetting MusicActive = new BoolSetting("MusicActive", true);
	}
}

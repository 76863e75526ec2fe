using System;
using SimpleJSON;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// The texts of "Localization" for the profile's language; a key with no text gives itself.
	/// </summary>
	public class Localization
	{
		public enum PseudoLanguage
		{
			English
		}

		private readonly JSONNode texts = JSON.Parse(Resources.Load<TextAsset>("Localization").text);

		public event Action OnLanguageChanged;

		public string Get(string key)
		{
			string text = texts[Boot.Data.Profile.lang.ToString()][key].Value;
			return string.IsNullOrEmpty(text) ? key : text;
		}

		public void SetLanguage(PseudoLanguage lang)
		{
			Boot.Data.Profile.lang = lang;
			if (OnLanguageChanged != null)
				OnLanguageChanged();
		}
	}
}

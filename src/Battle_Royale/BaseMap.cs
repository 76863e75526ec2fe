using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// A loaded map; Boot runs OnLoad when it loads the map and OnUnload before it removes it.
	/// </summary>
	public class BaseMap : MonoBehaviour
	{
		internal void Load()
		{
			OnLoad();
		}

		internal void Unload()
		{
			OnUnload();
		}

		protected virtual void OnLoad()
		{
		}

		protected virtual void OnUnload()
		{
		}
	}
}

using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// Wraps a list so JsonUtility, which writes objects only, can write and read it.
	/// </summary>
	[Serializable]
	public class JsonListContainer<T>
	{
		public List<T> List;

		public JsonListContainer(List<T> list)
		{
			List = list;
		}

		public JsonListContainer(JSONNode node)
		{
			List = JsonUtility.FromJson<JsonListContainer<T>>("{\"List\":" + node + "}").List;
		}

		public JSONNode ToClearJson()
		{
			return JSON.Parse(JsonUtility.ToJson(this))["List"];
		}
	}
}

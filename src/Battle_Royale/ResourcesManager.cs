/*
 * Caches Resources.Load results in one dictionary per category, keyed by path.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle_Royale
{
	/// <summary>
	/// Loads each resource once per category, until the category is cleared.
	/// </summary>
	public class ResourcesManager
	{
		private readonly Dictionary<ResourceCategory, Dictionary<string, Object>> loaded = new Dictionary<ResourceCategory, Dictionary<string, Object>>();

		public T GetResource<T>(string path, ResourceCategory category) where T : Object
		{
			Dictionary<string, Object> resources;
			if (!loaded.TryGetValue(category, out resources))
				loaded[category] = resources = new Dictionary<string, Object>();
			Object resource;
			// A failed load stores null as well, so a missing path is not loaded again until its
			// category is cleared.
			if (!resources.TryGetValue(path, out resource))
				resources[path] = resource = Resources.Load<T>(path);
			return (T)resource;
		}

		public void ClearCategory(ResourceCategory category)
		{
			// Later requests for this category load their resources from Resources again.
			loaded.Remove(category);
		}
	}
}

/*
 * Forwards named events to Unity Analytics, attaching the parameter under the key "param" only
 * when it is non-empty; Purchase does nothing.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace Battle_Royale
{
	public class UnityAnalyticsService : BaseObj, IAnalyticsService
	{
		public void Event(string eventName)
		{
			// An empty parameter takes the branch that sends the event with no dictionary.
			Event(eventName, string.Empty);
		}

		public void Event(string eventName, string eventParam)
		{
			if (string.IsNullOrEmpty(eventParam))
			{
				Analytics.CustomEvent(eventName);
			}
			else
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary.Add("param", eventParam);
				Analytics.CustomEvent(eventName, dictionary);
			}
		}

		public void Purchase(string currency, string revenue)
		{
		}

		public void Flush()
		{
			Analytics.FlushEvents();
		}
	}
}

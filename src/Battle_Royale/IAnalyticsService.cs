/*
 * Analytics calls that Boot serves with a UnityAnalyticsService component.
 */
namespace Battle_Royale
{
	public interface IAnalyticsService
	{
		void Event(string eventName);

		void Event(string eventName, string eventParam);

		void Purchase(string currency, string revenue);

		void Flush();
	}
}

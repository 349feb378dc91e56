// Stand-in for the Unity Analytics service: each event and its parameters are written to the log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			// Only logs and returns nothing, unlike Unity, whose CustomEvent sends the event and
			// returns an AnalyticsResult.
			Debug.Log("Analytics: " + customEventName + " " + string.Join(", ", (eventData ?? new Dictionary<string, object>()).Select(p => p.Key + "=" + p.Value)));
		}
	}

	public static class AnalyticsEvent
	{
		public static void Custom(string eventName, IDictionary<string, object> eventData) { Analytics.CustomEvent(eventName, eventData); }
		public static void LevelStart(int levelIndex) { Analytics.CustomEvent("level_start", new Dictionary<string, object> { { "level_index", levelIndex } }); }
		public static void LevelComplete(int levelIndex, IDictionary<string, object> eventData) { Analytics.CustomEvent("level_complete", With(levelIndex, eventData)); }
		public static void LevelFail(int levelIndex, IDictionary<string, object> eventData) { Analytics.CustomEvent("level_fail", With(levelIndex, eventData)); }

		static IDictionary<string, object> With(int levelIndex, IDictionary<string, object> eventData)
		{
			return new Dictionary<string, object>(eventData) { { "level_index", levelIndex } };
		}
	}
}

// Stand-in for the GameAnalytics plug-in: GA_Design.NewEvent, which logs the design event to stderr instead of sending it.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GA_Design
	{
		public static void NewEvent(string eventName, float eventValue)
		{
			Debug.Log("GameAnalytics design event: " + eventName + " = " + eventValue);
		}
	}
}

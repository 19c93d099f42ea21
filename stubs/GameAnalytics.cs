// Stand-in for the GameAnalytics SDK, an analytics service: events are logged, nothing is sent.
namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus
	{
		Start
	}

	public static class GameAnalytics
	{
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01)
		{
			UnityEngine.Debug.Log("GameAnalytics " + progressionStatus + ": " + progression01);
		}
	}
}

// The scripts import these namespaces and use nothing of them. A namespace reaches another
// assembly only through a type, hence each empty marker.
namespace GameAnalyticsSDK.Events
{
	class Marker
	{
	}
}

namespace GameAnalyticsSDK.Setup
{
	class Marker
	{
	}
}

namespace GameAnalyticsSDK.State
{
	class Marker
	{
	}
}

namespace GameAnalyticsSDK.Wrapper
{
	class Marker
	{
	}
}

namespace GameAnalyticsSDK.Net
{
	class Marker
	{
	}
}

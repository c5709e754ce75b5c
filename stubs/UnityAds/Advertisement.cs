// Stand-in for the Unity Ads SDK: once initialised an ad is ready, and Show plays and closes it at once.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool _initialized;
		public static void Initialize(string i_gameId, bool i_testMode) { _initialized = true; }
		public static bool IsReady() { return _initialized; }
		public static void Show(string i_zoneId) { Debug.Log("Ad shown: " + i_zoneId); }
	}
}
// UnityEngine.SocialPlatforms: the title names the namespace and uses nothing from it.
namespace UnityEngine.SocialPlatforms { internal static class Social { } }

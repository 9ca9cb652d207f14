// Stand-in for Unity Ads, an ad service that can't be reached here: an ad is ready once the service
// is initialized, showing one logs its zone, and it closes at the start of the next frame, watched to
// the end unless a test sets another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		public static ShowResult result = ShowResult.Finished;
		internal static Action closing;

		public static void Initialize(string appId, bool testMode) => initialized = true;
		public static bool isReady(string zoneId) => initialized;

		public static void Show(string zoneId, ShowOptions options = null)
		{
			Debug.Log ("Ad shown: " + zoneId);
			closing = () => options?.resultCallback?.Invoke (result);
		}
	}
}

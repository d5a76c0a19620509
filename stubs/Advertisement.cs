// Stand-in for Unity Ads: no ad network here. A video is ready and is watched to the end, unless a test's own
// call sets ready or result.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;
		public static bool isSupported = true;

		public static bool IsReady(string placementId) { return ready; }
		public static void Initialize(string gameId) { Debug.Log("ads: initialised " + gameId); }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("ads: video " + placementId + " " + result);
			options.resultCallback(result);
		}
	}
}

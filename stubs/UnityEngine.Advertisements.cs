// Stand-in for Unity Ads (namespace UnityEngine.Advertisements): no ads here. A video is ready
// unless a test says otherwise, and a shown video reports Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Only a test sets it false.</summary>
		public static bool videoReady = true;

		public static bool IsReady(string placementId) { return videoReady; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("ad shown: " + (placementId ?? "default"));
			options.resultCallback(ShowResult.Finished);
		}
	}
}

// Stand-in for UnityEngine.Advertisements (the engine's ad service): Initialize makes every
// placement ready, Show shows nothing and reports the ad as watched to the end. Each call is
// logged to the console.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			Console.WriteLine("[Ads stand-in] Initialize " + gameId + " testMode=" + testMode);
			initialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return initialized;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Console.WriteLine("[Ads stand-in] Show " + placementId + " -> " + ShowResult.Finished);
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(ShowResult.Finished);
		}
	}
}

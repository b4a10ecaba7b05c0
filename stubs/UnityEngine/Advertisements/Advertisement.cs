// Stand-in for Unity Ads (UnityEngine.Advertisements): always ready, shows nothing, and reports the
// result the host sets (Finished by default) when the "ad" closes on the next frame.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static Advertisement()
		{
			Engine.OnReset += () =>
			{
				NextResult = ShowResult.Finished;
				isInitialized = false;
				isShowing = false;
				ShownCount = 0;
			};
		}

		// Host: the result the next ads report.
		public static ShowResult NextResult { get; set; } = ShowResult.Finished;

		public static bool isInitialized { get; private set; }
		public static bool isShowing { get; private set; }

		// How many ads were shown.
		public static int ShownCount { get; private set; }
		public static bool IsReady(string placementId) { return true; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (isShowing)
				return;
			isShowing = true;
			ShownCount++;
			ShowResult result = NextResult;
			Engine.RunOnMainThread(() =>
			{
				isShowing = false;
				if (showOptions != null && showOptions.resultCallback != null)
					showOptions.resultCallback(result);
			});
		}
	}
}

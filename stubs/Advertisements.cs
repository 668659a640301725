// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad service, an ad "shown" is a printed line. Supported
// on this device, ready once initialized, and a shown ad reports Finished unless a test sets another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished, Skipped, Failed }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult result;

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		internal static void Reset()
		{
			isInitialized = false;
			result = ShowResult.Finished;
		}

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool isReady(string zone = null)
		{
			return isInitialized;
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show()
		{
			Show("video", null);
		}

		public static void Show(string zone, ShowOptions options)
		{
			Console.WriteLine("ad shown: " + zone);
			options?.resultCallback?.Invoke(result);
		}
	}
}

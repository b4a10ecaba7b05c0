// Stand-in for Unity's Application (UnityEngine): platform (set by the host, default Android), the data paths under the
// folder Engine.SetDataFolder gives (default ./save), network reachability, and Quit/OpenURL, which only record the call.
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
	}

	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		static string folder = "./save";

		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
		public static string version { get; set; } = "1.0";
		public static string bundleIdentifier { get; set; } = "com.example.game";
		public static string identifier { get => bundleIdentifier; set => bundleIdentifier = value; }
		public static string productName { get; set; } = "Game";
		public static string unityVersion => "5.6.0f3";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }

		// Set by Quit() and OpenURL(url) (the player does not quit or open anything).
		public static bool QuitCalled;
		public static string OpenedURL;

		public static string persistentDataPath => Dir("");
		public static string dataPath => Dir("Data");
		public static string streamingAssetsPath => Dir("Data/StreamingAssets");
		public static string temporaryCachePath => Dir("Cache");

		static string Dir(string sub)
		{
			string p = Path.GetFullPath(sub.Length == 0 ? folder : Path.Combine(folder, sub)).Replace('\\', '/').TrimEnd('/');
			Directory.CreateDirectory(p);
			return p;
		}

		internal static void SetDataFolder(string path) => folder = string.IsNullOrEmpty(path) ? "./save" : path;

		internal static void ResetState()
		{
			folder = "./save";
			platform = RuntimePlatform.Android;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			QuitCalled = false;
			OpenedURL = null;
		}

		public static void Quit()
		{
			QuitCalled = true;
			PlayerPrefs.Save();
		}

		public static void OpenURL(string url) => OpenedURL = url;
	}
}

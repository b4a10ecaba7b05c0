// Stand-in for Unity's Application (UnityEngine): platform (set by the host, default Android), the data paths under the
// folder Engine.SetDataFolder gives (default ./save), network reachability, and Quit, which only records the call.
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

		// Set by Quit() (the player does not quit).
		public static bool QuitCalled;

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
		}

		public static void Quit()
		{
			QuitCalled = true;
			PlayerPrefs.Save();
		}
	}
}

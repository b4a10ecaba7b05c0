// Stand-in for Unity's RenderSettings, QualitySettings, Screen and SleepTimeout (UnityEngine):
// global display settings, kept as state. The screen is a 1080x1920 portrait phone.
namespace UnityEngine
{
	public static class RenderSettings
	{
		static RenderSettings()
		{
			Engine.OnReset += () =>
			{
				fog = false;
				fogColor = Color.gray;
				fogStartDistance = 0f;
				fogEndDistance = 300f;
				skybox = null;
			};
		}

		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static Material skybox { get; set; }
	}

	public static class QualitySettings
	{
		// Android's default level.
		private const int DefaultLevel = 2;
		private static int level = DefaultLevel;

		static QualitySettings() { Engine.OnReset += () => level = DefaultLevel; }

		public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

		public static int GetQualityLevel() { return level; }

		/// <summary>
		/// applyExpensiveChanges is ignored in this stub, while Unity uses it to choose whether
		/// costly changes apply at once.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
		{
			level = Mathf.Clamp(index, 0, names.Length - 1);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		static Screen()
		{
			Engine.OnReset += () =>
			{
				SetResolution(1080, 1920, true);
				sleepTimeout = SleepTimeout.SystemSetting;
			};
		}

		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		/// <summary>
		/// fullscreen is ignored in this stub, while Unity also switches fullscreen mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}

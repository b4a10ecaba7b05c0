// Stand-in for Unity's Time (UnityEngine): the engine's fixed-frame clock (no real time passes).
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => Engine.inFixedUpdate ? fixedDeltaTime : Engine.FrameSeconds * Engine.timeScale;
		public static float time => (float)Engine.time;
		public static float realtimeSinceStartup => (float)Engine.unscaledTime;
		public static int frameCount => Engine.frameCount;
		public static float timeScale
		{
			get => Engine.timeScale;
			set => Engine.timeScale = value < 0f ? 0f : value;
		}
		public static float fixedDeltaTime
		{
			get => Engine.fixedDeltaTime;
			set => Engine.fixedDeltaTime = value;
		}
	}
}

// Stand-in for Unity's Input, Touch and TouchPhase (UnityEngine): nobody presses anything unless the
// host says so. The host holds keys and mouse buttons down, or presses and releases them for the next
// frame, and moves the pointer; there are no touches.
using System.Collections.Generic;

namespace UnityEngine
{

	public static class Input
	{
		private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		// Presses and releases for one frame, with the frame they belong to.
		private static readonly Dictionary<KeyCode, int> down = new Dictionary<KeyCode, int>();
		private static readonly Dictionary<KeyCode, int> up = new Dictionary<KeyCode, int>();

		static Input() { Engine.OnReset += ResetInput; }

		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return ThisFrame(down, key); }
		public static bool GetKeyUp(KeyCode key) { return ThisFrame(up, key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		// Host: the key goes down in the next frame and stays held until SetKeyUp.
		public static void SetKeyDown(KeyCode key)
		{
			held.Add(key);
			down[key] = NextFrame();
		}

		// Host: the key comes up in the next frame.
		public static void SetKeyUp(KeyCode key)
		{
			held.Remove(key);
			up[key] = NextFrame();
		}

		// Host: forgets every key, button and the pointer position.
		public static void ResetInput()
		{
			held.Clear();
			down.Clear();
			up.Clear();
			mousePosition = Vector3.zero;
			multiTouchEnabled = true;
		}

		private static int NextFrame() { return Time.frameCount + 1; }

		private static bool ThisFrame(Dictionary<KeyCode, int> frames, KeyCode key)
		{
			int frame;
			return frames.TryGetValue(key, out frame) && frame == Time.frameCount;
		}
	}
}

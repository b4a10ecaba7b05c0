// Stand-in for Unity's Debug (UnityEngine): everything logged goes to Engine.Log ("Log: ", "Warning: ", "Error: "), not to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild => true;

		static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			lock (Engine.Log) Engine.Log.Add(line);
		}

		public static void Log(object message) => Write("Log: ", message);
		public static void Log(object message, Object context) => Write("Log: ", message);
		public static void LogFormat(string format, params object[] args) => Write("Log: ", string.Format(format, args));
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogWarning(object message, Object context) => Write("Warning: ", message);
		public static void LogWarningFormat(string format, params object[] args) => Write("Warning: ", string.Format(format, args));
		public static void LogError(object message) => Write("Error: ", message);
		public static void LogError(object message, Object context) => Write("Error: ", message);
		public static void LogErrorFormat(string format, params object[] args) => Write("Error: ", string.Format(format, args));

		// The exception's type and message, and where it was thrown.
		public static void LogException(Exception exception)
		{
			if (exception == null) { Write("Error: ", "Null exception"); return; }
			string where = "";
			if (exception.StackTrace != null)
			{
				string first = exception.StackTrace.Split('\n')[0].Trim();
				where = " (" + first + ")";
			}
			Write("Error: ", exception.GetType().Name + ": " + exception.Message + where);
		}
		public static void LogException(Exception exception, Object context) => LogException(exception);

		public static void Assert(bool condition) { if (!condition) Write("Error: ", "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write("Error: ", message); }
		public static void Assert(bool condition, string message) { if (!condition) Write("Error: ", message); }

		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
	}
}

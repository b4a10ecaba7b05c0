// Stand-in for Unity's Debug (UnityEngine): everything logged goes to Engine.Log ("Log: ", "Warning: ", "Error: "), not to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{

		static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			lock (Engine.Log) Engine.Log.Add(line);
		}

		public static void Log(object message) => Write("Log: ", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);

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
	}
}

using UnityEngine;

/// <summary>
/// The game's own log helper: forwards to Unity's console.
/// </summary>
public static class CatLog {
	public static void Log(string message) {
		Debug.Log(message);
	}

	public static void LogError(string message) {
		Debug.LogError(message);
	}
}

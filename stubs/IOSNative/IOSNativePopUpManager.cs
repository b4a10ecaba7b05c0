// Stand-in for Stan's iOS Native IOSNativePopUpManager (global namespace): native message boxes.
// Nothing is shown; each message is recorded in Shown as { title, message }.
using System.Collections.Generic;
using UnityEngine;

public static class IOSNativePopUpManager
{
	public static readonly List<string[]> Shown = new List<string[]>();

	static IOSNativePopUpManager()
	{
		Engine.OnReset += () => Shown.Clear();
	}

	public static void showMessage(string title, string message)
	{
		Shown.Add(new[] { title, message });
		Debug.Log("IOSNativePopUp: " + title + ": " + message);
	}
}

// The start: the host's part of the game. It sets the data folder, sets the scene up, delivers each
// input line as a tap, steps the engine, and prints the engine's log and the profile's summary.
using System;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string dataFolder = args.Length > 0 ? args[0] : "./save";
			float endSeconds = args.Length > 1 ? float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) : 10f;
			Scene.SetUp(dataFolder);
			Reporter reporter = args.Length > 2 && args[2] == "developer" ? Scene.AddDeveloperScreens() : null;
			string line;
			while ((line = Console.In.ReadLine()) != null) {
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string error = Scene.Deliver(line);
				if (error != null) Console.WriteLine(error);
			}
			Engine.Step(endSeconds);
			// The app quits: Unity sends OnApplicationQuit and writes PlayerPrefs.
			Engine.SendToAll("OnApplicationQuit");
			PlayerPrefs.Save();
			foreach (string entry in Engine.Log) Console.WriteLine(entry);
			if (Application.QuitCalled) Console.WriteLine("Application.Quit was called");
			if (reporter != null) Console.WriteLine("Log viewer: " + reporter.drawnLines + " log lines drawn");
			Console.WriteLine(Scene.Summary());
			return 0;
		}
	}
}

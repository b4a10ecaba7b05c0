using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AssemblyCSharp;
using DataObject;
using GameServer;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// What the engine's test classes share: a temp data folder per test (the engine reset on
	/// Dispose; the folders deleted when the test run ends, once the game's save threads are done),
	/// the input lines, the check for logged errors, the wait for the
	/// save thread's file, and the two ways a game is started as example/ does (a saved profile
	/// resumed, or the new-game input lines of example/new-game.txt).
	/// </summary>
	public abstract class GameTestBase : IDisposable
	{
		protected string folder;

		// The folder is named after the test class (prefix) with a fresh id; it is made on first use.
		protected GameTestBase(string prefix)
		{
			folder = TempFolder(prefix);
		}

		// The run's folders sit in one folder, deleted when the process exits: a save thread the
		// last frames started may still be writing when a test ends.
		static readonly string runFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

		static GameTestBase()
		{
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => {
				try { Directory.Delete(runFolder, true); } catch (IOException) { }
			};
		}

		protected static string TempFolder(string prefix) => Path.Combine(runFolder, prefix + Guid.NewGuid().ToString("N"));

		public virtual void Dispose()
		{
			Engine.Reset();
		}

		protected static GameProfile Profile() => StaticDataManager.getInstance().GetGameProfile();

		protected static double Setting(int id) => (double)StaticDataManager.getUserSettingMapItem(id).getItemValue();

		protected static void Deliver(string line) => Assert.Null(Scene.Deliver(line));

		protected static void NoErrors()
		{
			string[] errors = Engine.Log.Where(l => l.StartsWith("Error:")).ToArray();
			Assert.True(errors.Length == 0, string.Join("\n", errors));
		}

		// A fresh engine whose data folder is the test's folder.
		protected void UseDataFolder()
		{
			Engine.Reset();
			Directory.CreateDirectory(folder);
			Engine.SetDataFolder(folder);
		}

		protected string SaveFile(string name = "savedGames") => Path.Combine(folder, name);

		// SaveDataManager writes on a thread of its own: wait until the file is there and whole.
		protected void WaitForFile(string name = "savedGames", string failure = null)
		{
			string path = SaveFile(name);
			long last = -1;
			for (int i = 0; i < 250; i++) {
				if (File.Exists(path)) {
					long length = new FileInfo(path).Length;
					if (length > 0 && length == last) return;
					last = length;
				}
				Thread.Sleep(20);
			}
			Assert.Fail(failure ?? name + " was not written");
		}

		// Saves through the game and waits for the file.
		protected void Resave()
		{
			File.Delete(SaveFile("savedGames"));
			SaveDataManager.SaveGame_Now();
			WaitForFile("savedGames");
		}

		// The profile read back from the save file (replacing the running one: call last).
		protected GameProfile Saved()
		{
			WaitForFile("savedGames", "the game was not saved");
			Assert.True(StaticDataManager.LoadGameProfile_Locally());
			return Profile();
		}

		// A new profile (Ann, the girl unless gender says otherwise) changed by change, saved; then
		// the start resumes it and the engine runs wait seconds for the databases.
		protected void ResumeSaved(Action<GameProfile> change, float wait, int gender = 1)
		{
			UseDataFolder();
			StaticDataManager.BuildNewProfile("Ann", gender);
			change?.Invoke(Profile());
			StaticDataManager.SaveGameProfile_Locally();
			Scene.SetUp(folder);
			Engine.Step(wait);
		}

		// The new game's input lines (example/new-game.txt): the start, pick the girl, keep the default name.
		protected void DeliverNewGame()
		{
			Scene.SetUp(folder);
			Deliver("wait 2");
			Deliver("GameStartUpManager#1 OnSelectGender 1");
			Deliver("GameStartUpManager#1 inputNameEnd");
		}

		// The new game's lines, then the wait for its first save.
		protected void NewGame()
		{
			DeliverNewGame();
			WaitForFile("savedGames");
		}

		// The server stand-in in process on a free port, the game pointed at it while body runs.
		internal static void WithServer(Action<GameServerStandIn> body)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string oldHost = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
			string oldPort = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
			Environment.SetEnvironmentVariable("GAME_SERVER_PORT", port.ToString());
			try {
				using (GameServerStandIn server = GameServerStandIn.Start(port, TextWriter.Null))
					body(server);
			} finally {
				Environment.SetEnvironmentVariable("GAME_SERVER_HOST", oldHost);
				Environment.SetEnvironmentVariable("GAME_SERVER_PORT", oldPort);
			}
		}

		// Steps frames until done is true, for at most 5 s of real time (the HTTP replies).
		internal static void StepUntil(Func<bool> done)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(5);
			while (!done() && DateTime.UtcNow < end) {
				Engine.Step(Engine.FrameSeconds);
				Thread.Sleep(5);
			}
			Assert.True(done());
		}
	}
}

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The multiplayer jobs (the co-op room, its chat, adding a friend by code) between two games on
	/// this machine: this test's game (Ann) and the start, example/, in a process of its own (Bob, code
	/// bob1) reading its input lines; both on a master-server folder and ports of the test's own.
	/// </summary>
	[Collection("Engine")]
	public class MultiplayerTests : GameTestBase
	{
		readonly string master;
		readonly string[] settings = { "MASTER_SERVER_FOLDER", "NETWORK_PORT" };
		readonly string[] oldSettings;

		public MultiplayerTests() : base("multiplayer-")
		{
			master = TempFolder("master-");
			oldSettings = Array.ConvertAll(settings, Environment.GetEnvironmentVariable);
			Environment.SetEnvironmentVariable("MASTER_SERVER_FOLDER", master);
			Environment.SetEnvironmentVariable("NETWORK_PORT", FreePort().ToString());
		}

		public override void Dispose()
		{
			base.Dispose();
			for (int i = 0; i < settings.Length; i++)
				Environment.SetEnvironmentVariable(settings[i], oldSettings[i]);
		}

		static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		// Both play at this mission: the co-op boss's HP (by the mission) outlasts a few critical taps.
		const double Mission = 17;

		// Bob's saved game, then the start on it reading the lines; then Ann's saved game here, stepped
		// until the game's screen is up.
		Process StartBobThenAnn(string lines)
		{
			string other = TempFolder("multiplayer-bob-");
			Engine.Reset();
			Directory.CreateDirectory(other);
			Engine.SetDataFolder(other);
			StaticDataManager.BuildNewProfile("Bob", 0);
			StaticDataManager.getInstance().GetGameProfile().setUserCurrentMissionId(Mission);
			StaticDataManager.SaveGameProfile_Locally();
			PlayerPrefs.SetString("USER_UNIQUE_CODE", "bob1");
			PlayerPrefs.Save();
			var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
			foreach (string a in new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), other, "1" })
				start.ArgumentList.Add(a);
			start.Environment["MASTER_SERVER_FOLDER"] = master;
			start.Environment["NETWORK_PORT"] = FreePort().ToString();
			Process bob = Process.Start(start);
			bob.StandardInput.Write(lines);
			bob.StandardInput.Close();

			ResumeSaved(p => p.setUserCurrentMissionId(Mission), 1);
			Until(() => BigUIScript.GetInstance() != null && BigUIScript.GetInstance().gameObject.activeInHierarchy, "the game did not start");
			return bob;
		}

		// Bob's printed log, once his input is done.
		static string Output(Process bob)
		{
			string output = bob.StandardOutput.ReadToEnd();
			Assert.True(bob.WaitForExit(60000));
			Assert.DoesNotContain("Error:", output);
			return output;
		}

		// Steps the engine in real time until the condition holds (at most 60 seconds).
		static void Until(Func<bool> done, string failure)
		{
			for (var clock = Stopwatch.StartNew(); !done(); Thread.Sleep(33)) {
				Assert.True(clock.Elapsed.TotalSeconds < 60, failure);
				Engine.Step(Engine.FrameSeconds);
			}
		}

		static double HP() => double.Parse(PlayerHpBar.GetInstance().hpValueLabel.text.Replace(" HP", string.Empty), System.Globalization.CultureInfo.InvariantCulture);

		[Fact]
		public void RoomFoundJoinedAndStartedSharesDamageAndChatBothWays()
		{
			Process bob = StartBobThenAnn(string.Join("\n", "wait 3", "BigUI UiCenter FriendMenu", "MissionRow(Clone) selectMission",
				"MultiPlayerRoom_Canvas(Clone) openRoom") + "\n" + string.Concat(Enumerable.Repeat(
				"wait 2\nBigUI OnTapAttack\nChatInput set_text hello Ann\nChatBox sendChatContent\n", 6)));

			// Ann searches Bob's code until his room is listed, and joins it: the team shows both.
			Deliver("BigUI UiCenter FriendMenu");
			MultiPlayer_OpenOrJoinRoom_Manager room = BigUIScript.GetInstance().GetMultiPlayerManager();
			Deliver("MissionRow(Clone) selectMission");
			Deliver("SearchInput set_text bob1");
			Until(() => {
				Deliver("MultiPlayerRoom_Canvas(Clone) searchRoomByID");
				return GameObject.Find("PlayerRow(Clone)") != null;
			}, "Bob's room was not listed");
			Assert.Equal("Bob", GameObject.Find("PlayerRow(Clone)").transform.Find("PlayerName").GetComponent<Text>().text);
			// A search for an unknown code lists nothing; a refresh then lists every room again.
			Deliver("SearchInput set_text nobody");
			Deliver("MultiPlayerRoom_Canvas(Clone) searchRoomByID");
			Assert.Null(GameObject.Find("PlayerRow(Clone)"));
			Deliver("MultiPlayerRoom_Canvas(Clone) refreshPage");
			Assert.Equal("Bob", GameObject.Find("PlayerRow(Clone)").transform.Find("PlayerName").GetComponent<Text>().text);
			Deliver("PlayerRow(Clone) buttonReact");
			Until(() => MultiPlayer_TeamManager.getTeamList().Count == 2, "the team did not form");
			Assert.Equal(NetworkPeerType.Client, Network.peerType);

			// Ann starts; Bob's tap cuts her boss's HP and his chat line shows here; her tap and chat go to Bob.
			Deliver("MultiPlayerRoom_Canvas(Clone) readyToGo");
			Assert.Equal(MissionManager.GameMode_multiPlayer, (int)MissionManager.GetInstance().GetGameMode());
			Deliver("wait 1");
			double hp = HP();
			var chat = room.GetComponentInChildren<MultiPlayer_ChatBox>();
			Until(() => HP() < hp, "Bob's hit did not arrive");
			Until(() => chat.chatContent.text.Contains("Bob</color> : hello Ann"), "Bob's chat line did not arrive");
			Deliver("BigUI OnTapAttack");
			Deliver("ChatInput set_text hello Bob");
			Deliver("ChatBox sendChatContent");
			Assert.Contains("Ann</color> : hello Bob", chat.chatContent.text);

			// Bob's side: Ann joined, started, hit and chatted.
			string output = Output(bob);
			Assert.Contains("Log: Network: player 1 connected", output);
			Assert.Contains("Log: Network: RPC MultiPlayer_Start() from player 1", output);
			Assert.Matches("Log: Network: RPC MultiPlayer_Attack\\(\\w+=Ann=", output);
			Assert.Contains("Log: Network: RPC MultiPlayer_Chat(Ann=hello Bob) from player 1", output);
			NoErrors();
		}

		[Fact]
		public void RoomHost_ReadyButtonTurnsOnWhenAMemberJoins()
		{
			ResumeSaved(p => p.setUserCurrentMissionId(Mission), 1);
			Deliver("BigUI UiCenter FriendMenu");
			MultiPlayer_OpenOrJoinRoom_Manager room = BigUIScript.GetInstance().GetMultiPlayerManager();
			Deliver("MissionRow(Clone) selectMission");
			Deliver("MultiPlayerRoom_Canvas(Clone) openRoom");
			Assert.False(room.TeamButton_Ready.enabled);
			// The join RPC that a connected player sends to this host.
			room.MultiPlayer_JoinRoom(CommunityManager.getCommunityCode() + "=bob1:Bob:Lv.1:0");
			Assert.Equal(2, MultiPlayer_TeamManager.getTeamList().Count);
			Assert.True(room.TeamButton_Ready.enabled);
			NoErrors();
		}

		[Fact]
		public void FriendAddedByCodeGivesDiamonds_UnknownCodeFails()
		{
			Process bob = StartBobThenAnn(string.Join("\n", "wait 3", "BigUI UiCenter HiFriend", "wait 6"));
			Deliver("BigUI UiCenter HiFriend");
			var hi = UnityEngine.Object.FindObjectOfType<HiFriendManager>();
			Assert.Equal(CommunityManager.getCommunityCode(), hi.myID.text);
			Assert.Equal(NetworkPeerType.Server, Network.peerType);

			// An unknown code: nobody hosts it.
			Deliver("FriendIDField set_text nobody");
			Deliver("HiFriendManager(Clone) SearchFriendToHi");
			Assert.Equal(GameText.getInstance().HiFriend_FailConnectPlayer, UnityEngine.Object.FindObjectOfType<NoticeBoxScript>().Content.text);
			Deliver("NoticeBox(Clone) Confirm");

			// Bob's code, searched until his page hosts it: Ann connects, confirms, and Bob is her
			// friend, with 10 diamonds.
			double diamonds = Profile().getUserDiamond();
			Deliver("FriendIDField set_text bob1");
			Until(() => {
				Deliver("HiFriendManager(Clone) SearchFriendToHi");
				Deliver("wait 1");
				var notice = UnityEngine.Object.FindObjectOfType<NoticeBoxScript>();
				if (notice != null && notice.Content.text == GameText.getInstance().HiFriend_InputSuccess)
					return true;
				if (notice != null) Deliver("NoticeBox(Clone) Confirm");
				return false;
			}, "Bob was not reached");
			Deliver("NoticeBox(Clone) Confirm");
			Deliver("wait 2");
			var friends = Profile().getUserFriendList();
			Assert.Single(friends);
			Assert.Equal("bob1", friends[0].getUserID());
			Assert.Equal("Bob", friends[0].getUserName());
			Assert.Equal(GameText.getInstance().HiFriend_InputCount.Replace("<COUNT>", "1"), hi.InvitedPeopleCount.text);
			Assert.True(Profile().getUserDiamond() >= diamonds + 10);
			Assert.Contains("Log: Network: player 1 connected", Output(bob));

			// At most 10 friends: then the code field and its button are gone.
			for (int i = 1; i < 10; i++) friends.Add(new DataObject.MiniUserProfile());
			hi.startHiFriendManager();
			Assert.False(hi.hiButton.gameObject.activeSelf);
			Assert.False(hi.friendIDField.gameObject.activeSelf);
			NoErrors();
		}
	}
}

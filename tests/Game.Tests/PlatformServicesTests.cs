using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AssemblyCSharp;
using DataObject;
using Example;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The platform services from the start's input lines: J42 leaderboards, J43 cloud save, J47
	/// tournament, each on a saved game the start resumes; the clicks go through Scene.Deliver.
	/// </summary>
	[Collection("Engine")]
	public class PlatformServicesTests : GameTestBase
	{
		public PlatformServicesTests() : base("platform-") { }

		public override void Dispose()
		{
			Application.platform = RuntimePlatform.Android;
			base.Dispose();
		}

		// The start on an iPhone: the host's platform is set before the scene wakes (LeaderBoard_An's
		// Awake, LeaderBoard_IOS's and CloudSaveManager's Start read it), i.e. right after each engine
		// reset, which puts it back to Android.
		void ResumeSavedOnIPhone(Action<GameProfile> change)
		{
			Action onIPhone = () => Application.platform = RuntimePlatform.IPhonePlayer;
			Engine.OnReset += onIPhone;
			try {
				ResumeSaved(change, 3f);
			} finally {
				Engine.OnReset -= onIPhone;
			}
			Assert.Equal(RuntimePlatform.IPhonePlayer, Application.platform);
		}

		[Fact]
		public void J42_Android_SubmitsTheThreeSettingsAndShowsTheBoards()
		{
			ResumeSaved(p => {
				StaticDataManager.getUserSettingMapItem(145).setItemValue(1234.9);
				StaticDataManager.getUserSettingMapItem(114).setItemValue(37);
				StaticDataManager.getUserSettingMapItem(111).setItemValue(12);
			}, 3f);
			var submitted = new System.Collections.Generic.List<GP_LeaderboardResult>();
			Action<GP_LeaderboardResult> record = r => submitted.Add(r);
			GooglePlayManager.ActionScoreSubmited += record;
			try {
				Deliver("LeaderBoardManager showLeaderBoard");
			} finally {
				GooglePlayManager.ActionScoreSubmited -= record;
			}

			Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
			Assert.Equal(new[] { "YOUR_LEADERBOARD_ID_ACCUMULATIVE:1234", "YOUR_LEADERBOARD_ID_HIGHEST_MISSION:37", "YOUR_LEADERBOARD_ID_ACCUMULATIVE:12" },
				submitted.Select(r => r.leaderboardId + ":" + r.score));
			Assert.All(submitted, r => Assert.True(r.isSuccess));
			// Accumulative and max-killed-boss share one board, which keeps the best.
			Assert.Equal(1234, GooglePlayManager.Instance.GetSubmittedScore(LeaderBoardManager.LeaderBoard_AccumulativeCude));
			Assert.Equal(37, GooglePlayManager.Instance.GetSubmittedScore(LeaderBoardManager.LeaderBoard_HighestMissionID));
			Assert.Equal(1, GooglePlayManager.Instance.leaderBoardsUIShown);
			NoErrors();
		}

		[Fact]
		public void J42_iPhone_ShowsGameCenterWithoutSubmitting()
		{
			ResumeSavedOnIPhone(p => StaticDataManager.getUserSettingMapItem(114).setItemValue(37));
			Deliver("LeaderBoardManager showLeaderBoard");

			Assert.True(GameCenterManager.IsPlayerAuthenticated);
			Assert.Equal(new[] { "" }, GameCenterManager.ShownLeaderboards);
			Assert.Equal(-1, GameCenterManager.GetReportedScore(LeaderBoardManager.LeaderBoard_HighestMissionID));
			NoErrors();
		}

		static void WaitForSave(DateTime before)
		{
			string file = Path.Combine(Application.persistentDataPath, "savedGames");
			for (int i = 0; i < 500 && (!File.Exists(file) || File.GetLastWriteTimeUtc(file) < before); i++)
				Thread.Sleep(10);
			Assert.True(File.Exists(file));
		}

		[Fact]
		public void J43_Android_UploadedSnapshotLoadsBackAndTheGameQuits()
		{
			ResumeSaved(null, 3f);
			CloudSaveManager board = CloudSaveManager.GetInstance();
			StaticDataManager.getInstance().GetGameProfile().setUserCoins(4321);

			Deliver("CloudSaveManager ShowUp");
			Deliver("CloudSaveManager UploadSaveToCloud");
			Deliver("NoticeBoxScript#1 Confirm");

			string snapshot = Path.Combine(GooglePlaySavedGamesManager.Folder, "MyGameprofile_BillionHunter.bin");
			Assert.True(File.Exists(snapshot));
			Assert.Equal(4321, (double)StaticDataManager.ByteArrayToGameProfile(File.ReadAllBytes(snapshot)).getUserCoins());
			Assert.Equal(GameText.getInstance().CloudSave_Success, board.noticeContent.text);
			Assert.True(board.noticeBox.activeSelf);
			Assert.Contains(AndroidMessage.Shown, m => m.title == "Game Save Result" && m.message == GameText.getInstance().CloudSave_Success);
			Deliver("CloudSaveManager ExitNotice");

			StaticDataManager.getInstance().GetGameProfile().setUserCoins(5);
			Deliver("CloudSaveManager LoadSaveFromCloud");
			Deliver("NoticeBoxScript#1 Confirm");
			Assert.Equal(GameText.getInstance().CloudSave_LoadSuccess, board.noticeContent.text);
			Assert.False(Application.QuitCalled);

			DateTime before = DateTime.UtcNow.AddSeconds(-1);
			Deliver("CloudSaveManager ExitNotice");
			Assert.Equal(4321, (double)StaticDataManager.getInstance().GetGameProfile().getUserCoins());
			Assert.True(Application.QuitCalled);
			WaitForSave(before);
			NoErrors();
		}

		[Fact]
		public void J43_iPhone_iCloudKeyLoadsBackAndTheGameQuits()
		{
			ResumeSavedOnIPhone(null);
			StaticDataManager.getInstance().GetGameProfile().setUserCoins(777);

			Deliver("CloudSaveManager ShowUp");
			Deliver("CloudSaveManager UploadSaveToCloud");
			Deliver("NoticeBoxScript#1 Confirm");
			string key = Path.Combine(iCloudManager.Folder, "MyGameprofile_BillionHunter.bin");
			Assert.True(File.Exists(key));
			Assert.Empty(IOSNativePopUpManager.Shown);
			// The success notice is opened inside the yes box's callback, so the same Confirm closes
			// it again (the shop's callers delay such a box by 0.2 s for this reason; this one does not).

			StaticDataManager.getInstance().GetGameProfile().setUserCoins(5);
			Deliver("CloudSaveManager LoadSaveFromCloud");
			Deliver("NoticeBoxScript#1 Confirm");
			// The restore asks again, with the saved profile's summary.
			NoticeBoxScript box = UnityEngine.Object.FindObjectOfType<NoticeBoxScript>();
			Assert.Contains("Coins : 777", box.Content.text);
			DateTime before = DateTime.UtcNow.AddSeconds(-1);
			Deliver("NoticeBoxScript#1 Confirm");
			Assert.Equal(777, (double)StaticDataManager.getInstance().GetGameProfile().getUserCoins());
			Assert.True(Application.QuitCalled);
			WaitForSave(before);
			NoErrors();
		}

		[Fact]
		public void J47_TournamentJoinReachesTheServerAndTheReplyFillsTheBoard()
		{
			ResumeSaved(p => {
				p.setUserDisplayName("Tester");
				StaticDataManager.getUserSettingMapItem(GameKey.UserSettingMapItem.Tournament_Score).setItemValue(250);
			}, 3f);
			BigUIScript bigUI = BigUIScript.GetInstance();

			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string oldHost = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
			string oldPort = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
			Environment.SetEnvironmentVariable("GAME_SERVER_PORT", port.ToString());
			try {
				using (GameServerStandIn server = GameServerStandIn.Start(port, TextWriter.Null)) {
					Deliver("BigUI UiCenter Tournament");
					TournamentManager board = TournamentManager.GetInstance();
					Assert.NotNull(board);
					Text[] labels = board.TI.TextItems.Select(g => g.GetComponent<Text>()).ToArray();
					DateTime end = DateTime.UtcNow.AddSeconds(5);
					while (labels[0].text != "Tester" && DateTime.UtcNow < end) {
						Engine.Step(Engine.FrameSeconds);
						Thread.Sleep(5);
					}

					GameServerRequest request = Assert.Single(server.Requests);
					Assert.Equal(TopicFactory.TOURNAMENTMASSAGE_REQUEST, request.Topic);
					TournamentMessage sent = new TournamentMessage();
					sent.deserialize(new BinaryReader(new MemoryStream(request.Body)));
					Assert.Equal(UserCommand.TOURNAMENT.REQUEST_TOURNAMENT_JOIN, sent.getUserCommand());
					Assert.Equal("Tester", sent.getTournamentUserName());
					Assert.Equal(250, sent.getTournamentCurrentScore());

					Assert.Equal("Tester", labels[0].text);
					Assert.Equal("0", labels[2].text);
					Assert.True(bigUI.tournamentButton.GetComponent<Button>().enabled);
					Assert.Contains(Engine.Log, l => l.StartsWith("Log: TournamentManager: REQUEST_TOURNAMENT_JOIN rank 0"));
					NoErrors();
				}
			} finally {
				Environment.SetEnvironmentVariable("GAME_SERVER_HOST", oldHost);
				Environment.SetEnvironmentVariable("GAME_SERVER_PORT", oldPort);
			}
		}
	}
}

/*
 * Drives the game's platform features through its input lines and checks what they reach: Google
 * Play and Game Center leaderboards, cloud save upload and restore, the tournament's exchange with
 * the in-process game server, and the first request of a new game. Most tests resume a saved game
 * through ResumeSaved, optionally changing the profile before the save. They then click through
 * Deliver and read back settings, files, events and server requests. iPhone tests use
 * ResumeSavedOnIPhone, and Dispose sets the static platform back to Android for the next test in
 * the Engine collection.
 */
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
	/// The platform services from the start's input lines: leaderboards, cloud save,
	/// the tournament, each on a saved game the start resumes, and the first request from a new game;
	/// the clicks go through Scene.Deliver.
	/// </summary>
	[Collection("Engine")]
	public class PlatformServicesTests : GameTestBase
	{
		public PlatformServicesTests() : base("platform-") { }

		public override void Dispose()
		{
			// The iPhone tests leave the platform on IPhonePlayer, and this static value is shared
			// by every test in the collection.
			Application.platform = RuntimePlatform.Android;
			base.Dispose();
		}

		// The start on an iPhone: the host's platform is set before the scene wakes (LeaderBoard_An's
		// Awake, LeaderBoard_IOS's and CloudSaveManager's Start read it), i.e. right after each engine
		// reset, which puts it back to Android.
		void ResumeSavedOnIPhone(Action<GameProfile> change)
		{
			Action onIPhone = () => Application.platform = RuntimePlatform.IPhonePlayer;
			// Subscribing before ResumeSaved makes every engine reset inside it switch to iPhone,
			// not just the first reset. The finally block unsubscribes even if ResumeSaved throws,
			// so later tests reset to Android.
			Engine.OnReset += onIPhone;
			try {
				ResumeSaved(change, 3f);
			} finally {
				Engine.OnReset -= onIPhone;
			}
			// Confirms that nothing after the last reset put the platform back.
			Assert.Equal(RuntimePlatform.IPhonePlayer, Application.platform);
		}

		[Fact]
		public void Android_SubmitsTheThreeSettingsAndShowsTheBoards()
		{
			ResumeSaved(p => {
				// These settings are written before the save so the resumed game starts with them.
				// 1234.9 shows that the submitted score is cut to the whole number 1234.
				StaticDataManager.getUserSettingMapItem(145).setItemValue(1234.9);
				StaticDataManager.getUserSettingMapItem(114).setItemValue(37);
				StaticDataManager.getUserSettingMapItem(111).setItemValue(12);
			}, 3f);
			var submitted = new System.Collections.Generic.List<GP_LeaderboardResult>();
			Action<GP_LeaderboardResult> record = r => submitted.Add(r);
			// The event is static, so the handler is removed in finally to keep it from recording
			// submits in later tests.
			GooglePlayManager.ActionScoreSubmited += record;
			try {
				Deliver("LeaderBoardManager showLeaderBoard");
			} finally {
				GooglePlayManager.ActionScoreSubmited -= record;
			}

			Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
			// This is the submit order the click produces: setting 145 goes first, then 114 to the
			// highest-mission board, then 111, which shares the accumulative board.
			Assert.Equal(new[] { "YOUR_LEADERBOARD_ID_ACCUMULATIVE:1234", "YOUR_LEADERBOARD_ID_HIGHEST_MISSION:37", "YOUR_LEADERBOARD_ID_ACCUMULATIVE:12" },
				submitted.Select(r => r.leaderboardId + ":" + r.score));
			Assert.All(submitted, r => Assert.True(r.isSuccess));
			// Accumulative and max-killed-boss share one board, which keeps the best.
			Assert.Equal(1234, GooglePlayManager.Instance.GetSubmittedScore(LeaderBoardManager.LeaderBoard_AccumulativeCude));
			Assert.Equal(37, GooglePlayManager.Instance.GetSubmittedScore(LeaderBoardManager.LeaderBoard_HighestMissionID));
			// One click opens the boards UI exactly once.
			Assert.Equal(1, GooglePlayManager.Instance.leaderBoardsUIShown);
			NoErrors();
		}

		[Fact]
		public void iPhone_ShowsGameCenterWithoutSubmitting()
		{
			// Only setting 114 is changed, so any submit would show up as a reported 37.
			ResumeSavedOnIPhone(p => StaticDataManager.getUserSettingMapItem(114).setItemValue(37));
			Deliver("LeaderBoardManager showLeaderBoard");

			Assert.True(GameCenterManager.IsPlayerAuthenticated);
			Assert.Equal(new[] { "" }, GameCenterManager.ShownLeaderboards);
			// The test reads -1 as no score reported, meaning the iPhone path shows Game Center
			// without submitting.
			Assert.Equal(-1, GameCenterManager.GetReportedScore(LeaderBoardManager.LeaderBoard_HighestMissionID));
			NoErrors();
		}

		static void WaitForSave(DateTime before)
		{
			string file = Path.Combine(Application.persistentDataPath, "savedGames");
			// Polls up to 500 times at 10 ms, about five seconds, until the save file exists and
			// was written at or after before. The save can land after the click returns.
			for (int i = 0; i < 500 && (!File.Exists(file) || File.GetLastWriteTimeUtc(file) < before); i++)
				Thread.Sleep(10);
			// After the wait, only the file's existence is asserted, so an old timestamp still
			// passes.
			Assert.True(File.Exists(file));
		}

		[Fact]
		public void Android_UploadedSnapshotLoadsBackAndTheGameQuits()
		{
			ResumeSaved(null, 3f);
			CloudSaveManager board = CloudSaveManager.GetInstance();
			// The coins are set after the resume, so the uploaded snapshot carries 4321 from
			// memory.
			StaticDataManager.getInstance().GetGameProfile().setUserCoins(4321);

			Deliver("CloudSaveManager ShowUp");
			Deliver("CloudSaveManager UploadSaveToCloud");
			Deliver("NoticeBoxScript#1 Confirm");

			// The upload writes one snapshot under the Google Play saved games folder, and its
			// bytes deserialize back to a GameProfile.
			string snapshot = Path.Combine(GooglePlaySavedGamesManager.Folder, "MyGameprofile_BillionHunter.bin");
			Assert.True(File.Exists(snapshot));
			Assert.Equal(4321, (double)StaticDataManager.ByteArrayToGameProfile(File.ReadAllBytes(snapshot)).getUserCoins());
			Assert.Equal(GameText.getInstance().CloudSave_Success, board.noticeContent.text);
			Assert.True(board.noticeBox.activeSelf);
			Assert.Contains(AndroidMessage.Shown, m => m.title == "Game Save Result" && m.message == GameText.getInstance().CloudSave_Success);
			Deliver("CloudSaveManager ExitNotice");

			// Dropping the coins to 5 makes the restore visible when they return to 4321.
			StaticDataManager.getInstance().GetGameProfile().setUserCoins(5);
			Deliver("CloudSaveManager LoadSaveFromCloud");
			Deliver("NoticeBoxScript#1 Confirm");
			Assert.Equal(GameText.getInstance().CloudSave_LoadSuccess, board.noticeContent.text);
			// The load-success notice is still open, so the game has not quit yet; closing it
			// applies the profile and quits.
			Assert.False(Application.QuitCalled);

			// Going back one second allows for file time resolution, so the save written by the
			// next click counts as new.
			DateTime before = DateTime.UtcNow.AddSeconds(-1);
			Deliver("CloudSaveManager ExitNotice");
			Assert.Equal(4321, (double)StaticDataManager.getInstance().GetGameProfile().getUserCoins());
			Assert.True(Application.QuitCalled);
			WaitForSave(before);
			NoErrors();
		}

		[Fact]
		public void iPhone_iCloudKeyLoadsBackAndTheGameQuits()
		{
			ResumeSavedOnIPhone(null);
			StaticDataManager.getInstance().GetGameProfile().setUserCoins(777);

			Deliver("CloudSaveManager ShowUp");
			Deliver("CloudSaveManager UploadSaveToCloud");
			Deliver("NoticeBoxScript#1 Confirm");
			// On iPhone the upload goes to the iCloud folder under the same file name, with no
			// native pop-up.
			string key = Path.Combine(iCloudManager.Folder, "MyGameprofile_BillionHunter.bin");
			Assert.True(File.Exists(key));
			Assert.Empty(IOSNativePopUpManager.Shown);
			// The success notice is opened inside the yes box's callback, so the same Confirm closes
			// it again (the shop's callers delay such a box by 0.2 s for this reason; this one does not).

			StaticDataManager.getInstance().GetGameProfile().setUserCoins(5);
			Deliver("CloudSaveManager LoadSaveFromCloud");
			// This Confirm answers the load question, which opens a second box showing the saved
			// profile.
			Deliver("NoticeBoxScript#1 Confirm");
			// The restore asks again, with the saved profile's summary.
			NoticeBoxScript box = UnityEngine.Object.FindObjectOfType<NoticeBoxScript>();
			Assert.Contains("Coins : 777", box.Content.text);
			DateTime before = DateTime.UtcNow.AddSeconds(-1);
			// This Confirm applies the restored 777 coins, then quits and saves.
			Deliver("NoticeBoxScript#1 Confirm");
			Assert.Equal(777, (double)StaticDataManager.getInstance().GetGameProfile().getUserCoins());
			Assert.True(Application.QuitCalled);
			WaitForSave(before);
			NoErrors();
		}

		static TournamentMessage Sent(GameServerRequest request)
		{
			// All three tournament requests share this topic, and the body is read back with the
			// message type's own deserialize.
			Assert.Equal(TopicFactory.TOURNAMENTMASSAGE_REQUEST, request.Topic);
			TournamentMessage sent = new TournamentMessage();
			sent.deserialize(new BinaryReader(new MemoryStream(request.Body)));
			return sent;
		}

		[Fact]
		public void TournamentJoin_KillsRaiseTheScore_TheSubmitEndsItAndPaysTheRanksGift()
		{
			// Mission 9 (defeat 10 enemies) with 9 done: one more kill, then mission 10's boss.
			ResumeSaved(p => {
				p.setUserDisplayName("Tester");
				p.setUserCurrentMissionId(9);
				p.setUserCurrentMissionWave(9);
				// The stored score of 250 is what the join request carries.
				StaticDataManager.getUserSettingMapItem(GameKey.UserSettingMapItem.Tournament_Score).setItemValue(250);
			}, 3f);
			BigUIScript bigUI = BigUIScript.GetInstance();
			WithServer(server => {
				Deliver("BigUI UiCenter Tournament");
				TournamentManager board = TournamentManager.GetInstance();
				Text[] labels = board.TI.TextItems.Select(g => g.GetComponent<Text>()).ToArray();
				// Steps the engine until the server's answer to the join fills the board's first
				// label.
				StepUntil(() => labels[0].text == "Tester");
				// Opening the board sends only the join.
				TournamentMessage join = Sent(Assert.Single(server.Requests));
				Assert.Equal(UserCommand.TOURNAMENT.REQUEST_TOURNAMENT_JOIN, join.getUserCommand());
				Assert.Equal("Tester", join.getTournamentUserName());
				Assert.Equal(250, join.getTournamentCurrentScore());
				Assert.Equal("0", labels[2].text);
				Assert.True(bigUI.tournamentButton.GetComponent<Button>().enabled);
				Assert.True(bigUI.tournamentReadyIcon.activeSelf);

				// Joined: a plain kill counts 1, the boss 10.
				BattleManager.GetInstance().KillCurrentEnemyNow();
				Deliver("wait 3");
				Assert.Equal(1d, Setting(GameKey.UserSettingMapItem.Tournament_MonsterKilled));
				// One plain kill adds 1 to the score: 250 + 1 = 251.
				Assert.Equal(251d, Setting(GameKey.UserSettingMapItem.Tournament_Score));
				Deliver("MissionBoard OnCollectMission");
				Assert.True(BattleManager.GetInstance().GetMainBoss().isBoss);
				BattleManager.GetInstance().KillCurrentEnemyNow();
				Deliver("wait 10");
				// The boss adds 10 more, 251 + 10 = 261, which the later submit carries.
				Assert.Equal(1d, Setting(GameKey.UserSettingMapItem.Tournament_BossKilled));

				// Reopened, the board submits 261; the server ends the tournament at rank 2, whose
				// gift (300 diamonds) the answer to the gift's request pays.
				server.TournamentEndRank = 2;
				double diamonds = (double)Profile().getUserDiamond();
				Deliver("BigUI UiCenter Tournament");
				// Waits for the three requests (join, submit, gift) and for the diamond credit
				// that follows the gift's answer.
				StepUntil(() => server.Requests.Length == 3 && (double)Profile().getUserDiamond() > diamonds);
				TournamentMessage submit = Sent(server.Requests[1]);
				Assert.Equal(UserCommand.TOURNAMENT.REQUEST_TOURNAMENT_SUBMIT, submit.getUserCommand());
				Assert.Equal(261, submit.getTournamentCurrentScore());
				TournamentMessage gift = Sent(server.Requests[2]);
				Assert.Equal(UserCommand.TOURNAMENT.REQUEST_TOURNAMENT_GIFT, gift.getUserCommand());
				Assert.Equal(2, gift.getTournamentCurrentRank());
				Assert.Equal(diamonds + 300, (double)Profile().getUserDiamond());
				// Ending the tournament clears its stored score.
				Assert.Equal(0d, Setting(GameKey.UserSettingMapItem.Tournament_Score));
				Assert.False(bigUI.tournamentReadyIcon.activeSelf);
				Assert.True(bigUI.tournamentReadyPE.isPlaying);
				// The button stays after a page opens and closes; the ready icon stays hidden.
				Deliver("BigUI UiCenter Hero");
				Deliver("BigUI UiCenter None");
				Assert.True(bigUI.tournamentButton.activeSelf);
				Assert.False(bigUI.tournamentReadyIcon.activeSelf);

				// Out of the tournament, a kill no longer counts.
				BattleManager.GetInstance().KillCurrentEnemyNow();
				Deliver("wait 3");
				// Tournament_MonsterKilled reads 0 after the end, so the earlier count of 1 was
				// cleared with it.
				Assert.Equal(0d, Setting(GameKey.UserSettingMapItem.Tournament_MonsterKilled));
				NoErrors();
			});
		}

		[Fact]
		public void TheFirstStartsRequestCarriesThePlayersId()
		{
			WithServer(server => {
				// A new game rather than a resumed save, so the statistics request is the first
				// one sent.
				DeliverNewGame();
				StepUntil(() => server.Requests.Length > 0);
				GameServerRequest request = server.Requests[0];
				Assert.Equal(TopicFactory.GAMEUSERSTATISTICS_REQUEST, request.Topic);
				GameUserStatistics sent = new GameUserStatistics();
				sent.deserialize(new BinaryReader(new MemoryStream(request.Body)));
				// The statistics user id matches both the stored unique id and the request's
				// client id.
				Assert.Equal(PlayerPrefs.GetString("USER_UNIQUE_ID"), sent.getStatUserID());
				Assert.Equal(request.ClientId.ToString(), sent.getStatUserID());
			});
		}
	}
}

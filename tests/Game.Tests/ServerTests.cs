using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DataObject;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The game server jobs through HttpSocketHelper: an error report (topic 3333) and the first
	/// request (the version check with the usage statistics, topic 1011), each against the server
	/// stand-in started in process; GAME_SERVER_HOST and GAME_SERVER_PORT point the helper at it.
	/// </summary>
	[Collection("Engine")]
	public class ServerTests
	{
		/// <summary>
		/// A fresh engine, data folder and new profile, then the server stand-in (GameTestBase.WithServer).
		/// </summary>
		static void WithServer(Action<GameServerStandIn> body)
		{
			Engine.Reset();
			Engine.SetDataFolder(Path.Combine(Path.GetTempPath(), "ServerTests_" + Guid.NewGuid().ToString("N")));
			StaticDataManager.BuildNewProfile("Tester", 0);
			GameTestBase.WithServer(body);
		}

		[Fact]
		public void ErrorReportReachesTheServerAsMail()
		{
			WithServer(server => {
				StaticDataManager.getInstance().GetGameProfile().setUserCurrentMissionId(7);
				StaticDataManager.getUserSettingMapItem(114).setItemValue(3);
				StaticDataManager.getUserSettingMapItem(138).setItemValue(5);
				StaticDataManager.getUserSettingMapItem(149).setItemValue(2);

				StaticHelper.SendErrorMessageToServer("NullReferenceException\n  at MissionManager.Start()");
				// The echo of topic 3333 has no factory entry: the helper only records the exchange.
				GameTestBase.StepUntil(() => PlayerPrefs.GetString("HAS_EXCHANGED_KEY") == "OK");

				GameServerRequest request = Assert.Single(server.Requests);
				Assert.Equal(TopicFactory.ERROR_MESSAGE_LOG, request.Topic);
				Assert.Equal(12345678987654321L, request.CheckSum);
				Assert.Equal(new Guid(PlayerPrefs.GetString("USER_UNIQUE_ID")), request.ClientId);
				MailReceived mail = new MailReceived();
				mail.deserialize(new BinaryReader(new MemoryStream(request.Body)));
				Assert.Equal("7_3_5_2", mail.getMailSubject());
				Assert.Equal("NullReferenceException\n  at MissionManager.Start()", mail.getMailContent());
			});
		}

		[Fact]
		public void VersionCheckSendsStatisticsAndTheReplyReachesTheSubscriber()
		{
			WithServer(server => {
				StaticDataManager.getInstance().GetGameProfile().setUserCurrentMissionId(4);

				Statistics_ToServer.GetInstance().RunCheckVersion();
				GameTestBase.StepUntil(() => Engine.Log.Any(line => line.StartsWith("Log: Statistics_ToServer: server answered")));

				GameServerRequest request = Assert.Single(server.Requests);
				Assert.Equal(TopicFactory.GAMEUSERSTATISTICS_REQUEST, request.Topic);
				GameUserStatistics sent = new GameUserStatistics();
				sent.deserialize(new BinaryReader(new MemoryStream(request.Body)));
				Assert.Equal("Tester", sent.getStatUserName());
				Assert.Equal("4", sent.getStatUserMissionID());
				Assert.Equal(UserCommand.GAMESTATISTICS.REQUEST_GAME_STATISTICS, sent.getUserCommand());
				// The echo came back as topic 1011 and Statistics_ToServer.onMessage logged its fields.
				Assert.Contains("Log: Statistics_ToServer: server answered REQUEST_GAME_STATISTICS for "
					+ sent.getStatUserID() + " at mission 4", Engine.Log);
			});
		}
	}
}

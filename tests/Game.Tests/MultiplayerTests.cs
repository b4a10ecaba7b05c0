using System.IO;
using System.Linq;
using AssemblyCSharp;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The multiplayer jobs from the start (J44 co-op room, J45 chat, J46 add a friend by code), over the
	/// in-process legacy networking: this one process is both the host and the joiner, so a test acts as
	/// the joining player by calling the joiner's methods on the same screen.
	/// </summary>
	[Collection("Engine")]
	public class MultiplayerTests : GameTestBase
	{
		// The start's new game (example/new-game.txt), stepped until the game's screen is up.
		public MultiplayerTests() : base("multiplayer-")
		{
			Directory.CreateDirectory(folder);
			DeliverNewGame();
			for (int i = 0; i < 20 && !(BigUIScript.GetInstance() != null && BigUIScript.GetInstance().gameObject.activeInHierarchy); i++)
				Engine.Step(0.5f);
			Assert.True(BigUIScript.GetInstance() != null && BigUIScript.GetInstance().gameObject.activeInHierarchy, "the game did not start");
		}

		static string Name() => StaticDataManager.getInstance().GetGameProfile().getUserDisplayName();

		static double HP(string label) => double.Parse(label.Replace(" HP", string.Empty), System.Globalization.CultureInfo.InvariantCulture);

		static string Label(GameObject root, string path) => root.transform.Find(path).GetComponent<Text>().text;

		// The start's taps: the multiplayer tab, the first mission, the search field typed with the
		// room's code (this player's own: the room this process opens), open room.
		static MultiPlayer_OpenOrJoinRoom_Manager OpenRoom()
		{
			Deliver("BigUI UiCenter FriendMenu");
			MultiPlayer_OpenOrJoinRoom_Manager room = BigUIScript.GetInstance().GetMultiPlayerManager();
			Assert.NotNull(room);
			Deliver("MissionRow(Clone) selectMission");
			Deliver("SearchInput set_text " + CommunityManager.getCommunityCode());
			Deliver("MultiPlayerRoom_Canvas(Clone) openRoom");
			return room;
		}

		[Fact]
		public void J44_RoomOpenedIsListedJoinedAndStartedAndSharesDamage()
		{
			MultiPlayer_OpenOrJoinRoom_Manager room = OpenRoom();
			GameObject canvas = room.gameObject;
			string code = CommunityManager.getCommunityCode();
			Assert.Equal(MultiPlayerMissionDatabase.getInstatnce().getMissionTable().Count,
				canvas.GetComponentsInChildren<MultiPlayer_MissionListObject>().Count(r => r.name == "MissionRow(Clone)"));
			Assert.Equal(code, Label(canvas, "TeamPanel/TeamID"));
			Assert.Single(MultiPlayer_TeamManager.getTeamList());

			// The joining player searches the room by the host's code: the room is listed.
			Deliver("MultiPlayerRoom_Canvas(Clone) searchRoomByID");
			GameObject roomRow = GameObject.Find("PlayerRow(Clone)");
			Assert.Equal(Name(), Label(roomRow, "PlayerName"));
			Assert.Equal(GameText.getInstance().Community_RoomPeople + "1/4", Label(roomRow, "ValueCount"));

			// It joins: the host answers and the team shows both players.
			Deliver("PlayerRow(Clone) buttonReact");
			Assert.Equal(2, MultiPlayer_TeamManager.getTeamList().Count);
			Assert.Equal(2, room.mrm.GetComponentsInChildren<MultiPlayer_ScrollObject>().Length);
			Assert.Equal(GameText.getInstance().Community_TeamMemberNoti, Label(canvas, "TeamPanel/TeamNoti"));
			Assert.Contains("Log: MultiPlayer_JoinRoom", Engine.Log);

			// Start: every player runs the room's mission.
			Deliver("MultiPlayerRoom_Canvas(Clone) readyToGo");
			Assert.Equal(MissionManager.GameMode_multiPlayer, (int)MissionManager.GetInstance().GetGameMode());

			// Another player's hit comes in by RPC and cuts the shared enemy's HP.
			Deliver("wait 5");
			TMPro.TextMeshProUGUI hp = PlayerHpBar.GetInstance().hpValueLabel;
			double before = HP(hp.text);
			Assert.True(before > 3);
			room.GetComponent<NetworkView>().RPC("MultiPlayer_Attack", RPCMode.All, "friend1=Bob=attack=3");
			Engine.Step(Engine.FrameSeconds * 2);
			Assert.True(HP(hp.text) <= before - 3, hp.text);
			NoErrors();
		}

		[Fact]
		public void J45_ChatMessageSentInARoomIsReceivedAndShown()
		{
			MultiPlayer_OpenOrJoinRoom_Manager room = OpenRoom();
			var chat = room.GetComponentInChildren<MultiPlayer_ChatBox>();
			Assert.Equal(0f, chat.chatWindow.GetComponent<RectTransform>().localScale.x);
			Deliver("ChatBox HideOrShow");
			Assert.Equal(1f, chat.chatWindow.GetComponent<RectTransform>().localScale.x);

			Deliver("ChatInput set_text hello team");
			Deliver("ChatBox sendChatContent");
			Assert.Equal(string.Empty, chat.chatInputField.text);
			Assert.Equal("<color=lightblue>" + Name() + "</color> : hello team", chat.chatContent.text);

			// Leaving: quit the team, then the page goes away with the room closed.
			Deliver("MultiPlayerRoom_Canvas(Clone) quitTeam");
			Assert.Empty(MultiPlayer_TeamManager.getTeamList());
			Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
			Deliver("MultiPlayerRoom_Canvas(Clone) exitPage");
			Assert.Null(BigUIScript.GetInstance().GetMultiPlayerManager());
			NoErrors();
		}

		[Fact]
		public void J46_FriendAddedByCodeGivesDiamonds_UnknownCodeFails()
		{
			Deliver("BigUI UiCenter HiFriend");
			var hi = UnityEngine.Object.FindObjectOfType<HiFriendManager>();
			// No network here: the short-code request fails at once and the code is the id's first part.
			string code = CommunityManager.getCommunityCode();
			Assert.Equal(PlayerPrefs.GetString("USER_UNIQUE_ID").Split('-')[0], code);
			Assert.Equal(code, hi.myID.text);
			Assert.Equal(GameText.getInstance().HiFriend_InputCount.Replace("<COUNT>", "0"), hi.InvitedPeopleCount.text);

			// An unknown code: nobody hosts it.
			Deliver("FriendIDField set_text nobody");
			Deliver("HiFriendManager(Clone) SearchFriendToHi");
			Assert.Equal(GameText.getInstance().HiFriend_FailConnectPlayer, UnityEngine.Object.FindObjectOfType<NoticeBoxScript>().Content.text);
			Deliver("NoticeBox(Clone) Confirm");

			// The friend's code: this process hosts it, so the search connects. Both sides' connect
			// messages arrive here and the host's notice comes last; the joiner's side is its
			// connect message, delivered again.
			double diamonds = StaticDataManager.getInstance().GetGameProfile().getUserDiamond();
			Deliver("FriendIDField set_text " + code);
			Deliver("HiFriendManager(Clone) SearchFriendToHi");
			Deliver("HiFriendManager(Clone) OnConnectedToServer");
			Assert.Equal(GameText.getInstance().HiFriend_InputSuccess, UnityEngine.Object.FindObjectOfType<NoticeBoxScript>().Content.text);
			Deliver("NoticeBox(Clone) Confirm");
			Deliver("wait 2");
			var friends = StaticDataManager.getInstance().GetGameProfile().getUserFriendList();
			Assert.Single(friends);
			Assert.Equal(code, friends[0].getUserID());
			Assert.Equal(GameText.getInstance().HiFriend_InputCount.Replace("<COUNT>", "1"), hi.InvitedPeopleCount.text);
			Assert.True(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= diamonds + 10);

			// At most 10 friends: then the code field and its button are gone.
			for (int i = 1; i < 10; i++) friends.Add(new DataObject.MiniUserProfile());
			hi.startHiFriendManager();
			Assert.False(hi.hiButton.gameObject.activeSelf);
			Assert.False(hi.friendIDField.gameObject.activeSelf);
			NoErrors();
		}
	}
}

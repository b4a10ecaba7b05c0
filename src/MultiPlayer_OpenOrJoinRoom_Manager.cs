/*
 * Runs a multiplayer lobby on Unity's legacy Network and MasterServer API. It lists hosts
 * registered under a game type built from the mission name, lets the player host a room or join
 * one, and keeps MultiPlayer_TeamManager's team list matched across peers through RPCs.
 * initMission and quitTeam go through RefreshNetWork, which drops any connection and asks for the
 * host list; Unity's network callbacks then drive the UI. RPC payloads are packed strings: '='
 * separates fields and ':' separates the parts of one member. The inTeam, inRoomList and
 * searchingRoom flags decide which refreshes and master-server events take effect.
 */
using UnityEngine;
using AssemblyCSharp;
using UnityEngine.UI;

using System.Collections.Generic;
using System;
using DataObject;



public class MultiPlayer_OpenOrJoinRoom_Manager : MonoBehaviour
{

	public Text windowTitle;
	public MultiPlayer_RoomOrPlayerList_Manager mrm;
	public Button TeamButton_Ready;
	public Button TeamButton_QuitTeam;

	public InputField searchRoomInputField;
	public MultiPlayer_MissionList mlm;

	public Text teamID;
	public Text teamNoti;

	public GameObject toActive_1;
	public GameObject toActive_2;
	public GameObject toActive_3;
	public GameObject toActive_4;

	public GameObject toDisActive_1;

	public GameObject SearchBox;

	public Sprite StartButton_Ready;
	public Sprite StartButton_NotReady;

	/// <summary>
	/// Mission to launch when MultiPlayer_Start arrives; set by initMission.
	/// </summary>
	private int missionID;
	/// <summary>
	/// Suffix of the master-server game type, so hosting and browsing only meet rooms for the same
	/// mission; empty until initMission.
	/// </summary>
	private string missionName = string.Empty;
	/// <summary>
	/// Last polled host list. Each listed row stores its index here in the last-online-time slot,
	/// and joinRoom indexes this same array, so a new poll changes what an index refers to.
	/// </summary>
	private HostData[] hostDataList;
	/// <summary>
	/// Community code of the host being joined, taken from field 2 of its game name. It prefixes
	/// MultiPlayer_JoinRoom messages so only that host accepts them.
	/// </summary>
	private string hostUID = string.Empty;
	/// <summary>
	/// True once this player hosts a registered room or has connected as a client; blocks
	/// refreshPage and repeated registration handling.
	/// </summary>
	private bool inTeam = false;

	/// <summary>
	/// Selects the ID-filter branch when the next host list arrives.
	/// </summary>
	private bool searchingRoom = false;

	private bool inRoomList = true;
	private string searchRoomID = string.Empty;

	private MissionManager mm;

	void Awake ()
	{


	}

	// Use this for initialization
	void Start ()
	{
		// Room controls stay hidden until initMission picks a mission.
		teamID.text = "-";
		teamNoti.text = string.Empty;

		toActive_1.SetActive (false);
		toActive_2.SetActive (false);
		toActive_3.SetActive (false);
		toActive_4.SetActive (false);


		SearchBox.SetActive (false);

		setUpMissionList (0);

	}

	public void assignMissionManager (MissionManager _mm)
	{
		mm = _mm;
	}

	private void setUpMissionList (int toSelect)
	{
		mlm.setUpList (toSelect);
	}

	/// <summary>
	/// Closes any server or client connection whenever the page is destroyed, whether by quitAnyWay
	/// or by exitPage with an empty team.
	/// </summary>
	void OnDestroy ()
	{
		Network.Disconnect ();
	}

	/// <summary>
	/// missionName is assigned before RefreshNetWork runs, because the host-list request is built
	/// from it.
	/// </summary>
	public void initMission (string _missionName, int _missionID)
	{
		mlm.RefreshList (_missionID);
		missionName = _missionName;
		missionID = _missionID;


		toActive_1.SetActive (true);
		toActive_2.SetActive (true);
		toActive_3.SetActive (true);
		toActive_4.SetActive (true);

		SearchBox.SetActive (true);

		RefreshNetWork ();
	}

	public void openPage ()
	{

		GetComponent<RectTransform> ().localPosition = new Vector3 (0, 0, 0);

		// The mission list is rebuilt only when no team is in progress.
		if (MultiPlayer_TeamManager.getTeamList ().Count <= 0) {
			setUpMissionList (0);
		}
	}

	public void quitAnyWay ()
	{
		Destroy (gameObject);
	}

	public void exitPage ()
	{

		// Moves the panel off-screen instead of destroying it, so the connection survives while a
		// team exists; with an empty team the object is destroyed and OnDestroy disconnects.
		GetComponent<RectTransform> ().localPosition = new Vector3 (1320, 0, 0);

		if (MultiPlayer_TeamManager.getTeamList ().Count <= 0) {
			Destroy (gameObject);
		}
	}

	public void refreshPage ()
	{
		// Refresh applies only while browsing outside a team, and it clears any ID search so every
		// room is shown again.
		if (inRoomList && !inTeam) {
			searchingRoom = false;
			RefreshHostList ();
		}
	}


	public void readyToGo ()
	{
		// Needs at least two team members; RPCMode.All runs MultiPlayer_Start on every peer, the
		// caller included.
		if (MultiPlayer_TeamManager.getTeamList ().Count >= 2) {
			GetComponent<NetworkView> ().RPC ("MultiPlayer_Start", RPCMode.All, string.Empty);
		}
	}

	public void quitTeam ()
	{
		MultiPlayer_TeamManager.cleanTeamList ();
		mrm.setUpList (new List<MiniUserProfile> ());
		// Unregisters and disconnects, so a host's room leaves the master-server list and clients
		// lose the connection.
		RefreshNetWork ();

		SearchBox.SetActive (true);
	}


	public void searchRoomByID ()
	{
		searchRoomID = searchRoomInputField.text;
		// With searchingRoom set, the next HostListReceived keeps only hosts whose third game-name
		// field equals the typed ID.
		searchingRoom = true;
		RefreshHostList ();
	}

	public void MultiPlayer_PassAttackWithWord (string skillName, double damage)
	{
		// Payload is code=name=skill=damage; receivers drop it unless field 3 parses as a finite,
		// non-negative double.
		GetComponent<NetworkView> ().RPC ("MultiPlayer_Attack", RPCMode.All, 
			CommunityManager.getCommunityCode () + "=" + StaticDataManager.getInstance ().GetGameProfile ().getUserDisplayName () + "=" + skillName + "=" + FormatUtils.FormatDMG (damage));
	}



	private void RefreshNetWork ()
	{
		windowTitle.text = GameText.getInstance().Community_TeamList;

		// Leaves any hosted or joined room first, then browses again with inTeam cleared.
		MasterServer.UnregisterHost ();
		Network.Disconnect ();
		RefreshHostList ();
		inTeam = false;
	}

	private void RefreshHostList ()
	{
		toDisActive_1.SetActive (false);

		inRoomList = true;

		TeamButton_Ready.interactable = false;
		// Buttons are hidden by scaling to zero as well as disabled; OnMasterServerEvent and
		// OnConnectedToServer restore scale 1.
		TeamButton_Ready.GetComponent<RectTransform> ().localScale = new Vector3 (0, 0, 0);

		TeamButton_QuitTeam.interactable = false;
		TeamButton_QuitTeam.GetComponent<RectTransform> ().localScale = new Vector3 (0, 0, 0);


		teamNoti.text = string.Empty;

		// Clears cached hosts so the coming HostListReceived reflects only this request.
		MasterServer.ClearHostList ();
		MasterServer.RequestHostList ("MC_TapHeroHost_" + missionName);
	}

	public void openRoom ()
	{
		// Starts hosting from a disconnected, unregistered state.
		Network.Disconnect ();
		MasterServer.UnregisterHost ();
		HostRoom ();
	}

	private void HostRoom ()
	{
		// Accepts 4 incoming connections on port 25002, with NAT punchthrough turned on when the
		// machine has no public address.
		Network.InitializeServer (4, 25002, !Network.HavePublicAddress ());
	}

	private void OnServerInitialized ()
	{
		Debug.Log ("Server inited");
		// Game name packs "name=Lv.N=code"; host lists read fields 0 and 1 for display, while
		// search and joinRoom rely on field 2 being the community code.
		MasterServer.RegisterHost ("MC_TapHeroHost_" + missionName, StaticDataManager.getInstance ().GetGameProfile ().getUserDisplayName () + "=Lv." + StaticDataManager.getInstance ().GetGameProfile ().getUserLv () + "=" + CommunityManager.getCommunityCode ());
	}

	private void OnMasterServerEvent (MasterServerEvent msEvent)
	{
		if (msEvent == MasterServerEvent.RegistrationSucceeded) {
			// Once inTeam is set, later registration events leave the team list alone.
			if (inTeam) {
				return;
			}

			windowTitle.text = GameText.getInstance().Community_MyTeam;

			SearchBox.SetActive (false);

			Debug.Log ("Host Registration Succeeded");
			inTeam = true;

			teamID.text = CommunityManager.getCommunityCode ();

			// The host's team starts with only itself, its power value stored in the
			// last-online-time slot.
			MultiPlayer_TeamManager.cleanTeamList ();

			MiniUserProfile mup = new MiniUserProfile ();
			mup.setUserID (CommunityManager.getCommunityCode ());
			mup.setUserName (StaticDataManager.getInstance ().GetGameProfile ().getUserDisplayName ());
			mup.setUserIP ("Lv." + StaticDataManager.getInstance ().GetGameProfile ().getUserLv ());
			mup.setUserlastOnlineTime (string.Empty + StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentPowerAbility ());

			MultiPlayer_TeamManager.addTeamMember (mup);

			mrm.setUpList (MultiPlayer_TeamManager.getTeamList ());

			TeamButton_Ready.interactable = true;
			TeamButton_Ready.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			TeamButton_QuitTeam.interactable = true;
			TeamButton_QuitTeam.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);

			// Host layout puts the quit button at x=387; a joined client's layout uses 291.
			TeamButton_QuitTeam.GetComponent<RectTransform> ().localPosition = new Vector3 (387, TeamButton_QuitTeam.GetComponent<RectTransform> ().localPosition.y, 0);

			teamNoti.text = GameText.getInstance().Community_TeamLeaderNoti;

			// Ready is shown active only when at least two members are listed.
			if (MultiPlayer_TeamManager.getTeamList ().Count >= 2) {
				TeamButton_Ready.image.sprite = StartButton_Ready;
				TeamButton_Ready.enabled = true;
			} else {
				TeamButton_Ready.image.sprite = StartButton_NotReady;
				TeamButton_Ready.enabled = false;
			}

		} else if (msEvent == MasterServerEvent.HostListReceived) {
			Debug.Log ("HostList Received");
			List<MiniUserProfile> p_ml = new List<MiniUserProfile> ();

			hostDataList = MasterServer.PollHostList ();

			// Search mode lists matching rooms even when full. Example: game name "Ann=Lv.12=ABC"
			// with search "ABC" gives a row named "Ann" with ID "Lv.12".
			if (searchingRoom) {
				for (int i = 0; i < hostDataList.Length; i++) {
					HostData hd = hostDataList [i];

					if (hd.gameName.Split ('=') [2] == searchRoomID) {
						MiniUserProfile mup = new MiniUserProfile ();

						mup.setUserName (hd.gameName.Split ('=') [0]);
						mup.setUserID (hd.gameName.Split ('=') [1]);
						mup.setUserIP (GameText.getInstance().Community_RoomPeople + hd.connectedPlayers + "/4");
						mup.setUserlastOnlineTime (string.Empty + i);

						p_ml.Add (mup);
					}
				}
			} else {
				for (int i = 0; i < hostDataList.Length; i++) {
					HostData hd = hostDataList [i];

					// Browse mode skips rooms with four or more connected players.
					if (hd.connectedPlayers >= 4) {
						continue;
					}

					MiniUserProfile mup = new MiniUserProfile ();

					mup.setUserName (hd.gameName.Split ('=') [0]);
					mup.setUserID (hd.gameName.Split ('=') [1]);
					mup.setUserIP (GameText.getInstance().Community_RoomPeople + hd.connectedPlayers + "/4");
					mup.setUserlastOnlineTime (string.Empty + i);

					p_ml.Add (mup);
				}
			}

			mrm.setUpList (p_ml);
		} else {
			Debug.Log ("OnMasterServerEvent");
			Debug.Log ("msEvent : " + msEvent.ToString ());
		}



	}

	/// <summary>
	/// Runs on the host. The newcomer is added to the list only when its MultiPlayer_JoinRoom
	/// arrives, so this just refreshes the Ready button from the current list.
	/// </summary>
	void OnPlayerConnected (NetworkPlayer player)
	{
		if (MultiPlayer_TeamManager.getTeamList ().Count >= 2) {
			TeamButton_Ready.image.sprite = StartButton_Ready;
			TeamButton_Ready.enabled = true;
		} else {
			TeamButton_Ready.image.sprite = StartButton_NotReady;
			TeamButton_Ready.enabled = false;
		}
	}

	void OnPlayerDisconnected (NetworkPlayer player)
	{
		// The host cannot tell which member left, so it asks every peer to resend its details,
		// then rebuilds the list from itself alone; remaining members re-enter through
		// MultiPlayer_JoinRoom.
		GetComponent<NetworkView> ().RPC ("MultiPlayer_HandShake", RPCMode.All, string.Empty);
		MultiPlayer_TeamManager.cleanTeamList ();

		MiniUserProfile mup = new MiniUserProfile ();
		mup.setUserID (CommunityManager.getCommunityCode ());
		mup.setUserName (StaticDataManager.getInstance ().GetGameProfile ().getUserDisplayName ());
		mup.setUserIP (string.Empty + StaticDataManager.getInstance ().GetGameProfile ().getUserLv ());
		mup.setUserlastOnlineTime (string.Empty + StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentPowerAbility ());

		MultiPlayer_TeamManager.addTeamMember (mup);

		mrm.setUpList (MultiPlayer_TeamManager.getTeamList ());


		if (MultiPlayer_TeamManager.getTeamList ().Count >= 2) {
			TeamButton_Ready.image.sprite = StartButton_Ready;
			TeamButton_Ready.enabled = true;
		} else {
			TeamButton_Ready.image.sprite = StartButton_NotReady;
			TeamButton_Ready.enabled = false;
		}
	}


	public void joinRoom (int hostDataIndex)
	{

		windowTitle.text = GameText.getInstance().Community_MyTeam;

		// Stored before connecting because OnConnectedToServer needs it as the message prefix.
		hostUID = hostDataList [hostDataIndex].gameName.Split ('=') [2];
		Network.Connect (hostDataList [hostDataIndex]);
	}

	void OnConnectedToServer ()
	{
		SearchBox.SetActive (false);

		string newMemberInfo = string.Empty;

		// Member string is code:name:Lv.N:power, matching the four ':' parts MultiPlayer_JoinRoom
		// reads.
		newMemberInfo = CommunityManager.getCommunityCode () + ":" + StaticDataManager.getInstance ().GetGameProfile ().getUserDisplayName () + ":Lv." + 
			StaticDataManager.getInstance ().GetGameProfile ().getUserLv () + ":" + StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentPowerAbility ();
		GetComponent<NetworkView> ().RPC ("MultiPlayer_JoinRoom", RPCMode.Server, hostUID + "=" + newMemberInfo);

		inRoomList = false;

		inTeam = true;
		TeamButton_QuitTeam.interactable = true;
		TeamButton_QuitTeam.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		TeamButton_QuitTeam.GetComponent<RectTransform> ().localPosition = new Vector3 (291, TeamButton_QuitTeam.GetComponent<RectTransform> ().localPosition.y, 0);

		teamNoti.text = GameText.getInstance().Community_TeamMemberNoti;
	}

	void OnDisconnectedFromServer ()
	{
		// Returns the page to browsing after losing the host.
		teamID.text = "-";
		teamNoti.text = string.Empty;
		RefreshHostList ();
	}

	void OnFailedToConnect (NetworkConnectionError error)
	{
		Debug.Log ("OnFailedToConnect");
		// Any failed connection resets networking and the room list.
		RefreshNetWork ();
	}

	void OnFailedToConnectToMasterServer (NetworkConnectionError info)
	{
		Debug.Log ("OnFailedToConnectToMasterServer");
		RefreshNetWork ();
	}

	[RPC]
	public void MultiPlayer_HandShake (string emptyStr)
	{
		string newMemberInfo = string.Empty;
		// Each peer resends the same member string it sent on connecting, prefixed with its stored
		// hostUID.
		newMemberInfo = CommunityManager.getCommunityCode () + ":" + StaticDataManager.getInstance ().GetGameProfile ().getUserDisplayName () + ":Lv." + 
			StaticDataManager.getInstance ().GetGameProfile ().getUserLv () + ":" + StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentPowerAbility ();
		GetComponent<NetworkView> ().RPC ("MultiPlayer_JoinRoom", RPCMode.Server, hostUID + "=" + newMemberInfo);
	}

	/// <summary>
	/// Only the host whose code matches the prefix adds the member, then broadcasts "hostCode="
	/// plus the full team string to all peers.
	/// </summary>
	[RPC]
	public void MultiPlayer_JoinRoom (string newjoinMemberInfo)
	{
		// 將新加入的使用者放入組隊清單
		if (newjoinMemberInfo.Split ('=') [0] == CommunityManager.getCommunityCode ()) {
			string memberInfo = newjoinMemberInfo.Split ('=') [1];
			MiniUserProfile mup = new MiniUserProfile ();
			mup.setUserID (memberInfo.Split (':') [0]);
			mup.setUserName (memberInfo.Split (':') [1]);
			mup.setUserIP (memberInfo.Split (':') [2]);
			mup.setUserlastOnlineTime (memberInfo.Split (':') [3]);
			MultiPlayer_TeamManager.addTeamMember (mup);


			string teamInfo = MultiPlayer_TeamManager.getAllTeamMemberString ();
			GetComponent<NetworkView> ().RPC ("MultiPlayer_JoinRoom_Reply", RPCMode.All, CommunityManager.getCommunityCode () + "=" + teamInfo);
			mrm.setUpList (MultiPlayer_TeamManager.getTeamList ());
			TeamButton_Ready.image.sprite = StartButton_Ready;
			TeamButton_Ready.enabled = true;

			Debug.Log ("MultiPlayer_JoinRoom");
		}


	}

	[RPC]
	public void MultiPlayer_JoinRoom_Reply (string allMemberInfo)
	{
		Debug.Log ("allMemberInfo 1 : " + allMemberInfo);

		// 傳送方為 host
		if (allMemberInfo.Split ('=') [0] == CommunityManager.getCommunityCode ()) {
			Debug.Log ("MultiPlayer_JoinRoom_Reply REturn");
			return;
		}

		allMemberInfo = allMemberInfo.Replace (allMemberInfo.Split ('=') [0] + "=", string.Empty);

		Debug.Log ("allMemberInfo : " + allMemberInfo);

		string[] PerValueToken = allMemberInfo.Split ('=');

		MultiPlayer_TeamManager.cleanTeamList ();

		foreach (string memberStr in PerValueToken) {
			MiniUserProfile mup = new MiniUserProfile ();
			Debug.Log ("memberStr : " + memberStr);
			mup.setUserID (memberStr.Split (':') [0]);
			mup.setUserName (memberStr.Split (':') [1]);
			mup.setUserIP (memberStr.Split (':') [2]);
			mup.setUserlastOnlineTime (memberStr.Split (':') [3]);
			MultiPlayer_TeamManager.addTeamMember (mup);
		}

		mrm.setUpList (MultiPlayer_TeamManager.getTeamList ());
	}

	[RPC]
	public void MultiPlayer_Attack (string allMemberInfo)
	{
		// Needs at least four fields and skips messages sent under this player's own code; the
		// damage is attributed to the sender's team index.
		string[] attackInfo = allMemberInfo.Split ('=');
		if (attackInfo.Length < 4) {
			return;
		}

		if (attackInfo [0] != CommunityManager.getCommunityCode ()) {
			double damage;
			if (!double.TryParse (attackInfo [3], out damage) || double.IsNaN (damage) || double.IsInfinity (damage) || damage < 0) {
				return;
			}
			Camera.main.GetComponent<BattleManager> ().ApplyDamageWithWord (damage, true, false, true, MultiPlayer_TeamManager.getTeamIndex (attackInfo [0]));
		}
	}


	[RPC]
	public void MultiPlayer_Chat (string emptyStr)
	{
		// Splits only at the first '=', so the message text may itself contain '='; a missing
		// separator yields an empty message.
		string[] chat = emptyStr.Split (new char[] {'='}, 2);
		FindObjectOfType<MultiPlayer_ChatBox> ().printMessage (chat [0], chat.Length > 1 ? chat [1] : string.Empty);
	}


	[RPC]
	public void MultiPlayer_Start (string emptyStr)
	{
		// Each peer launches its own missionID, then exitPage moves the panel off-screen.
		MissionBoard.GetInstance ().RunMultiplePlayerChallenge (missionID);
		exitPage ();
	}
}

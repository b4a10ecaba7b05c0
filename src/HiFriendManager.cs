/*
 * Runs the friend-invite page. Each player hosts a small Unity network room registered on the
 * master server under a type built from their own community code. Entering a friend's code
 * searches for that type and connects to the first host found. The joining side checks the host's
 * game name against the typed code and then adds the friend, while the hosting side only shows a
 * notice. Most outcomes end by calling startHiFriendManager again, which drops any connection and
 * re-registers this player's own room. Input is hidden once ten friends are stored.
 */
using System.Collections.Generic;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.UI;

public class HiFriendManager : MonoBehaviour
{
    public InputField friendIDField;
    public Text myID;
    public Text InvitedPeopleCount;
    public Button hiButton;
    /// <summary>
    /// Hosts from the last master server reply; OnConnectedToServer reads the gameName of the first
    /// entry.
    /// </summary>
    HostData[] hostDataList;

    /// <summary>
    /// At this friend count the input field and button are hidden and searches are refused.
    /// </summary>
    const int HI_FRIEND_LIMIT = 10;
    int invitedCount = 0;

    // Use this for initialization
    void Start()
    {
        startHiFriendManager();
    }

    /// <summary>
    /// Also the reset path: recounts friends, refreshes the labels, then tears down and rebuilds
    /// this player's room.
    /// </summary>
    public void startHiFriendManager()
    {
        invitedCount = StaticDataManager.getInstance().GetGameProfile().getUserFriendList().Count;
        // E.g. with 3 friends, "<COUNT>" in the template becomes "3".
        InvitedPeopleCount.text = GameText.getInstance().HiFriend_InputCount.Replace("<COUNT>", invitedCount.ToString());
        myID.text = CommunityManager.getCommunityCode();

        if (invitedCount >= HI_FRIEND_LIMIT)
        {
            friendIDField.gameObject.SetActive(false);
            hiButton.gameObject.SetActive(false);
        }
        startManager();
    }

    void startManager()
    {
        // Drops any current server or client connection and the master server registration before
        // hosting again.
        Network.Disconnect();
        MasterServer.UnregisterHost();
        HostRoom();
    }

    void HostRoom()
    {
        // Allows up to 2 connections on the shared port. NAT punch-through is used only when the
        // machine has no public address.
        Network.InitializeServer(2, CommunityManager.HiFriend_Port, !Network.HavePublicAddress());
    }

    void OnServerInitialized()
    {
        // Friends search for the type "MC_HiFriend_" plus this player's code. The game name joins
        // display name, level and code with '=', e.g. "Hero=Lv.5=3f2a1b4c", which
        // OnConnectedToServer splits.
        MasterServer.RegisterHost("MC_HiFriend_" + CommunityManager.getCommunityCode(), StaticDataManager.getInstance().GetGameProfile().getUserDisplayName() + "=Lv." + StaticDataManager.getInstance().GetGameProfile().getUserLv() + "=" + CommunityManager.getCommunityCode());
    }

    public void SearchFriendToHi()
    {
        // At the limit no search is made.
        if (invitedCount >= HI_FRIEND_LIMIT) return;
        List<MiniUserProfile> friendList = StaticDataManager.getInstance().GetGameProfile().getUserFriendList();
        // A code already in the friend list is rejected with a notice before any network request.
        foreach (MiniUserProfile pf in friendList)
        {
            if (pf.getUserID() == friendIDField.text)
            {
                PopUpBoardScript.CallNoticeBox(GameText.getInstance().Notice_notice, GameText.getInstance().HiFriend_Inputed, () =>
                {
                });
                return;
            }
        }

        // Cleared first so that the poll in OnMasterServerEvent sees only this request's hosts.
        MasterServer.ClearHostList();
        MasterServer.RequestHostList("MC_HiFriend_" + friendIDField.text);
    }

    void OnMasterServerEvent(MasterServerEvent msEvent)
    {
        if (msEvent == MasterServerEvent.RegistrationSucceeded)
        {
            Debug.Log("MasterServerEvent.RegistrationSucceeded");
        }
        else if (msEvent == MasterServerEvent.HostListReceived)
        {
            // An empty list means no room is registered under that code.
            hostDataList = MasterServer.PollHostList();
            if (hostDataList.Length > 0)
            {
                // Only the first matching host is used. This page's own room closes first: a
                // process that is the server can't connect.
                Network.Disconnect();
                Network.Connect(hostDataList[0]);
            }
            else
            {
                PopUpBoardScript.CallNoticeBox(GameText.getInstance().Notice_notice, GameText.getInstance().HiFriend_FailConnectPlayer, () =>
                {
                    startHiFriendManager();
                });
            }
        }
    }

    void OnFailedToConnectToMasterServer()
    {
        PopUpBoardScript.CallNoticeBox(GameText.getInstance().Notice_notice, GameText.getInstance().HiFriend_FailConnectMasterServer, () =>
        {
            startHiFriendManager();
        });
    }

    void OnPlayerConnected(NetworkPlayer player)
    {
        // Runs on the host side when someone joins this room, meaning this player's code was
        // entered. The restart in the callback then closes the room.
        PopUpBoardScript.CallNoticeBox(GameText.getInstance().Notice_notice, GameText.getInstance().HiFriend_IDBeInputed, () =>
        {
            startHiFriendManager();
        });
    }

    void OnConnectedToServer()
    {
        // Field 2 must equal the typed code. Fewer than three fields, or a mismatch, counts as a
        // failed connection.
        string[] hostInfo = (hostDataList != null && hostDataList.Length > 0 && hostDataList[0].gameName != null)
            ? hostDataList[0].gameName.Split('=')
            : new string[0];
        if (hostInfo.Length < 3 || hostInfo[2] != friendIDField.text)
        {
            PopUpBoardScript.CallNoticeBox(GameText.getInstance().Notice_notice, GameText.getInstance().HiFriend_FailConnectPlayer, () =>
            {
                startHiFriendManager();
            });
            return;
        }

        // The friend is added only after the notice is dismissed, with the name from field 0 and
        // the id from field 2.
        PopUpBoardScript.CallNoticeBox(GameText.getInstance().Notice_notice, GameText.getInstance().HiFriend_InputSuccess, () =>
        {
            MiniUserProfile newFriend = new MiniUserProfile();
            newFriend.setUserName(hostInfo[0]);
            newFriend.setUserID(hostInfo[2]);
            StaticDataManager.getInstance().GetGameProfile().getUserFriendList().Add(newFriend);

            // Finds the scene object named DiamondEmitter2D on each success to play its effect.
            DiamondEmitterManager2D emmiter = GameObject.Find("DiamondEmitter2D").GetComponent<DiamondEmitterManager2D>();
			emmiter.EmitNoRandom(2, new Vector3(0.0f, 0.0f, 0.0f), 5, false);

            startHiFriendManager();
        });
    }

    void OnDisconnectedFromServer()
    {
    }

    void OnFailedToConnect()
    {
        PopUpBoardScript.CallNoticeBox(GameText.getInstance().Notice_notice, GameText.getInstance().HiFriend_FailConnectPlayer, () =>
        {
            startHiFriendManager();
        });
    }

    void OnPlayerDisconnected(NetworkPlayer player)
    {
    }

    /// <summary>
    /// Logs the error and rebuilds the room without a popup.
    /// </summary>
    void OnFailedToConnect(NetworkConnectionError error)
    {
        Debug.Log("OnFailedToConnect : " + error.ToString());
        startHiFriendManager();
    }

    void OnFailedToConnectToMasterServer(NetworkConnectionError info)
    {
        Debug.Log("OnFailedToConnectToMasterServer : " + info.ToString());
        startHiFriendManager();
    }

    /// <summary>
    /// Disconnects and unregisters before switching the big UI away, so the room is not left
    /// registered.
    /// </summary>
    public void ExitPage()
    {
        Network.Disconnect();
        MasterServer.UnregisterHost();
        GameObject.Find("BigUI").GetComponent<BigUIScript>().UiCenter("None");
    }
}

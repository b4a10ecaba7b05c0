using System;
using AssemblyCSharp;
using DataObject;
using UnityEngine;

/// <summary>
/// Talks to the game server for the version check and the usage statistics (topic 1011,
/// GameUserStatistics) and guards the online features with a network check. The scene needs no
/// object for it: GetInstance makes one when there is none.
/// </summary>
public class Statistics_ToServer : MonoBehaviour, IProcessor
{
	/// <summary>
	/// Seconds to wait for a reply before a new request may subscribe again; the server helper gives
	/// up after 10.
	/// </summary>
	public float replyTimeout = 12f;

	private bool waitingReply = false;
	private static Statistics_ToServer instance;

	public static Statistics_ToServer GetInstance()
	{
		if (instance == null) {
			instance = new GameObject ("Statistics_ToServer").AddComponent<Statistics_ToServer> ();
		}
		return instance;
	}

	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// Runs the action only when the device has a network; otherwise the player is told the server
	/// cannot be reached.
	/// </summary>
	public void CheckNetworkAndAction(Action action)
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			PopUpBoardScript.CallNoticeBox (GameText.getInstance ().Notice_notice, GameText.getInstance ().HiFriend_FailConnectMasterServer, delegate {});
			return;
		}
		action ();
	}

	/// <summary>
	/// Sends the player's statistics with the request command; the server's answer to it is the
	/// version check. Nothing is sent without a network or a profile.
	/// </summary>
	public void RunCheckVersion()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		if (profile == null) {
			return;
		}
		GameUserStatistics statistics = new GameUserStatistics ();
		statistics.setUserCommand (UserCommand.GAMESTATISTICS.REQUEST_GAME_STATISTICS);
		statistics.setStatUserID (UserId ());
		statistics.setStatUserName (profile.getUserDisplayName ());
		statistics.setStatUserMissionID (((double)profile.getUserCurrentMissionId ()).ToString ());
		statistics.setStatUserTotalOnlineDay (profile.getUserTotalOnlineDay ().ToString ());
		statistics.setStatUserNumberOfAdsViewed (SettingText (GameKey.UserSettingMapItem.GameAchiOrStatis_AdsViewd));
		statistics.setStatUserNumberOfTaps (SettingText (GameKey.UserSettingMapItem.GameAchiOrStatis_TotalHits));
		statistics.setStatUserDiamondPurchased (SettingText (GameKey.UserSettingMapItem.GameAchiOrStatis_DiamondPurchased));
		statistics.setStatUserTotalOnlineTime (SettingText (GameKey.UserSettingMapItem.GameAchiOrStatis_PlayTime));
		statistics.setStatUserCreateAccountTime (profile.getUserCreateAccountTime ().ToString ());

		// A reply clears the subscription, so one is added per request; while a request is still
		// unanswered the pending subscription serves the new one too.
		if (!waitingReply) {
			HttpSocketHelper.GetInstance ().Subscribe (TopicFactory.GAMEUSERSTATISTICS_REQUEST, this, false);
			waitingReply = true;
			Invoke ("OnNoReply", replyTimeout);
		}
		HttpSocketHelper.GetInstance ().SendObject (statistics, TopicFactory.GAMEUSERSTATISTICS_REQUEST);
	}

	public void onMessage(IContent content)
	{
		GameUserStatistics reply = content as GameUserStatistics;
		if (!waitingReply || reply == null) {
			return;
		}
		waitingReply = false;
		CancelInvoke ("OnNoReply");
		Debug.Log ("Statistics_ToServer: server answered " + reply.getUserCommand () + " for " + reply.getStatUserID () + " at mission " + reply.getStatUserMissionID ());
	}

	private void OnNoReply()
	{
		waitingReply = false;
		Debug.LogWarning ("Statistics_ToServer: no reply from the game server");
	}

	/// <summary>
	/// The player's id (PlayerPrefs USER_UNIQUE_ID), created as HttpSocketHelper.SendMessage creates
	/// it, so that the first request's content carries it too.
	/// </summary>
	public static string UserId()
	{
		if (PlayerPrefs.GetString ("USER_UNIQUE_ID") == string.Empty) {
			PlayerPrefs.SetString ("USER_UNIQUE_ID", Guid.NewGuid ().ToString ());
			PlayerPrefs.Save ();
		}
		return PlayerPrefs.GetString ("USER_UNIQUE_ID");
	}

	private static string SettingText(int settingId)
	{
		return ((double)StaticDataManager.getUserSettingMapItem (settingId).getItemValue ()).ToString ();
	}
}

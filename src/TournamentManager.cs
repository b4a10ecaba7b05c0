using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;

/// <summary>
/// The tournament board (view MelranorPrefab/TournamentManager). Opening it asks the game server
/// to join the current tournament with a TournamentMessage on topic 1001, and once joined reopening
/// it submits the score; the answer (topic 1002, or 1001 from a server that answers on the
/// request's topic) fills the board with the player's name, score, rank and room rank. The
/// tournament button shows its loading state until then. An answer that the tournament has ended
/// asks for the gift of its rank, paid from TournamentGiftDatabase when the gift's answer comes.
/// </summary>
public class TournamentManager : MonoBehaviour, IProcessor
{
	public TextInputter TI;

	/// <summary>
	/// Seconds to wait for the answer; the server helper gives up after 10.
	/// </summary>
	public float replyTimeout = 12f;

	private bool waitingReply = false;
	private bool joined = false;
	private int giftRank;
	private static TournamentManager instance;

	public static TournamentManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// Unity runs it when the board is created and BigUIScript calls it again to reopen the board:
	/// a join, or the score's submit once joined. A request that is still unanswered is not sent
	/// twice.
	/// </summary>
	public void Start()
	{
		gameObject.SetActive (true);
		Send (joined ? UserCommand.TOURNAMENT.REQUEST_TOURNAMENT_SUBMIT : UserCommand.TOURNAMENT.REQUEST_TOURNAMENT_JOIN, 0);
	}

	/// <summary>
	/// While the player is in the tournament, a kill counts into Tournament_MonsterKilled (a boss
	/// into Tournament_BossKilled) and adds 1 to Tournament_Score (a boss 10).
	/// </summary>
	public static void CountKill(bool boss)
	{
		if (instance == null || !instance.joined) {
			return;
		}
		StaticDataManager.addUserSettingMapValue (boss ? GameKey.UserSettingMapItem.Tournament_BossKilled : GameKey.UserSettingMapItem.Tournament_MonsterKilled, 1);
		StaticDataManager.addUserSettingMapValue (GameKey.UserSettingMapItem.Tournament_Score, boss ? 10 : 1);
	}

	private void Send(string command, int rank)
	{
		if (waitingReply) {
			return;
		}
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		TournamentMessage message = new TournamentMessage ();
		message.setUserCommand (command);
		message.setTournamentUserID (Statistics_ToServer.UserId ());
		message.setTournamentUserName (profile.getUserDisplayName ());
		message.setTournamentCurrentScore (StaticDataManager.getUserSettingMapItem (GameKey.UserSettingMapItem.Tournament_Score).getItemValue ());
		message.setTournamentCurrentRank (rank);

		if (BigUIScript.GetInstance () != null) {
			BigUIScript.GetInstance ().ShowTournamentButtonLoad ();
		}
		HttpSocketHelper.GetInstance ().Subscribe (TopicFactory.TOURNAMENTMASSAGE_REQUEST_REPLY, this, false);
		HttpSocketHelper.GetInstance ().Subscribe (TopicFactory.TOURNAMENTMASSAGE_REQUEST, this, false);
		waitingReply = true;
		Invoke ("OnNoReply", replyTimeout);
		HttpSocketHelper.GetInstance ().SendObject (message, TopicFactory.TOURNAMENTMASSAGE_REQUEST);
	}

	/// <summary>
	/// Only the first answer to a request is taken; the subscription left on the other topic is
	/// ignored. A server that answers with the request's own content agrees to it.
	/// </summary>
	public void onMessage(IContent content)
	{
		TournamentMessage reply = content as TournamentMessage;
		if (!waitingReply || reply == null) {
			return;
		}
		waitingReply = false;
		CancelInvoke ("OnNoReply");
		if (BigUIScript.GetInstance () != null) {
			BigUIScript.GetInstance ().HideTournamentButtonLoad ();
		}
		Debug.Log ("TournamentManager: " + reply.getUserCommand () + " rank " + reply.getTournamentCurrentRank () + " room " + reply.getTournamentCurrentRoomNo () + " score " + reply.getTournamentCurrentScore ());
		switch (reply.getUserCommand ()) {
		case UserCommand.TOURNAMENT.REPLY_TOURNAMENT_END:
			// The helper is still handing the answer out: the gift's request waits for the next frame.
			giftRank = reply.getTournamentCurrentRank ();
			Invoke ("AskGift", 0f);
			return;
		case UserCommand.TOURNAMENT.REQUEST_TOURNAMENT_GIFT:
		case UserCommand.TOURNAMENT.REPLY_TOURNAMENT_GIFT:
			PayGift (reply.getTournamentCurrentRank ());
			return;
		}
		if (!joined && BigUIScript.GetInstance () != null) {
			BigUIScript.GetInstance ().HideTournamentBonus ();
			BigUIScript.GetInstance ().ShowTournamentButtons ();
			BigUIScript.GetInstance ().ShowTournamentReady ();
		}
		joined = true;
		if (TI != null) {
			TI.PutText (0, reply.getTournamentUserName ());
			TI.PutText (1, (ObscuredDouble)reply.getTournamentCurrentScore ());
			TI.PutText (2, reply.getTournamentCurrentRank ());
			TI.PutText (3, reply.getTournamentCurrentRoomRank ());
		}
	}

	private void AskGift()
	{
		Send (UserCommand.TOURNAMENT.REQUEST_TOURNAMENT_GIFT, giftRank);
	}

	/// <summary>
	/// The tournament is over: its gift is paid, its counts start again from 0 and the player is
	/// out of it until the board joins the next one.
	/// </summary>
	private void PayGift(int rank)
	{
		int diamonds = TournamentGiftDatabase.getInstatnce ().getGiftDiamonds (rank);
		StaticDataManager.getInstance ().AddDiamondValue (diamonds);
		Debug.Log ("TournamentManager: gift for rank " + rank + ": " + diamonds + " diamonds");
		StaticDataManager.getUserSettingMapItem (GameKey.UserSettingMapItem.Tournament_Score).setItemValue (0);
		StaticDataManager.getUserSettingMapItem (GameKey.UserSettingMapItem.Tournament_MonsterKilled).setItemValue (0);
		StaticDataManager.getUserSettingMapItem (GameKey.UserSettingMapItem.Tournament_BossKilled).setItemValue (0);
		joined = false;
		if (BigUIScript.GetInstance () != null) {
			BigUIScript.GetInstance ().HideTournamentReady ();
			BigUIScript.GetInstance ().ShowTournamentBonus ();
		}
	}

	public void ExitPage()
	{
		gameObject.SetActive (false);
	}

	private void OnNoReply()
	{
		waitingReply = false;
		if (BigUIScript.GetInstance () != null) {
			BigUIScript.GetInstance ().HideTournamentButtonLoad ();
		}
		Debug.LogWarning ("TournamentManager: no reply from the game server");
	}
}

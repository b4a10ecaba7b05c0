using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;

/// <summary>
/// The tournament board (view MelranorPrefab/TournamentManager). Opening it asks the game server
/// to join the current tournament with a TournamentMessage on topic 1001; the answer (topic 1002,
/// or 1001 from a server that answers on the request's topic) fills the board with the player's
/// name, score, rank and room rank. The tournament button shows its loading state until then.
/// </summary>
public class TournamentManager : MonoBehaviour, IProcessor
{
	public TextInputter TI;

	/// <summary>
	/// Seconds to wait for the answer; the server helper gives up after 10.
	/// </summary>
	public float replyTimeout = 12f;

	private bool waitingReply = false;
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
	/// Unity runs it when the board is created and BigUIScript calls it again to reopen the board.
	/// A join that is still unanswered is not sent twice.
	/// </summary>
	public void Start()
	{
		gameObject.SetActive (true);
		if (waitingReply) {
			return;
		}
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		TournamentMessage join = new TournamentMessage ();
		join.setUserCommand (UserCommand.TOURNAMENT.REQUEST_TOURNAMENT_JOIN);
		join.setTournamentUserID (PlayerPrefs.GetString ("USER_UNIQUE_ID"));
		join.setTournamentUserName (profile.getUserDisplayName ());
		join.setTournamentCurrentScore (StaticDataManager.getUserSettingMapItem (GameKey.UserSettingMapItem.Tournament_Score).getItemValue ());

		if (BigUIScript.GetInstance () != null) {
			BigUIScript.GetInstance ().ShowTournamentButtonLoad ();
		}
		HttpSocketHelper.GetInstance ().Subscribe (TopicFactory.TOURNAMENTMASSAGE_REQUEST_REPLY, this, false);
		HttpSocketHelper.GetInstance ().Subscribe (TopicFactory.TOURNAMENTMASSAGE_REQUEST, this, false);
		waitingReply = true;
		Invoke ("OnNoReply", replyTimeout);
		HttpSocketHelper.GetInstance ().SendObject (join, TopicFactory.TOURNAMENTMASSAGE_REQUEST);
	}

	/// <summary>
	/// Only the first answer to a join is shown; the subscription left on the other topic is
	/// ignored.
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
		Debug.Log ("TournamentManager: " + reply.getUserCommand () + " rank " + reply.getTournamentCurrentRank () + " room " + reply.getTournamentCurrentRoomNo ());
		if (TI != null) {
			TI.PutText (0, reply.getTournamentUserName ());
			TI.PutText (1, (ObscuredDouble)reply.getTournamentCurrentScore ());
			TI.PutText (2, reply.getTournamentCurrentRank ());
			TI.PutText (3, reply.getTournamentCurrentRoomRank ());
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

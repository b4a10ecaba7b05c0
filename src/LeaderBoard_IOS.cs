using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

//include native api namespaces only for iPhone
#if UNITY_IPHONE
using SA.IOSNative.GameKit;
#endif

public class LeaderBoard_IOS : MonoBehaviour {
	private static bool IsInitialized;
	
    static LeaderBoard_IOS Instance = null;


	void Awake() {
		Instance = this;	
	}

	// Use this for initialization
	void Start () {
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			
			
			GameCenterManager.OnScoreSubmitted += OnScoreSubmitted;
			GameCenterManager.OnAuthFinished += OnAuthFinished;
			
			GameCenterManager.Init();
			IsInitialized = true;
					
	  	}
	}

	public void showLeaderBoard() {
		GameCenterManager.ShowLeaderboards();
	}
	
	public void showLeaderBoard(string BoardID) {
		GameCenterManager.ShowLeaderboard(BoardID);
	}

	public void submitScore(string BoardID , ObscuredDouble score) {
		GameCenterManager.ReportScore((double)score, BoardID);
	}
	

    public static LeaderBoard_IOS GetInstance()
    {
        return Instance;
    }
	
	void OnScoreSubmitted(GK_LeaderboardResult result) {
		if(result.IsSucceeded) {
		}
		
	}
	
	void OnScoreSubmitted(ISN_Result result) {
		GameCenterManager.OnScoreSubmitted -= OnScoreSubmitted;
	}

	void OnAuthFinished(ISN_Result res) {
		if(res.IsSucceeded) {
		}
	}
	
}

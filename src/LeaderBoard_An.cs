using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;
using UnityEngine.UI;

public class LeaderBoard_An : MonoBehaviour,IReadyListener
{
    private static LeaderBoard_An Instance;
    /// <summary>
    /// Work waiting for a connection: null until the first connection, an empty action after that
    /// unless showLeaderBoard stores new work.
    /// </summary>
    private System.Action toDoAction;

    void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            MissionManager.SubscribeStartGame(this);
        }

        // Instance is set on every platform, while the event wiring happens only through OnReady.
        Instance = this;       
    }

    public void OnReady()
    {
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

        GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
        GooglePlayManager.ActionAchievementUpdated += OnAchievementUpdated;
        GooglePlayManager.ActionScoresListLoaded += OnScoreUpdated;

        GooglePlayManager.ActionSendGiftResultReceived += OnGiftResult;
        GooglePlayManager.ActionPendingGameRequestsDetected += OnPendingGiftsDetected;
        GooglePlayManager.ActionGameRequestsAccepted += OnGameRequestAccepted;

        GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;

        GooglePlayManager.ActionAchievementsLoaded += OnAchievmnetsLoadedInfoListner;

        // When not yet connected, only the status text changes here; OnReady itself starts no
        // connection.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
        } else {
            SA_StatusBar.text = "Connecting to Play Service...";
        }
    }
	
	public static LeaderBoard_An GetInstance() {
		return Instance;
	}
		 
	void OnDestroy() {
		// Each group of handlers is removed only if its singleton has not been flagged as
		// destroyed.
		if(!SA_Singleton<GooglePlayConnection>.IsDestroyed) {
			//Disconnecting from all Events
			GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
			GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
			GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		}
		
		if(!SA_Singleton<GooglePlayManager>.IsDestroyed) {
			GooglePlayManager.ActionAchievementUpdated -= OnAchievementUpdated;
	        GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;	        
			GooglePlayManager.ActionScoresListLoaded -= OnScoreUpdated;
			
			GooglePlayManager.ActionSendGiftResultReceived -= OnGiftResult;
			GooglePlayManager.ActionPendingGameRequestsDetected -= OnPendingGiftsDetected;
			GooglePlayManager.ActionGameRequestsAccepted -= OnGameRequestAccepted;

	        GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= ActionAvailableDeviceAccountsLoaded;
	        GooglePlayManager.ActionOAuthTokenLoaded -= ActionOAuthTokenLoaded;

	        GooglePlayManager.ActionAchievementsLoaded -= OnAchievmnetsLoadedInfoListner;

		}
		


	}

	
	private void GetAccs() {
        GooglePlayManager.Instance.RetrieveDeviceGoogleAccounts();
	}
	
	private void RetrieveToken() {
        GooglePlayManager.Instance.LoadToken();
	}

	public void showLeaderBoard() {
        if(GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            submitAndShowLeaderBoard();
        } else {
            
            // Connect only starts the process; the parked action runs from OnPlayerConnected.
            // Calling this twice before the connection completes calls Connect again and stores
            // the same action again.
            GooglePlayConnection.Instance.Connect();

            toDoAction = () => { submitAndShowLeaderBoard(); };
        }
	}

    private void submitAndShowLeaderBoard()
    {
        // One try covers all three submissions, so an exception in the first skips the other two;
        // it is logged and the leaderboard UI still opens.
        try
        {
			// Each score is the ObscuredDouble value of a user setting looked up by id through
			// StaticDataManager.
			LeaderBoardManager.GetInstance().SubmitScore(LeaderBoardManager.LeaderBoard_AccumulativeCude, StaticDataManager.getUserSettingMapItem(145).getItemValue());
			LeaderBoardManager.GetInstance().SubmitScore(LeaderBoardManager.LeaderBoard_HighestMissionID, StaticDataManager.getUserSettingMapItem(114).getItemValue());
			LeaderBoardManager.GetInstance().SubmitScore(LeaderBoardManager.LeaderBoard_MaxKilledBoss, StaticDataManager.getUserSettingMapItem(111).getItemValue());
        }
        catch (Exception ee) {
            Debug.Log(ee);
        }

        GooglePlayManager.Instance.ShowLeaderBoardsUI();
    }


    private void loadLeaderBoards()
    {        
    }

    public void submitScore(string BoardID, ObscuredLong score)
    {
        // Scores are dropped without retry when not connected; submitAndShowLeaderBoard is called
        // only after the connection check in showLeaderBoard or from the deferred action run in
        // OnPlayerConnected.
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            return;
        }
                
          GooglePlayManager.Instance.SubmitScoreById (BoardID, (long)score);
    }

	private void ResetBoard() {
	}



    private void showAchievementsUI()
    {
    }



    private void loadAchievements()
    {
    }
    
    private void reportAchievement()
    {
    }


    private void incrementAchievement()
    {
    }
    
    private void revealAchievement()
    {
    }
    
    
    private void ResetAchievement() {
    }
    
    private void ResetAllAchievements()
    {
    }



    private void SendGiftRequest()
    {
    }


    private void OpenInbox()
    {
    }


    public void clearDefaultAccount()
    {
    }



    public void RequestAdvertisingId()
    {
    }

    void ActionAdvertisingIdLoaded(GP_AdvertisingIdLoadResult res) {
        // Removes itself on the first call, so it handles a single result.
        GooglePlayUtils.ActionAdvertisingIdLoaded -= ActionAdvertisingIdLoaded;
    }
	
	
	void OnAchievmnetsLoadedInfoListner(GooglePlayResult res) {
	}
	
	
    private void OnAchievementsLoaded(GooglePlayResult result)
    {
        // One-shot handler: it unsubscribes before reading the result.
        GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoaded;

        if (result.isSuccess)
        {
			// Logs each field of every loaded achievement, then reports the total count in the
			// status bar and a popup.
			foreach(string key in GooglePlayManager.Instance.achievements.Keys) {
				GPAchievement ach = GooglePlayManager.Instance.GetAchievement(key);
				Debug.Log(ach.id);
				Debug.Log(ach.name);
				Debug.Log(ach.description);
				Debug.Log(ach.type);
				Debug.Log(ach.state);
				Debug.Log(ach.currentSteps);
				Debug.Log(ach.totalSteps);
			}
			
            SA_StatusBar.text = "Total Achievement: " + GooglePlayManager.Instance.achievements.Count.ToString();

            AN_PoupsProxy.showMessage("Achievments Loaded", "Total Achievements: " + GooglePlayManager.Instance.achievements.Count.ToString()
                                      );  
			
        }
        else
        {
            SA_StatusBar.text = result.message;
            AN_PoupsProxy.showMessage("Achievments Loaded error: ", result.message);
        }

    }



    private void OnAchievementUpdated(GP_AchievementResult result)
    {

        // Shows the achievement id and result message both in the status bar and in a popup.
        SA_StatusBar.text = "Achievment Updated: Id: " + result.achievementId + "\n status: " + result.message;
        AN_PoupsProxy.showMessage("Achievment Updated ", "Id: " + result.achievementId + "\n status: " + result.message);
    }


    private void OnLeaderBoardsLoaded(GooglePlayResult result)
    {
        // Also one-shot, then refreshes the board info.
        GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;

        UpdateBoardInfo();
    }

    //--------------------------------------
    // Get functions
    //--------------------------------------

    private void UpdateBoardInfo()
    {
    }






    private void OnScoreSubmited(GP_LeaderboardResult result)
    {
    }


    private void OnScoreUpdated(GooglePlayResult res)
    {
        UpdateBoardInfo();
    }



    private void OnPlayerDisconnected()
    {
        SA_StatusBar.text = "Player Disconnected";
    }

    private void OnPlayerConnected()
    {
        SA_StatusBar.text = "Player Connected";

        // Runs the parked work once, then swaps in an empty action so a later reconnect does not
        // repeat it.
        if (toDoAction != null)
        {
            toDoAction ();
        }
        toDoAction = () => {  };
    }

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {

        // Success and failure are only logged; the result code reaches the status bar in both
        // cases.
        if(result.IsSuccess) {
            Debug.Log("Connected!");
        } else {
            Debug.Log("Cnnection failed with code: " + result.code.ToString());
        }

        SA_StatusBar.text = "ConnectionResul:  " + result.code.ToString();
    }




    private void OnGiftResult(GooglePlayGiftRequestResult result)
    {
        SA_StatusBar.text = "Gift Send Result:  " + result.code.ToString();
        AN_PoupsProxy.showMessage("Gfit Send Complete", "Gift Send Result: " + result.code.ToString());
    }

    private void OnPendingGiftsDetected(List<GPGameRequest> gifts)
    {
        
        // One dialog is created per detection, whatever the number of requests; the gifts list
        // itself is not read here.
        AndroidDialog dialog = AndroidDialog.Create("Pending Gifts Detected", "You got few gifts from your friends, do you whant to take a look?");
        dialog.ActionComplete += OnPromtGiftDialogClose;
    }

    void OnPromtGiftDialogClose(AndroidDialogResult res) {
        // Only YES opens the accept dialog; every other result closes the prompt with no further
        // action.
        switch(res) {
            case AndroidDialogResult.YES:
                GooglePlayManager.Instance.ShowRequestsAccepDialog();
                break;
        }
    }
    

    private void OnGameRequestAccepted(List<GPGameRequest> gifts)
    {

        // One popup per accepted request, each naming its payload.
        foreach (GPGameRequest gift in gifts)
        {
            AN_PoupsProxy.showMessage("Gfit Accepted", gift.playload + " is excepted");
           
        }
    }
    

    private void ActionAvailableDeviceAccountsLoaded(List<string> accounts)
    {
        // Reads the manager's deviceGoogleAccountList rather than the accounts argument, and
        // connects with its first entry only when the list is non-empty.
        if (GooglePlayManager.Instance.deviceGoogleAccountList.Count > 0)
        {
            GooglePlayConnection.Instance.Connect(GooglePlayManager.Instance.deviceGoogleAccountList[0]);
        }
    }

    void SighDialogComplete(AndroidDialogResult res)
    {
        if (res == AndroidDialogResult.YES)
        {
            // Connects with the first stored device account when the user answers YES.
            GooglePlayConnection.Instance.Connect(GooglePlayManager.Instance.deviceGoogleAccountList[0]);
        }
    }


    private void ActionOAuthTokenLoaded(string token)
    {
        // Shows the token stored on GooglePlayManager rather than the token argument.
        AN_PoupsProxy.showMessage("Token Loaded", GooglePlayManager.Instance.loadedAuthToken);
    }

}

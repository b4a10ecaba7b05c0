/*
 * Routes leaderboard requests to the Android or iOS helper according to Application.platform; on
 * any other platform both methods do nothing. The component registers itself as the instance in
 * Start, so GetInstance returns null until Start has run.
 */
using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardManager : MonoBehaviour
{
    public static string LeaderBoard_HighestMissionID = "YOUR_LEADERBOARD_ID_HIGHEST_MISSION";
    public static string LeaderBoard_AccumulativeCude = "YOUR_LEADERBOARD_ID_ACCUMULATIVE";
    public static string LeaderBoard_MaxKilledBoss = "YOUR_LEADERBOARD_ID_ACCUMULATIVE";
    
  
    private static LeaderBoardManager Instance;

    public static LeaderBoardManager GetInstance()
    {           
        return Instance;
    }
	public void Start () {
        Instance = this;
	}
	
	public void showLeaderBoard() {
	 if(Application.platform == RuntimePlatform.Android){
             LeaderBoard_An.GetInstance().showLeaderBoard();
         } else if(Application.platform == RuntimePlatform.IPhonePlayer){
             LeaderBoard_IOS.GetInstance().showLeaderBoard();
         }
	}

	public void SubmitScore(string BoardID,ObscuredDouble score)
         {
             

             if (Application.platform == RuntimePlatform.Android)
             {
				// Android takes a whole number: the value is cast to double and then to long,
				// which truncates toward zero, so 12.9 is submitted as 12.
				LeaderBoard_An.GetInstance().submitScore(BoardID,(ObscuredLong)(long)(double)score);
             }else if(Application.platform == RuntimePlatform.IPhonePlayer) {
				LeaderBoard_IOS.GetInstance().submitScore(BoardID ,score); 
             }
				
         }

}

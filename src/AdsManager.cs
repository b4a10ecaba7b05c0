using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

/// <summary>
/// Ads manage.
/// </summary>
public class AdsManager : MonoBehaviour
{

    private string Ads_Zone = "rewardedVideo";
    private string gameID = string.Empty;

    private bool isReady = true;

   private int minimumMinute = 1;//always can request Ads again

   private DateTime lastRewardAdTime; 
   private CoinsEmitterManager2D CoinEmitter2D;
   private DiamondEmitterManager2D DiamondEmitter2D;
    private static AdsManager instance;

   public delegate void DispatchCallback(bool OK);
    private DispatchCallback callback;
    private bool isShowingAds;
    private bool inited;

    void Awake()
    {
        #if UNITY_ANDROID
        gameID = "YOUR_ANDROID_GAME_ID";
        #elif UNITY_IOS
        gameID = "YOUR_IOS_GAME_ID";
        #endif	      		
    } 

	
    void Start()
    {       
		lastRewardAdTime = DateTime.UtcNow;
		isReady = false;
        instance = this;

    }

    public static AdsManager GetInstance(){
        return instance;
    }

    public bool isAdsReady_Hero()
    {
        isReady = Advertisement.IsReady(Ads_Zone);
        return isReady;
    }

    public bool isAdsReady()
    {
      
        isReady = true;
            isReady = Advertisement.IsReady(Ads_Zone);
        return isReady;
    }

    public void ShowAds_Reward_Video(DispatchCallback _cb) 
    {
           isReady = Advertisement.IsReady(Ads_Zone);        
        if (isReady)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = AdsCallBackHandler;
             callback =  _cb;
             StaticDataManager.AddDailyMissionValue(1003,1);
            Advertisement.Show(Ads_Zone,options);
            
            lastRewardAdTime = DateTime.UtcNow;
            isShowingAds = true;
        }
        else
        {
            _cb(false);
        }
    }

    public bool IsShowingAds()
    { 
        return isShowingAds;
    }

    private void AdsCallBackHandler(ShowResult result)
    {
        switch (result)
        {

            case ShowResult.Finished:

                // FINISHED video.		
                StaticDataManager.addUserSettingMapValue((int)Type_OtherUserInfo.WatchAds_Finish, 1);// Achievement
                callback(true);
               
                MissionBoard.GetInstance().OnTapWatchAds();
                break;

            case ShowResult.Failed:
                break;

            case ShowResult.Skipped:
                break;

        }
        isShowingAds = false;

    }
	
	private System.Collections.IEnumerator WaitForAd()
	{
		float currentTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		yield return null;
		while (Advertisement.isShowing)
		{
			yield return null;
		}
		Time.timeScale = currentTimeScale;
	}
}

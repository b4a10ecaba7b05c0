/*
 * Pays coins for time spent away from the game. The profile's last exit time is saved as an OLE
 * Automation date on focus loss, on quit, after a collection and every 60 seconds once OnReady
 * runs. Setup measures the gap to UnbiasedTime's current time through calCoin and shows the reward
 * panel. GetCoin then recomputes the payout from the kill count and time stored by that check,
 * emits the coins and restarts the clock.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using System;
using AssemblyCSharp;

public class OfflineRewardScript : MonoBehaviour, IReadyListener {
	public GameObject OffLineReward;
	public GameObject CoinIcon;
	public CoinsEmitterManager2D CoinEmitter2D;
	public ParticleSystem pe;

	/// <summary>
	/// True from a successful Setup until GetCoin; while set, focus changes neither save the exit
	/// time nor rerun Setup, and quitting only saves the game.
	/// </summary>
	private bool isShowingCoin;
	private static OfflineRewardScript instance;
    private int minMissionToHaveOfflineReward = 15;
	private ObscuredDouble		coinInBank = (ObscuredDouble)0;
	private ObscuredDouble		storeKilledEnemy = (ObscuredDouble)0;
	private ObscuredDouble		storeDiffTime = (ObscuredDouble)0;

	public static bool PauseForCounting = false;

	void Awake() {
		instance = this;

        MissionManager.SubscribeStartGame (this);
	}

    public static OfflineRewardScript GetInstance() {
        return instance;
    }
    public void OnReady() {
        Setup();
        Invoke("periodicUpdateLastTime", 60);
    }
    public bool IsShowingCoin() {
        return isShowingCoin;
    }

    /// <summary>
    /// Losing focus, or a profile with no saved exit time, records the exit time; regaining focus
    /// recomputes the reward.
    /// </summary>
    public void OnApplicationFocus(bool focusStatus)
    {
		DataObject.GameProfile user = StaticDataManager.getInstance().GetGameProfile();
		if (user == null) {
            return;
		}
		
		
		if (!focusStatus || (double)user.getUserLastExitTime() == 0) {
			if (!isShowingCoin) {
				storeExitTime();
			}
		}
		else {
			if (!isShowingCoin) {
				Setup();
			}
		}
    }
	/// <summary>
	/// The panel is shown and PauseForCounting raised only when calCoin reports a reward; otherwise
	/// the panel is hidden and the version check runs.
	/// </summary>
	public void Setup() {
		if (calCoin()) {
			OffLineReward.SetActive(true);
			if (MissionBoard.GetInstance().GetCurrentMissionType() == MissionBoard.missionConfig.scrollSpaceMission) {
					
				gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(378, 160, 0);
			}
			else {
				gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(378, 160, 0);
			}
			isShowingCoin = true;
			PauseForCounting = true;
		}
		else {
			OffLineReward.SetActive(false);
				global::Statistics_ToServer.GetInstance().RunCheckVersion();
		}
	}
	/// <summary>
	/// calCoin(true) skips the gates and reads storeKilledEnemy and storeDiffTime kept by the
	/// earlier Setup, so this must follow a Setup that showed the panel.
	/// </summary>
	public void GetCoin() {
		if (!isShowingCoin) {
			return;
		}

		calCoin (true);

		OffLineReward.SetActive(false);
		isShowingCoin = false;


		CoinEmitter2D.EmitNoRandom((ObscuredDouble)coinInBank / 20.0, OffLineReward.transform.position, 20, false);
		CatLog.Log ("coinInBank = " + coinInBank.ToString());
		coinInBank = 0;
		storeKilledEnemy = 0;
		storeDiffTime = 0;
        SoundFXManager.GetInstance().PlayCollectCashBonus();
		storeExitTime();
		SaveDataManager.SaveGame_Now();
		pe.Stop ();
		pe.Play ();
	}
	private bool calCoin() {
		return calCoin(false);
	}
	private bool calCoin(bool skipCheck) {
		if (StaticDataManager.getInstance().GetGameProfile() != null) {
			DataObject.GameProfile user = StaticDataManager.getInstance().GetGameProfile();

			// Without skipCheck, mission ids divisible by 100 give no reward, nor do ids below 15
			// on a first round.
			if(skipCheck==false)
            if ((int)user.getUserCurrentMissionId() % 100 == 0)
				return false;

			if(skipCheck==false)
            if ((double)user.getUserCurrentMissionId() < minMissionToHaveOfflineReward && StaticDataManager.IsFirstRoundGame())
                return false;



			DateTime a = DateTime.FromOADate((double)StaticDataManager.getInstance().GetGameProfile().getUserLastExitTime());
			DateTime b = UnbiasedTime.Instance.Now();
			TimeSpan span = b.Subtract(a);

			ObscuredDouble coindiff = span.TotalSeconds;
			// time diff wrong
			if(span.TotalSeconds < 0) {
				coindiff = 0;
				storeExitTime();
			}

			// Offline time is capped at one day, 86400 seconds.
			coindiff = System.Math.Min (3600*24, coindiff);
			coinInBank = (ObscuredDouble)0;
			ObscuredDouble UserPower = FormulaUtils.GetTotalDamageFromHeros();
			ObscuredDouble averageEnemyHp = FormulaUtils.CalculatePureEnemyHp(user.getUserCurrentMissionId());
			averageEnemyHp = System.Math.Max (1, averageEnemyHp);
			// Example: 600 seconds away, hero damage 10 and enemy HP 100 give 60 kills; HP is
			// floored at 1 so the division never uses zero.
			ObscuredDouble killcount = (coindiff * UserPower) / averageEnemyHp;

		



			if (skipCheck == false) {
				storeKilledEnemy = killcount;
				storeDiffTime = coindiff;
			}


			if (killcount >= 3 || skipCheck == true) {


				if (skipCheck) {
                    // Payout is coins per minute times the smallest of kills, seconds / 1.5 and
                    // 24*60*60*60/(2.4*60) = 36000; in the 600-second example min(60, 400, 36000)
                    // = 60.
                    coinInBank = (ObscuredDouble)coinInBank + (ObscuredDouble)FormulaUtils.CalculateCoinPerMin() * System.Math.Min (System.Math.Min (storeKilledEnemy, ((double)storeDiffTime)/(1.5)), 24 * 60 * 60 * 60 / (2.4 * 60));	
				}
                else {
					coinInBank = (ObscuredDouble)coinInBank + (ObscuredDouble)FormulaUtils.CalculateCoinPerMin() * System.Math.Min (System.Math.Min (killcount, (double)coindiff/(1.5)), 24*60*60*60/(2.4*60));
				}
				if (coinInBank > 1 || skipCheck) {
					if(skipCheck==false)
					PopUpBoardScript.CallOfflineRewardBox(coinInBank);
					coinInBank = coinInBank+2.04;
					return true;
				} else {
					return false;
				}
			} else {
				return false;
            }

		} else {
			return false;
		}

	}

    /// <summary>
    /// Reschedules itself every 60 seconds, keeping the saved exit time within about a minute of
    /// the present.
    /// </summary>
    private void periodicUpdateLastTime() {
		storeExitTime();
        Invoke("periodicUpdateLastTime", 60);
    }
    public void storeExitTime() {
        DataObject.GameProfile user = StaticDataManager.getInstance().GetGameProfile();
		if (user != null) {
			double exitTime = UnbiasedTime.Instance.Now().ToOADate();
			user.setUserLastExitTime ((ObscuredDouble)exitTime);
			StaticDataManager.getInstance ().UpdateGameProfile (user);
		}
    }
    private void OnApplicationQuit() {
        if (!isShowingCoin) {
            storeExitTime();
        } else {
            SaveDataManager.SaveGame_Now();
        }
    }
}

/*
 * Drives the main screen's red dots, warnings and side menu. OnReady seeds drop-off settings, runs
 * each check and subscribes to coin, auto-coin and cube updates so the hero, drop-off and skill
 * dots refresh as currency changes. Each check reads the profile from StaticDataManager and
 * switches one GameObject on or off; achievement and album results also feed a combined basement
 * warning. The class also swaps two button lists with tweens, moves the diamond label and forwards
 * calls to every ToolsUserScript.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

public class SmallUIScript : MonoBehaviour {
	public GameObject BigUI_Canvas;
	/// <summary>
	/// Set by MoveDiamond and cleared by BackDiamond as soon as the tween starts, not when it ends.
	/// </summary>
	private bool isDiamondMoved = false;

	private static SmallUIScript smallUIInstance;

	public GameObject warning;
	public GameObject dailyWarning;
	public GameObject albumWarning;
	public GameObject OopartRedot;
	public GameObject SkillRedot;
	public GameObject HeroRedot;
	public GameObject custWarning;
    public GameObject basementWarning;
	public GameObject Treasure_UI;


    public RectTransform CircleMenuBtn;
    public ChildRedirector ToolsUser;
	public ChildRedirector FunctionBtn1_CrD;
	public ChildRedirector FunctionBtn2_CrD;

	public ArchControllerScript AC;

    public HeroListControllerScript heroListControllerScript;

    private bool isAlbumHave = false;
    private bool isAchHave = false;
    /// <summary>
    /// GetDotBool hands out this array itself, so callers see whatever CheckSkillRedDot writes.
    /// </summary>
    private bool[] skillDot = new bool[3];
    /// <summary>
    /// Drop-off cooldown: DropOffNewStarter sets the timer to 300 and clears the flag;
    /// dropOffNewCounter takes 5 off every 5 seconds, so CheckDropOff stays silent for about 300
    /// seconds.
    /// </summary>
    private bool isDropOffNewOpen = true;
    private int DropOffNewTimer = 300;
    private List<GameWeapon> canUnlockWeapon = new List<GameWeapon>();

	private bool isFirstList = true;
	private bool isRatating;

	private const float PAGE_FLOW_TIME = 0.7f;

	/// <summary>
	/// Registration happens in Awake, so GetInstance returns null to anything asking before this
	/// object wakes.
	/// </summary>
	void Awake() {
		StaticDataManager.getInstance ().SetSUIS (this);
		smallUIInstance = this;
	}

	public static SmallUIScript GetInstance() {
		return smallUIInstance;
	}

	public void OnReady() {
		RecoverData();
		CheckMCAchievement();
		CheckSkillRedDot ();
		StaticDataManager.getInstance().SubscribeUpdateCoins (new StaticDataManager.AutoUpdateCallback(() => {
			CheckHeroRedDot();
			CheckDropOff();}));

		StaticDataManager.getInstance().SubscribeUpdateCube (new StaticDataManager.AutoUpdateCallback(() => {
			CheckSkillRedDot();}));
        
        StaticDataManager.getInstance().SubscribeAutoGenCoins( new StaticDataManager.AutoUpdateCallback(() => {
                                                                                    CheckHeroRedDot();
														CheckDropOff();}));
		
		CheckHeroRedDot();
		CheckWeaponRedDot();
		CheckDropOff ();
        CheckNomalAch();

		SetupToolsUser ();
        preSetup();
    }

    private void preSetup() {
        MonCollController.preSetup();
        BossInfoController.PreSetup();
    }

	public void OpenWeaponCustumeView() {
	}
	public void CloseWeaponCustumeView() {
	}
	
	/// <summary>
	/// While the Treasure UI is hidden only the normal achievements are rechecked; when it is shown
	/// the type goes to AC.Checking instead. Exceptions are logged, not rethrown.
	/// </summary>
	public void AskCheckAch(int _type) {
        try
        {
            if (!Treasure_UI.activeSelf)
            {
                CheckNomalAch();
            }
            else
            {
                AC.Checking(_type);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("Captured : " + e.ToString());
        }
	}

	/// <summary>
	/// The flag is kept so checkBasement can combine it with the album flag.
	/// </summary>
	public void OpenAchWarning(bool _b) {
        warning.SetActive(_b);
        isAchHave = _b;

        checkBasement();
	}
	public void AskCheckDaily(int _type) {
	}
	
	public void OpenDailyWarning(bool _b) {
		dailyWarning.SetActive (_b);
	}

    /// <summary>
    /// The basement warning is on when either the achievement or the album warning is on.
    /// </summary>
    private void checkBasement() {
        if (isAchHave || isAlbumHave) {
            basementWarning.SetActive(true);
        } else {
            basementWarning.SetActive(false);
        }
    }

    public void ResetWorld() {
        heroListControllerScript.ResetWorld();
    }

	/// <summary>
	/// The label is found by name on each call and tweened over 0.4 seconds; only the X target
	/// differs from BackDiamond.
	/// </summary>
	public void MoveDiamond() {
		RectTransform targetObj = GameObject.Find("DiamondLabel").GetComponent<RectTransform>();
		LeanTween.move(targetObj, new Vector3(-860,-218.67f, 0), 0.4f).setEase(LeanTweenType.easeInOutCubic);
		isDiamondMoved = true;
	}

	public void BackDiamond() {
		RectTransform targetObj = GameObject.Find("DiamondLabel").GetComponent<RectTransform>();
		LeanTween.move(targetObj, new Vector3(-431.95f,-218.67f, 0), 0.4f).setEase(LeanTweenType.easeInOutCubic);
		isDiamondMoved = false;
	}

	public bool IsDiamondMoved() {
		return isDiamondMoved;
	}

	/// <summary>
	/// Achievement 120 holds an integer target in its finish condition; the album warning turns on
	/// once the enemy library count reaches it, e.g. target 50 with 50 entries. Without achievement
	/// 120 the album flag keeps its last value.
	/// </summary>
	public void CheckMCAchievement() {
		DataObject.GameProfile user = StaticDataManager.getInstance().GetGameProfile();
		// all mosn get
		if (user.getUserAchievementMap().ContainsKey(120)) {

			// Checking
			DataObject.GameAchievement ach = user.getUserAchievementMap()[120];
			Int32 target = System.Convert.ToInt32(ach.getGameAchievementFinishCondition());

			// need to get
            if (target <= user.getEnemyLibrary().Count) {
				if(albumWarning !=  null) {
					albumWarning.SetActive (true);
                    isAlbumHave = true;
				}
			} else {
				if(albumWarning !=  null) {
					albumWarning.SetActive (false);
                    isAlbumHave = false;
				}
			}
		}
        checkBasement();
	}

	/// <summary>
	/// The dot turns on when getUserCoinExpo() is at least FormulaUtils.CalculateNextUnlockCube()
	/// truncated to int.
	/// </summary>
	public void CheckSkillRedDot() {
        skillDot[0] = false;
        skillDot[1] = false;
        skillDot[2] = false;

        DataObject.GameProfile user = StaticDataManager.getInstance().GetGameProfile();
        if (user.getUserCoinExpo() >= (int)FormulaUtils.CalculateNextUnlockCube()) {
            SkillRedot.SetActive(true);
        }
        else {
            SkillRedot.SetActive(false);
        }
	}

	public bool[] GetDotBool() {
		return skillDot;
	}

	/// <summary>
	/// The dot turns on at the first hero with level 0 or less whose next-level cost the user's
	/// coins cover; if none qualifies it is turned off.
	/// </summary>
	public void CheckHeroRedDot() {
		DataObject.GameProfile user = StaticDataManager.getInstance().GetGameProfile();
		bool tHave = false;

		// Indexing key 1 of the main hero map requires that entry to exist; the value is replaced
		// inside the loop.
		DataObject.GameCharacter TmpChara = user.getMainHeroMap()[1];
		foreach (KeyValuePair<int, GameCharacter> kv in user.getUserHeroMap()) {
			TmpChara = kv.Value;
			if (TmpChara.getLevel () <= 0) {
				if (user.getUserCoins () >= TmpChara.getCostOfNextLevel ()) {
					tHave = true;
					HeroRedot.SetActive (true);
					break;
				}
            }
		}
        if (!tHave) {
            HeroRedot.SetActive(false);
        }
	}

    /// <summary>
    /// Rebuilds canUnlockWeapon on every call. Setting 114 is created with value 1 and saved when
    /// missing, because the filter below reads it.
    /// </summary>
    public void CheckWeaponRedDot() {
        canUnlockWeapon.Clear();
        DataObject.GameProfile user = StaticDataManager.getInstance().GetGameProfile();
        bool tHave = false;
		if (!user.getUserSettingMap().ContainsKey(114)) {
				DataObject.UserSetting bufaceTmp = new DataObject.UserSetting(); 
				bufaceTmp.setItemValue(1);
				user.getUserSettingMap().Add(114,bufaceTmp);
				StaticDataManager.getInstance().UpdateGameProfile (user);
		}

        foreach (KeyValuePair<int, GameWeapon> kv in user.getMainHeroMap()[1].getWeaponMap()) {
            GameWeapon TmpWeapon = kv.Value;
            // A weapon counts when it is not yet levelled, its unlock level is at most main hero
            // 1's level, it costs no diamonds, its unlock stage is at most setting 114's value,
            // and its id is not a multiple of 1000.
            if (TmpWeapon.getGameWeaponLevel() <= 0 && TmpWeapon.getGameWeaponUnlockLv() <= user.getMainHeroMap()[1].getLevel() && TmpWeapon.getGameWeaponPurchaseDiamond() == 0 && TmpWeapon.getGameWeaponUnlockStage() <= user.getUserSettingMap()[114].getItemValue() && TmpWeapon.getGameWeaponId() % 1000 != 0) {
                tHave = true;
                canUnlockWeapon.Add(TmpWeapon);
            }
        }
        if (tHave) {
            custWarning.SetActive(true);
        }
        else {
            custWarning.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the live list, which the next CheckWeaponRedDot clears and refills.
    /// </summary>
    public List<GameWeapon> GetUnlockWEaponList() {
        return canUnlockWeapon;
    }

    /// <summary>
    /// Achievement types 120 and 140 are skipped; every other finish condition is parsed as a
    /// double and compared with the user setting keyed by the achievement's type, so type 300 with
    /// condition 10 and setting 300 at 12 turns the warning on. A target of -1 never triggers it.
    /// </summary>
    private void CheckNomalAch() {
        try {
            DataObject.GameProfile user = StaticDataManager.getInstance().GetGameProfile();
            isAchHave = false;
            foreach (DataObject.GameAchievement ach in user.getUserAchievementMap().Values) {
				if (ach.getGameAchievementType() != 120 && ach.getGameAchievementType() != 140) {
					// Checking
					int tKey = ach.getGameAchievementType();
					ObscuredDouble targetValue = double.Parse(ach.getGameAchievementFinishCondition());
					// need to get
					if (user.getUserSettingMap().ContainsKey(tKey)) {
						DataObject.UserSetting tmpUS = user.getUserSettingMap()[tKey];
						if (tmpUS.getItemValue() >= targetValue && targetValue != -1) {
							isAchHave = true;
							warning.SetActive (true);
							break;
						}
					}
				}
            }
            if (!isAchHave) {
                warning.SetActive(false);
            }
        } catch (Exception _exceptionMessage) {
            Debug.LogError(_exceptionMessage.ToString());
        }
        checkBasement();
    }

    /// <summary>
    /// Does nothing while the drop-off cooldown runs. Settings 700 to 705 are priced at their
    /// current value, and the dot is on if the coins cover any one of them.
    /// </summary>
    public void CheckDropOff() {
        if (!isDropOffNewOpen) return;
        DataObject.GameProfile user = StaticDataManager.getInstance().GetGameProfile();
        bool tmpflg = false;
        for (int i = 700; i <= 705; i++) {
            if (user.getUserSettingMap().ContainsKey(i)) {
                DataObject.UserSetting tmpU = user.getUserSettingMap()[i];
                ObscuredDouble tmpCost = FormulaUtils.Tool_GetUpgradeCost(i, (int)tmpU.getItemValue());
                // An item still at value 0 or below is ignored until its mission: 701 at 21, 705
                // at 36, 702 at 120, 703 at 200, 704 at 250; at mission 30, 705 at 0 is skipped
                // but 701 counts.
                if (i == 701 && user.getUserCurrentMissionId() < 21 && tmpU.getItemValue() <= 0) { continue; }
                if (i == 705 && user.getUserCurrentMissionId() < 36 && tmpU.getItemValue() <= 0) { continue; }
                if (i == 702 && user.getUserCurrentMissionId() < 120 && tmpU.getItemValue() <= 0) { continue; }
                if (i == 703 && user.getUserCurrentMissionId() < 200 && tmpU.getItemValue() <= 0) { continue; }
                if (i == 704 && user.getUserCurrentMissionId() < 250 && tmpU.getItemValue() <= 0) { continue; }
                if (user.getUserCoins() >= tmpCost) {
                    tmpflg = true;
                }
            }
        }
        if (tmpflg) {
            OopartRedot.SetActive(true);
        }
        else {
            OopartRedot.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the dot and starts the 300-second cooldown in 5-second steps.
    /// </summary>
    public void DropOffNewStarter() {
        DropOffNewTimer = 300;
        isDropOffNewOpen = false;
        OopartRedot.SetActive(false);
        Invoke("dropOffNewCounter", 5);
    }
    private void dropOffNewCounter() {
        DropOffNewTimer -= 5;
        if (DropOffNewTimer <= 0) {
            isDropOffNewOpen = true;
            if (IsInvoking("dropOffNewCounter")) {
                CancelInvoke("dropOffNewCounter");
            }
        } else {
            Invoke("dropOffNewCounter", 5);
        }
    }
    public void RecoverData () {
        recoverDropOff ();
    }
    /// <summary>
    /// Adds settings 700, 701 and 702 at value 1 only where missing, leaving existing values
    /// untouched, then writes the profile back.
    /// </summary>
    private void recoverDropOff() {
        DataObject.GameProfile user = StaticDataManager.getInstance().GetGameProfile();
        DataObject.UserSetting tmpC = new UserSetting ();
        tmpC.setItemId (700);tmpC.setItemValue (1);
        if (!user.getUserSettingMap ().ContainsKey (700)) {
            user.getUserSettingMap ().Add(700, tmpC);            
        }
        tmpC = new UserSetting ();
        tmpC.setItemId (701);tmpC.setItemValue (1);
        if (!user.getUserSettingMap ().ContainsKey (701)) {user.getUserSettingMap ().Add(701, tmpC);}
        tmpC = new UserSetting ();
        tmpC.setItemId (702);tmpC.setItemValue (1);
        if (!user.getUserSettingMap ().ContainsKey (702)) {user.getUserSettingMap ().Add(702, tmpC);}
        StaticDataManager.getInstance ().UpdateGameProfile (user);
    }

	/// <summary>
	/// Ignored while the previous switch is locked; below IntroManager's minimum mission it only
	/// shows a notice with &lt;VALUE&gt; replaced by that mission.
	/// </summary>
	public void ChangeMenu1() {
		
		if (isRatating) {
			return;
		}

		if(IntroManager.GetInstance().minMissionToShowAchievemnt > StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId()) {
			ShortNoticeWordManager.GetInstance().PlayText(Input.mousePosition, GameText.getInstance().Common_OpenAtMission.Replace("<VALUE>",IntroManager.GetInstance().minMissionToShowAchievemnt.ToString()));
			return;
		}

        ChildRedirector tCrdTarget;
        ChildRedirector tCrdRoot;
        const float AnimTime = 0.4f;

        float pos1x;
        float pos2x;

        // On the first list, FunctionBtn2's buttons go to x -22 and FunctionBtn1's to -850;
        // otherwise FunctionBtn1's go to -700 and FunctionBtn2's to -150. Each move keeps the
        // button's y.
        if(isFirstList) {
            tCrdRoot = FunctionBtn2_CrD;
            tCrdTarget = FunctionBtn1_CrD;
            pos1x = -22;
            pos2x = -850;
			isFirstList = false;
			LeanTween.rotate(CircleMenuBtn, 180, AnimTime);
        } else {
            tCrdRoot = FunctionBtn1_CrD;
            tCrdTarget = FunctionBtn2_CrD;
            pos1x = -700;
            pos2x = -150;
			isFirstList = true;
			LeanTween.rotate(CircleMenuBtn, 180, AnimTime);
        }

			// The three buttons of each list start at 0, 0.1 and 0.25 seconds for a staggered
			// slide.
			RectTransform targetObj = tCrdRoot.GetObject(0).GetComponent<RectTransform>();
			Vector3 destination = new Vector3(pos1x,targetObj.anchoredPosition3D.y,0);
			LeanTween.move(targetObj,destination, AnimTime).setEase(LeanTweenType.easeOutCubic);
			targetObj = tCrdRoot.GetObject(1).GetComponent<RectTransform>();
			destination = new Vector3(pos1x,targetObj.anchoredPosition3D.y,0);
			LeanTween.move(targetObj,destination, AnimTime).setDelay(0.1f).setEase(LeanTweenType.easeOutCubic);
			targetObj = tCrdRoot.GetObject(2).GetComponent<RectTransform>();
			destination = new Vector3(pos1x,targetObj.anchoredPosition3D.y,0);
			LeanTween.move(targetObj,destination, AnimTime).setDelay(0.25f).setEase(LeanTweenType.easeOutCubic);
			targetObj = tCrdTarget.GetObject(0).GetComponent<RectTransform>();
			destination = new Vector3(pos2x,targetObj.anchoredPosition3D.y,0);
			LeanTween.move(targetObj,destination, AnimTime).setEase(LeanTweenType.easeOutCubic);
			targetObj = tCrdTarget.GetObject(1).GetComponent<RectTransform>();
			destination = new Vector3(pos2x,targetObj.anchoredPosition3D.y,0);
			LeanTween.move(targetObj,destination, AnimTime).setDelay(0.1f).setEase(LeanTweenType.easeOutCubic);
			targetObj = tCrdTarget.GetObject(2).GetComponent<RectTransform>();
			destination = new Vector3(pos2x,targetObj.anchoredPosition3D.y,0);
			LeanTween.move(targetObj,destination, AnimTime).setDelay(0.25f).setEase(LeanTweenType.easeOutCubic);

			SoundFXManager.GetInstance().PlaySwitchSideMenu();
			isRatating = true;
		StaticHelper.DispatchAfter (this, ()=>{isRatating = false;}, AnimTime);
		IntroManager.GetInstance().OnSwitchList();
    }

	public bool IsFirstList() {
		return isFirstList;
	}


	/// <summary>
	/// Maps a tool id to its ObjectMap slot; 705 takes slot 2 ahead of 702, and any unlisted id
	/// falls to slot 0.
	/// </summary>
	public void UnlockNewItem(int itemId) {
		int tmp = 0;
		switch(itemId) {
			case 700:
				tmp = 0;
				break;
			case 701:
				tmp = 1;
				break;
			case 705:
				tmp = 2;
				break;			
			case 702:
				tmp = 3;
				break;
			case 703:
				tmp = 4;
				break;
			case 704:
				tmp = 5;
				break;
		}
		ToolsUser.ObjectMap[tmp].SetActive(true);
		LeanTween.scale(ToolsUser.ObjectMap[tmp], Vector3.one, PAGE_FLOW_TIME).setEase(LeanTweenType.punch);
		ToolsUser.ObjectMap[tmp].GetComponent<ToolsUserScript>().PlayEffect();
	}
	/// <summary>
	/// Every ObjectMap entry must carry a ToolsUserScript; each is set up and then activated.
	/// </summary>
	public void SetupToolsUser() {

		foreach(GameObject Go in ToolsUser.ObjectMap) {
			Go.GetComponent<ToolsUserScript>().Setup();
			Go.GetComponent<ToolsUserScript>().Activate();
        }
    }

	public void OpenToolsUser() {
		foreach(GameObject Go in ToolsUser.ObjectMap) {
			Go.GetComponent<ToolsUserScript>().Open();
		}
	}

	public void CloseToolsUser() {
		foreach(GameObject Go in ToolsUser.ObjectMap) {
			Go.GetComponent<ToolsUserScript>().Close();
		}
	}

	public void ReCalculateToolCapacity() {
		foreach(GameObject Go in ToolsUser.ObjectMap) {
			Go.GetComponent<ToolsUserScript>().ReCalculateMaxCapacity();
		}
	}
}

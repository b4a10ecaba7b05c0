/*
 * Drives the countdown until the next devil battle becomes available. DevilReadyNow stores the
 * deadline as a date string in the game profile's user remark, so it survives restarts, and Update
 * ticks the remaining seconds down each frame until it unlocks the battle button and shows the
 * level. ResetAndScheduleNext clears the remark so the following DevilReadyNow call starts a fresh
 * countdown; the HAS_NEW_DEVIL PlayerPrefs flag controls the warning icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class DevilReady : MonoBehaviour
{
    public Button DevilButton;
    public SelfScaleScript warningIcon;
    public GameObject TimeBar;
    public GameObject levelPart;
    public Text TimeText;
    public Text levelText;

    ObscuredDouble remainSecond = 0;
    ObscuredDouble disappearSecond = 0;
    ObscuredInt currentLevel = 1;
    private bool isLock;
    private DateTime endTime;
    private DateTime disappearTime;
    private DateTime nextTime;
    private bool isShowing;

	private static DevilReady instance;

    public static DevilReady GetInstance()
    {
        return instance;

    }

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        levelPart.SetActive(false);
    }

    public ObscuredInt GetCurrentLevel()
    {
        return currentLevel;
    }

    //more friendly
    public void DevilReadyNow(ObscuredDouble timeToCountDown_InHour, ObscuredInt devilLevel)
    {
        currentLevel = devilLevel;
        DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
        // A new deadline is written only when none is stored, so repeated calls keep the existing
        // one. If none is stored and the countdown is zero or less, endTime keeps its earlier
        // value (DateTime.MinValue if never set), remainSecond comes out negative and Update
        // unlocks on its next frame.
        if ( (string)profile.getUserRemark()==string.Empty && (double)timeToCountDown_InHour > 0)
        {
            DateTime novTime = UnbiasedTime.Instance.Now().AddHours(timeToCountDown_InHour);
            profile.setUserRemark(novTime.ToString());
            endTime = novTime;
            PlayerPrefs.SetInt("HAS_NEW_DEVIL",1);
        }
        else if((string)profile.getUserRemark()!=string.Empty)
        {
            endTime = DateTime.Parse(profile.getUserRemark());
        }

        // Example: a deadline 1.5 hours ahead gives 5400 seconds.
        remainSecond = (endTime - UnbiasedTime.Instance.Now()).TotalSeconds;
        isLock = true;
        levelText.text = "Lv." + devilLevel;
        if ((double)remainSecond > 0)
        {
            levelPart.SetActive(false);
        }


        if (PlayerPrefs.GetInt("HAS_NEW_DEVIL") == 0)
        {
            warningIcon.gameObject.SetActive(false);
        }

    }

    public void TestBattleNow()
    {
        DateTime T2 = UnbiasedTime.Instance.Now().AddSeconds(1);
        endTime = T2;
        DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
        profile.setUserRemark(T2.ToString());
        SaveDataManager.SaveGame_Now();

        remainSecond = (endTime - UnbiasedTime.Instance.Now()).TotalSeconds;

    }

    public void ResetAndScheduleNext()
    {
        DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
        StaticDataManager.addUserSettingMapValue((int)Type_OtherUserInfo.FightBossNowCount, 1);
        profile.setUserRemark(string.Empty);
    }

    public void LoseGame()
    {
        PlayerPrefs.SetInt("HAS_NEW_DEVIL", 0);
        warningIcon.gameObject.SetActive(false);
    }

    //UnbiasedTime
    void Update()
    {
        if (isLock)
        {
            if ((double)remainSecond > 0)
            {
                // Counts down by frame time rather than rereading the clock; the stored deadline
                // is only consulted when DevilReadyNow recomputes remainSecond.
                remainSecond = (double)remainSecond - Time.deltaTime;
                DevilButton.enabled = false;
                TimeBar.SetActive(true);
                TimeText.text = FormatUtils.TimeInMinHour(remainSecond);
            }
            else
            {
                remainSecond = 0;
                DevilButton.enabled = true;
                TimeBar.SetActive(false);
                levelPart.SetActive(true);
                isShowing = true;
                // Clearing isLock makes this unlock branch run once; a new countdown needs another
                // DevilReadyNow call.
                isLock = false;
                if (PlayerPrefs.GetInt("HAS_NEW_DEVIL") == 1)
                {
                    warningIcon.gameObject.SetActive(true);
                }
            }

        }
    }



}

/*
 * Runs a rewarded-video popup shown behind animated stage curtains. Init resets the curtains,
 * hides the reward panel and binds the canvas camera. Setup scales the panel in, pauses the battle
 * and shows a notice if the device is offline or no ad is ready. OpenCinema opens the curtains and
 * then plays the ad; the ad's callback runs CloseCinema, which either rolls a coin or diamond
 * reward or shows the notice, then closes the side curtains. GetReward flies the reward icon to
 * its HUD icon, credits it on arrival and then exits, and the reviveTheButton flag decides which
 * battle hook exit calls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class TheaterScript : MonoBehaviour {
    public GameObject Confirm_btn, Agree_btn, Reward, Reward_true, Exit, HalfBlack;
    public RectTransform Moveable;
    public GameObject offlineNotice, rewardNotice;
    public SelfTextCountingLabel[] RewardTxt;
    public RectTransform redCloth, clothLeft, clothRight;
    /// <summary>
    /// Reward kind: 1 is coins, 2 is diamonds and 3 exits without crediting. It is set by
    /// randReward and read by GetReward and FlyItem.
    /// </summary>
    int rewardId = 1;
    private GameObject target_coin, target_dia, target_cube;
    private GameObject flyObj_true, pos_true;
    private Camera camera;
    /// <summary>
    /// Init runs in Awake, so the camera, curtain layout and zero panel scale are in place before
    /// any Start runs.
    /// </summary>
    void Awake () {
        Init();
    }

    // Use this for initialization
    void Start () {
    }

    void Init () {
        // When parented, the camera is the parent's child named "Camera"; otherwise it is taken
        // from the scene object named "BigUI".
        if(gameObject.transform.parent != null) {
            camera = gameObject.transform.parent.Find("Camera").GetComponent<Camera>();
            gameObject.GetComponent<Canvas>().worldCamera = camera;
        }else {
            camera = GameObject.Find("BigUI").transform.Find("Camera").GetComponent<Camera>();
            gameObject.GetComponent<Canvas>().worldCamera = camera;
        }

        // The fly path in FlyItem starts at the icon inside Reward_true, and flyObj_true is the
        // copy that actually moves.
        pos_true = Reward_true.transform.Find("icon").gameObject;
        target_coin = GameObject.Find("Main_Coin_Icon");
        target_dia = GameObject.Find("Main_Diamond_Icon");
        target_cube = GameObject.Find("Main_Cube_Icon");
        flyObj_true = Reward_true.transform.Find("flyObject").gameObject;

        // Curtains start closed. OpenCinema moves the sides to ±360 and shrinks their x-scale to
        // 0.15789473, which leaves 380 × 0.15789473 ≈ 60 units of width. CloseCinema restores
        // these positions at scale 1.
        clothLeft.anchoredPosition3D = new Vector3(-187.5f, 70, 0);
        clothLeft.sizeDelta = new Vector2(380, 217);
        clothRight.anchoredPosition3D = new Vector3(187.5f, 70, 0);
        clothRight.sizeDelta = new Vector2(380, 217);
        redCloth.anchoredPosition3D = new Vector3(0, 8, 0);
        redCloth.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        Confirm_btn.SetActive(false);
        Agree_btn.SetActive(true);
        Exit.SetActive(true);
        Reward_true.SetActive(false);
        Reward.SetActive(true);
        // The panel starts at zero scale; Setup tweens it to one and exit tweens it back to zero.
        Moveable.localScale = Vector3.zero;
    }

    public void Setup () {
        LeanTween.scale(Moveable, Vector3.one, 0.5f).setEase(LeanTweenType.easeInCubic).setDelay(0.1f);
        // The coin amount is 20 times FormulaUtils.GetCoinsValueForAdsBonusBox for the current
        // mission. randReward and FlyItem use the same expression, so the label matches what is
        // credited.
        rewardLabel.text = "x " + FormatUtils.FormatCostNoSign((20 * FormulaUtils.GetCoinsValueForAdsBonusBox(StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId())));
        SoundFXManager.GetInstance().PlaySwitchPage();
        // This is paired with ResumeAllAction in exit.
        BattleManager.GetInstance().PauseAllAction(false);
        // When offline, DisableVideo sets reviveTheButton to true. When online with no ad ready,
        // DisableVideoNoMoreView sets it to false, and that flag decides the exit path.
        if(Application.internetReachability == NetworkReachability.NotReachable) {
            DisableVideo();
        }else {
            if(!AdsManager.GetInstance().isAdsReady()) {
                DisableVideoNoMoreView();
            }
        }
    }

    void bk_anime () {

    }

    public void OpenCinema () {
        SoundFXManager.GetInstance().PlayCollectStar();
        // Network and ad readiness are checked again here because either may have changed since
        // Setup.
        if(Application.internetReachability == NetworkReachability.NotReachable) {
            DisableVideo();
        }else {
            if(!AdsManager.GetInstance().isAdsReady()) {
                DisableVideoNoMoreView();
                return;
            }

            // Curtains open over 0.8 s and openFilm fires at 0.85 s, so the ad starts after the
            // tweens end. Invoke looks the method up by its string name, so renaming openFilm
            // breaks this call.
            LeanTween.move(clothLeft, new Vector3(-360f, 70, 0), 0.8f);
            LeanTween.scale(clothLeft, new Vector3(0.15789473f, 1f, 1.0f), 0.8f);
            LeanTween.move(clothRight, new Vector3(360f, 70f, 0), 0.8f);
            LeanTween.scale(clothRight, new Vector3(0.15789473f, 1f, 1.0f), 0.8f);
            LeanTween.move(redCloth, new Vector3(0, -400, 0), 0.8f);
            LeanTween.scale(redCloth, new Vector3(5.0f, 5.0f, 1.0f), 0.8f);
            Invoke("openFilm", 0.85f);
        }
    }

    void openFilm () {
        // The ad manager reports through hasAds whether the video played, and that value drives
        // the reward or notice path.
        AdsManager.GetInstance().ShowAds_Reward_Video(delegate(bool hasAds) {
            CloseCinema(hasAds);
        });
    }

    void openCinema2 (bool hasAds) {
        // The red cloth is snapped back, not tweened, to the closed position and scale set in
        // Init.
        redCloth.anchoredPosition3D = new Vector3(0, 8, 0);
        redCloth.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // On success, only the Confirm button stays, so the one way out is GetReward.
        if(hasAds) {
            reviveTheButton = false;
            Confirm_btn.SetActive(true);
            Reward_true.SetActive(true);
            offlineNotice.SetActive(false);
            randReward();
            Agree_btn.SetActive(false);
            Exit.SetActive(false);
            Reward.SetActive(false);
        }else {
            DisableVideo();
        }
    }

    /// <summary>
    /// reviveTheButton = true makes exit call BigUIScript.OnEnableMovieClip. cancel stops any
    /// running punch, so repeated calls restart it from scale one instead of stacking.
    /// </summary>
    void DisableVideo () {
        reviveTheButton = true;
        rewardNotice.SetActive(false);
        offlineNotice.SetActive(true);
        offlineNotice.GetComponent<Text>().text = GameText.getInstance().langMap[4200073];
        LeanTween.cancel(offlineNotice);
        LeanTween.scale(offlineNotice, Vector3.one, 0.5f).setEase(LeanTweenType.punch).setFrom(Vector3.one);
    }

    /// <summary>
    /// This matches DisableVideo except for the text key and the false flag, which sends exit to
    /// BattleManager.ReloadNextMovieClipIcon.
    /// </summary>
    void DisableVideoNoMoreView () {
        reviveTheButton = false;
        rewardNotice.SetActive(false);
        offlineNotice.SetActive(true);
        offlineNotice.GetComponent<Text>().text = GameText.getInstance().langMap[4200074];
        LeanTween.cancel(offlineNotice);
        LeanTween.scale(offlineNotice, Vector3.one, 0.5f).setEase(LeanTweenType.punch).setFrom(Vector3.one);
    }

    void randReward () {
        // The integer Random.Range excludes its max, so roll is 1–99 and 58 of those 99 values
        // give coins. Higher rolls give diamonds, except that a first-round player below
        // IntroManager.minMissionShopTab still gets coins.
        int roll = UnityEngine.Random.Range(1, 100);
        if(roll <= 58) {
            //---- 58 % Coin
            rewardId = 1;
        }else
        {
            rewardId = 2;

            double missionNo = StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId();
            if(missionNo < IntroManager.minMissionShopTab && StaticDataManager.IsFirstRoundGame()) {
                rewardId = 1;
            }
        }

        // Children 0 and 2 are reward icons that pick sprite rewardId−1, and child 1 is the amount
        // text. Resetting the size to 84×84 stops a previous diamond's 84×72 from carrying over.
        ChildRedirector child = Reward_true.GetComponent<ChildRedirector>();
        child.GetObject(0).GetComponent<SpriteChooser>().ChangeSprite(rewardId - 1);
        child.GetObject(0).GetComponent<RectTransform>().sizeDelta = new Vector2(84f, 84f);
        child.GetObject(2).GetComponent<SpriteChooser>().ChangeSprite(rewardId - 1);
        child.GetObject(2).GetComponent<RectTransform>().sizeDelta = new Vector2(84f, 84f);
        if(rewardId == 1) {
            child.GetObject(1).GetComponent<Text>().text = "x " + FormatUtils.FormatCostNoSign((20 * FormulaUtils.GetCoinsValueForAdsBonusBox(StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId())));
        }else if(rewardId == 2) {
            // Diamonds use an 84×72 icon and show x5, the same amount AddDiamondValue(5) credits
            // in FlyItem.
            child.GetObject(0).GetComponent<RectTransform>().sizeDelta = new Vector2(84f, 72f);
            child.GetObject(2).GetComponent<RectTransform>().sizeDelta = new Vector2(84f, 72f);
            child.GetObject(1).GetComponent<Text>().text = "x " + FormatUtils.FormatCostNoSign(5);
        }else if(rewardId == 3) {
            child.GetObject(1).GetComponent<Text>().text = "x " + FormatUtils.FormatCostNoSign(1);
        }
    }


    /// <summary>
    /// The ad result is applied first, then the side curtains tween back to the positions and scale
    /// 1 that Init set.
    /// </summary>
    public void CloseCinema (bool hasAds) {
        openCinema2(hasAds);

        LeanTween.move(clothLeft, new Vector3(-187.5f, 70, 0), 0.8f);
        LeanTween.scale(clothLeft, new Vector3(1, 1, 1), 0.8f);
        LeanTween.move(clothRight, new Vector3(187.5f, 70f, 0), 0.8f);
        LeanTween.scale(clothRight, new Vector3(1, 1, 1), 0.8f);
    }

    /// <summary>
    /// isClicked is never cleared here, so the reward can be claimed once per popup. Type 3 exits
    /// with isDirectExit false, which skips DontWantMovieTreasure.
    /// </summary>
    public void GetReward () {
        if(isClicked) {
            return;
        }
        isClicked = true;
        SoundFXManager.GetInstance().PlayCollectCashBonus();
        Confirm_btn.GetComponent<Button>().interactable = false;
        Confirm_btn.SetActive(false);
        if(rewardId == 1) {
            FlyItem(rewardId, pos_true, target_coin, flyObj_true);
        }else if(rewardId == 2) {
            FlyItem(rewardId, pos_true, target_dia, flyObj_true);
        }else if(rewardId == 3) {
            exit(false);
        }
    }

    /// <summary>
    /// Both middle points sit 40% of the horizontal way toward the target, 2 and 0.5 units below
    /// the start, so the icon dips before rising. For example, start x=0 and target x=5 give both
    /// points x=2.
    /// </summary>
    public void FlyItem (int type, GameObject pos, GameObject targetPosition, GameObject flyObject) {
        flyObject.transform.position = pos.transform.position + Vector3.zero;
        flyObject.SetActive(true);

        Vector3 enPos_1 = new Vector3(pos.transform.position.x + ((targetPosition.transform.position.x - pos.transform.position.x) * 0.4f), pos.transform.position.y + -0.5f, pos.transform.position.z);
        Vector3 enPos_2 = new Vector3(pos.transform.position.x + ((targetPosition.transform.position.x - pos.transform.position.x) * 0.4f), pos.transform.position.y + -2, pos.transform.position.z);

        Vector3[] path_en = new Vector3[] {
                    pos.transform.position,
                    enPos_2, enPos_1,
                    targetPosition.transform.position
                };

        // The flight takes 1.2 s after a 0.2 s delay. The currency is credited only in the
        // completion callback, followed by exit(false).
        LeanTween.move(flyObject, path_en, 1.2f).setDelay(0.2f).setEase(LeanTweenType.easeInCubic).setOnComplete(delegate () {
            flyObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
            flyObject.SetActive(false);
            if(type == 1) {
                StaticDataManager.getInstance().AddCoinsValue(20 * FormulaUtils.GetCoinsValueForAdsBonusBox(StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId()));
                exit(false);
            }else if(type == 2) {
                StaticDataManager.getInstance().AddDiamondValue(5);
                exit(false);
            }
        });
    }
    /// <summary>
    /// The no-argument overload counts as declining, so BattleManager.DontWantMovieTreasure is
    /// called.
    /// </summary>
    public void exit () {
        exit(true);
    }
    /// <summary>
    /// The battle resumes before the panel scales out, and the popup is removed by
    /// PopUpBoardScript.KillTheater only after the 0.5 s shrink completes.
    /// </summary>
    public void exit (bool isDirectExit) {
        if(reviveTheButton) {
            BigUIScript.GetInstance().OnEnableMovieClip();
        }else {
            BattleManager.GetInstance().ReloadNextMovieClipIcon();
        }
        if(isDirectExit) {
            BattleManager.GetInstance().DontWantMovieTreasure();
        }
        BattleManager.GetInstance().ResumeAllAction();

        HalfBlack.SetActive(false);
        LeanTween.scale(Moveable, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInCubic).setOnComplete(delegate () {
            PopUpBoardScript.KillTheater();
        });
    }
    /// <summary>
    /// isClicked is the one-shot guard for GetReward. reviveTheButton is written by DisableVideo,
    /// DisableVideoNoMoreView and openCinema2, and read by exit.
    /// </summary>
    bool isClicked = false, reviveTheButton = false;
    public Text rewardLabel;
}

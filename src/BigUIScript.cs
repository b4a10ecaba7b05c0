/*
 * Runs the big menu layer over the battle screen, keeping one current page name and switching
 * pages through UiCenter. UiCenter first tears down the open page in KillPage and then opens the
 * requested one in BuildPage. The hero, ooparts, shop and achievement panels are scene objects
 * tweened on and off screen, while the other pages are prefabs loaded from Resources when built
 * and destroyed or closed on exit. Returning to "None" brings back the main-screen buttons that
 * their flags mark as wanted. Scene lookups wait for OnReady, which the class subscribes to with
 * MissionManager in Awake. The class also drives the treasure room, time travel, movie clip and
 * skill buttons.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DataObject;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

/// <summary>
/// A single instance is published through GetInstance from Awake and cleared in OnDestroy; most
/// methods also reach other managers through their GetInstance singletons, so those must exist
/// whenever a page is switched.
/// </summary>
public class BigUIScript : MonoBehaviour ,IReadyListener{

   
    /// <summary>
    /// Shared duration in seconds for the panel slide tweens and for the delayed destroy of the
    /// weapon board, so the board is removed as its exit animation ends.
    /// </summary>
    private const float PAGE_FLOW_TIME = 0.3f;

    /// <summary>
    /// Name of the page now open, or "None" for the main battle screen. KillPage resets it to
    /// "None" and BuildPage sets it to the new page, and the Show/Enable methods check it before
    /// making main-screen buttons visible.
    /// </summary>
    private string CurrrentUI = "None";

    private double testCashe = 1e+19;

    private GameObject MenuCamera;
    private GameObject particleCamera;
    private GameObject mainCameraRef;
    public Camera mainUICamera;

   

    //附屬的Menu
    public GameObject HeroMenu;
    public GameObject OopartsMenu;
    public GameObject ShopMenu;
    public GameObject ArchMenu;
   
    public new GameObject questProgressButton;

    public ParticleSystem readySkillButtonPE;


    public new GameObject UiCanvasMiddle;

    public new GameObject SpecialGlassIcon;

    public new GameObject switchMenuArrow;

    public new GameObject optionButton;

    public new GameObject leaderBoradButton;

    public new GameObject timeTravelButton;

    public new GameObject movieClipButton;

    public new GameObject sharedOnScreenPower;

    /// <summary>
    /// These flags record which optional main-screen buttons are wanted, so KillPage can turn them
    /// back on when returning to "None" after BuildPage hid them.
    /// </summary>
    private bool isTimeTravelActivated;

    private bool isTouranmentActivated;

    private bool isTournamentReadyActivated;

    private bool isWelcomePackActivated;

    private bool isMovieClipActivated;


    public ParticleSystem tournamentReadyPE;

    public GameObject tournamentReadyIcon;

    public new GameObject tournamentButton;

    public GameObject tournamentButtonLoading;

    public HeroListControllerScript heroListController;

    public DiamondEmitterManager2D diamondEmitter;

    public GameObject treasureRoom;

    public GameObject treasureRoomUI;

    public GameObject exitTreasureRoom;

    public Text totalRoomLabel;

    public SelfTextCountingLabel countTextLabel;

    private bool isTreasureRoomExpand;




    public SelfTextCountingLabel dmgLabel;

    public SelfTextCountingLabel heroAttackLabel;

    public new GameObject heroAttackLabelPart;

    /// <summary>
    /// Buttons and panels hidden together while the weapon board or the treasure room is open, and
    /// shown again when those close.
    /// </summary>
    public GameObject[] allOtherButtons;

    public GameObject[] allOtherPanels;


    private SmallUIScript sus;
    /// <summary>
    /// Highlight images for the menu tabs; KillPage disables all of them, and BuildPage enables
    /// index 1, 2 or 3 for the Hero, Ooparts or Shop page.
    /// </summary>
    public UnityEngine.UI.Image[] SelectedMenuButtons;
    //-----treasure room end-----

    public GameObject timeTravelEffect;

    public GameObject timeWhiteEffect;

    public new GameObject mainCubeIcon;

    //附屬Menu的Link
    private GameObject WeaponBoard;
    /// <summary>
    /// Prefab instances built lazily by the Build methods, where null means not built. Several
    /// Destroy methods null the field again so the next Build instantiates a fresh copy, while
    /// FriendMenu is kept across closes and reopened with openPage.
    /// </summary>
    private GameObject FriendMenu;
    private GameObject OptionMenu;
    private GameObject tournament;
    private GameObject OopartsMenu_link;
    private GameObject MonsterCollection;
    private GameObject ElementStage;
    private GameObject QuestProgress;
    private GameObject HiFriend;
    private GameObject SuperBossInfo;

    public GameObject basement_warning;

    public GameObject customization_warning;

    /// <summary>
    /// Set by KillPage when the request closes the current page or targets "None", telling
    /// BuildPage to skip building, so tapping an open page's button toggles it closed.
    /// </summary>
    private bool dontBuild = false;

    /// <summary>
    /// True while the treasure room is shown; it guards OnClickBase and OnClickReturnToBattle
    /// against running twice in a row.
    /// </summary>
    private bool isSwitchedToBase = false;

  

    // skill 
    public RectTransform skillRT;
    public GameObject[] skillButtons;
    public GameObject[] countDownButtons;

    private BattleManager battleManager;

    private MissionManager missionManager;

    /// <summary>
    /// Only caches the sibling SmallUIScript, subscribes to the start-game signal and publishes the
    /// singleton; every scene lookup waits for OnReady.
    /// </summary>
    void Awake()
    {
        sus = gameObject.GetComponent<SmallUIScript>();
        MissionManager.SubscribeStartGame(this);
		instance = this;
	}

    void Start()
    {
        
    }

    /// <summary>
    /// Finds the cameras and managers by scene object name, links itself into the BattleManager,
    /// builds the skill buttons and hides all four sliding menus, so the game starts on the main
    /// screen.
    /// </summary>
    public void OnReady()
    {
        MenuCamera = GameObject.Find("Menu Camera");
        particleCamera = GameObject.Find("ParticleCamera");
        missionManager = GameObject.Find("Background3D").GetComponent<MissionManager>();

        // BattleManager must sit on the main camera; it gets its back reference before Setup reads
        // the skill levels.
        battleManager = Camera.main.GetComponent<BattleManager>();
        battleManager.setBigUIScript(this);
        Setup();

        HeroMenu.SetActive(false);
        OopartsMenu.SetActive(false);
        ShopMenu.SetActive(false);
        ArchMenu.SetActive(false);

        GameProfile gameProfile =  StaticDataManager.getInstance().GetGameProfile();

        RefreshAttackLabel();
        sus.OnReady();
        // The welcome page is skipped in the first round and on mission 1.
        if (!StaticDataManager.IsFirstRoundGame() && gameProfile.getUserCurrentMissionId() > 1)
        {
            PopUpBoardScript.CallOutWelcomePage();
        }

        // A stored movie clip value of 1 or more brings the movie clip button back after a
        // restart.
        if (StaticDataManager.getUserSettingMapItem((int)EnumUserSetting.MOVIECLIP_AVAILABLE).getItemValue() >= 1)
        {
            BigUIScript.GetInstance().OnEnableMovieClip();
        }
    }

    public void ActivateWelcomePack()
    {
        isWelcomePackActivated = true;
    }

   
    public SmallUIScript GetSmallUI()
    {
        return sus;
    }

    void OnGUI()
    {
       
    }

    /// <summary>
    /// Forwards a touch id to the TouchScreenHandler on both the menu camera and the particle
    /// camera. Each call has its own try, so a failure on the first still lets the second run, and
    /// errors are only logged.
    /// </summary>
    public void call3DTouch(string _s)
    {
        try
        {
            MenuCamera.GetComponent<TouchScreenHandler>().Touch3D(_s);
        }
        catch (Exception e)
        {
            Debug.LogError(e.StackTrace + " A ------ " + e.ToString());
        }
        try
        {
            particleCamera.GetComponent<TouchScreenHandler>().Touch3D(_s);
        }
        catch (Exception e)
        {
            Debug.LogError(e.StackTrace + " B ------ " + e.ToString());
        }
    }

    public void Setup()
    {
        // A skill's button shows once the skill is learnt (level 0 and up); SkillObjectScript.upLevel
        // shows it on the step from -1.
        Dictionary<int, GameCombo> skills = StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1].getSkillMap();
        for (int i = 0; i < countDownButtons.Length; i++)
        {
            // The skill map is keyed from 1, so button i shows skill i + 1; countDownButtons must
            // not outnumber the hero's skills, or the lookup throws KeyNotFoundException.
            countDownButtons[i].SetActive(skills[i + 1].getGameComboLevel() >= 0);
        }
    }

    /// <summary>
    /// skillId is 1-based: it indexes skillButtons at skillId - 1 and the skill map at skillId. Any
    /// open page is closed first without the cancel sound, so using a skill returns to the main
    /// screen.
    /// </summary>
    public void OnSkillClick(int skillId)
    {
        UiCenter("None", false);

        battleManager.OnClickSkill(skillButtons[skillId - 1], skillId, StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1].getSkillMap()[skillId].getGameComboEffect());
    }

    /// <summary>
    /// Restarts the cooldown on every skill button, then saves at once so the reset state is
    /// stored.
    /// </summary>
    public void CdAllSkill()
    {
        for(int scnaer = 0; scnaer < skillButtons.Length; scnaer++)
        {
            skillButtons[scnaer].GetComponent<CoolDownButton>().ReActivate();
        }

        SaveDataManager.SaveGame_Now();
    }

    /// <summary>
    /// Switches pages with the cancel sound played if a page closes.
    /// </summary>
    public void UiCenter(string targetUI)
    {
        UiCenter(targetUI, true);
    }

    /// <summary>
    /// Closes the current page and then opens targetUI. Asking for the page already open, or for
    /// "None", only closes it. For example, with CurrrentUI "Shop", UiCenter("Shop") slides the
    /// shop away, KillPage returns true so the cancel sound plays if requested, and BuildPage
    /// returns early. Exceptions are logged rather than passed to the caller.
    /// </summary>
    public void UiCenter(string targetUI ,bool playExitSound)
    {
        try
        {
            CatLog.Log("CurrrentUI: " + CurrrentUI + "  targetUI: " + targetUI);
            // kill  old page
            if (KillPage(targetUI))
            {
				if(playExitSound){
					SoundFXManager.GetInstance().PlayCancelButton();
				}
            }
            // animate new page
            BuildPage(targetUI);
           
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }

    /// <returns> 是否为关闭页面</returns>
    /// <param name="targetPage">Target page.</param>
    private bool KillPage(string targetPage)
    {
        // Cleared on each call so an earlier close does not block the next build.
        dontBuild = false;

        for (int scaner = 0; scaner < SelectedMenuButtons.Length; scaner++)
        {
            SelectedMenuButtons[scaner].enabled = false;
        }

        switch(CurrrentUI)
        {
            case "None":
                break;

            // The completion callback hides the panel, so it stays visible during the 0.3 s slide
            // out to x 2000.
            case "Hero":
                LeanTween.move(
                    HeroMenu.GetComponent<RectTransform>(), new Vector3(2000f, -7f),
                    PAGE_FLOW_TIME).setEase(LeanTweenType.easeInOutCubic).setOnComplete(() =>
                    {
                        HeroMenu.SetActive(false);
                    });

                heroListController.Ending();
                IntroManager.GetInstance().OnClickHero(false);
                break;

            case "Skill":
                break;

            case "Ooparts":
                // The ooparts panel moves through iTween, which calls MoveOoparts on this object
                // on each update with an x running from -567 to 1000.
                iTween.ValueTo(OopartsMenu,
                    iTween.Hash("from", -567f, "to", 1000f, "time", 0.3f, "onupdate", "MoveOoparts", "onupdatetarget", this.gameObject, "easetype", iTween.EaseType.easeOutCubic));

                OopartsMenu.transform.Find("ObjectList").Find("ObjectListController").GetComponent<DropOffController>().Ending();
                IntroManager.GetInstance().OnClickSuperTool(false);
                break;

            case "Shop":
				// Cancelling first stops an unfinished opening tween from competing with the exit
				// tween.
				LeanTween.cancel(ShopMenu);
                LeanTween.move(
                    ShopMenu.GetComponent<RectTransform>(), new Vector3(2000f, -7f),
                    PAGE_FLOW_TIME).setEase(LeanTweenType.easeInOutCubic).setOnComplete(() =>
                    {

                        ShopMenu.SetActive(false);
                    });
                IntroManager.GetInstance().OnClickShop(false);
                break;

            // The achievement panel leaves upward to y 3000 instead of sideways, and the diamond
            // counter moved aside for it is put back.
            case "Archievement":
				LeanTween.cancel(ArchMenu);
                sus.BackDiamond();
                LeanTween.move(
                    ArchMenu.GetComponent<RectTransform>(), new Vector3(0f, 3000f),
                    PAGE_FLOW_TIME).setEase(LeanTweenType.easeInOutCubic).setOnComplete(() =>
                    {
                        ArchMenu.SetActive(false);
                    });
                IntroManager.GetInstance().OnExitAchievement();
                break;

            // Leaving the weapon board recomputes hero stats from the chosen gear before the board
            // is destroyed, then restores the overlay buttons hidden when it opened.
            case "WeaponBoard":
               
                sus.CloseWeaponCustumeView();
                DestroyWeaponBoard();
                battleManager.RemoveCustomizeView();
                ShowAllOverlayUI();
                IntroManager.GetInstance().OnClickCustomization(false);
                SmallUIScript.GetInstance().custWarning.SetActive(false);
                break;

            // Building the option menu paused battle action, so closing it resumes it.
            case "OptionMenu":
                DestroyOptionMenu();
                BattleManager.GetInstance().ResumeAllAction();
                break;

            // The friend menu is not destroyed here; exitPage closes it and the instance stays for
            // BuildFriendMenu and GetMultiPlayerManager to reuse.
            case "FriendMenu":
                DestroyFriendMenu();
                break;

            case "MonsterCollection":
                sus.BackDiamond();
                DestroyMonsterCollection();
                break;

            case "ElementStage":
                DestroyElementStage();
                break;

            case "StarProgress":
                DestroyQuestProgress();
                break;

            case "HiFriend":
                DestroyHiFriend();
                break;

            case "SuperBossInfo":
                DestroySuperBossInfo();
                break;
        }

        bool isInNormalMode = false;

        // For example, CurrrentUI "Hero" with targetPage "Hero" takes this branch and stays on the
        // main screen, while "Hero" to "Shop" skips it and BuildPage then opens the shop.
        if (CurrrentUI == targetPage || targetPage == "None")
        {
            dontBuild = true;
            BattleManager.GetInstance().MoveToNormalMode();

            isInNormalMode = true;

            optionButton.SetActive(true);
            leaderBoradButton.SetActive(true);

            // Each optional button returns only if its flag was set by the matching Show, Enable
            // or Activate method.
            if (isTimeTravelActivated)
            {
                timeTravelButton.SetActive(true);
            }

            if(isTouranmentActivated)
            {
                tournamentButton.SetActive(true);
            }

            if(isTournamentReadyActivated)
            {
                tournamentReadyIcon.SetActive(true);
            }

            // The welcome pack may not exist, so the instance is checked before use.
            if(isWelcomePackActivated && WelcomePack.GetInstance() != null)
            {
                try
                {
                    WelcomePack.GetInstance().gameObject.SetActive(true);
                }
                catch (Exception e)
                {

                }
            }
            

            if(isMovieClipActivated)
            {
                movieClipButton.SetActive(true);
            }

            // The offline reward panel comes back only while the offline reward script reports
            // that a coin is showing.
            if (OfflineRewardScript.GetInstance().IsShowingCoin())
            {
                OfflineRewardScript.GetInstance().OffLineReward.SetActive(true);
            }

            // Slides the middle canvas back to x 0 from the x -190 that BuildPage moved it to,
            // cancelling any unfinished move first.
            try
            {
                LeanTween.cancel(UiCanvasMiddle);
                LeanTween.move(
                    UiCanvasMiddle.GetComponent<RectTransform>(), new Vector2(0f, -375f), PAGE_FLOW_TIME);
            }
            catch(Exception e)
            {

            }
           
            
        }

        CurrrentUI = "None";

        return isInNormalMode;
    }

    /// <summary>
    /// Opens targetPage unless KillPage flagged a close. Full-screen menus switch battle and coin
    /// display to menu mode and hide the main-screen buttons, but the option, friend, element and
    /// tournament pages skip that step. Every case except "Skill" and "Tournament" records its page
    /// in CurrrentUI, and SuperBossInfo records it only when it builds, so the other cases leave
    /// CurrrentUI "None".
    /// </summary>
    private void BuildPage(string targetPage)
    {
        if (dontBuild) return;

        if (targetPage != "OptionMenu" && 
            targetPage != "FriendMenu" &&
            targetPage != "ElementStage" && 
            targetPage != "Tournament")
        {
            // KillPage undoes this with MoveToNormalMode when the page closes.
            battleManager.MoveToMenuMode();
            MainCoinManager.GetInstance().SwitchToMenuMode();


            optionButton.SetActive(false);
            leaderBoradButton.SetActive(false);

            timeTravelButton.SetActive(false);

                tournamentReadyIcon.SetActive(false);
                tournamentButton.SetActive(false);

            movieClipButton.SetActive(false);

            // Only the reward's panel hides: the script stays on for the focus and quit
            // messages that store the exit time.
            OfflineRewardScript.GetInstance().OffLineReward.SetActive(false);

            if (WelcomePack.GetInstance() != null)
            {
                try
                {
                    WelcomePack.GetInstance().gameObject.SetActive(false);
                }
                catch (Exception e)
                {

                }
            }

            try
            {
                LeanTween.cancel(UiCanvasMiddle);
                // Moves the middle canvas to x -190 over 0.4 s while a menu is open; cancelling
                // first stops an unfinished return tween.
                LeanTween.move(
                    UiCanvasMiddle.GetComponent<RectTransform>(), new Vector2(-190f, -375f), 0.4f);
            }
            catch (Exception e)
            {

            }

        }

        // The option menu opens without the switch sound.
        if(targetPage != "OptionMenu")
        {
            SoundFXManager.GetInstance().PlaySwitchMenu();
        }
       

        switch (targetPage)
        {
            case "None":
                CurrrentUI = "None";
                break;

            // Hero and Shop slide in to x -567 through LeanTween, and Ooparts reaches the same x
            // through MoveOoparts; these rest positions are where KillPage starts the exit moves.
            case "Hero":
                SelectedMenuButtons[1].enabled = true;

                HeroMenu.SetActive(true);
                LeanTween.move(
                    HeroMenu.GetComponent<RectTransform>(), new Vector3(-567f, -7f, 0f),
                    PAGE_FLOW_TIME).setEase(LeanTweenType.easeOutCubic);
                heroListController.Opening();
                CurrrentUI = "Hero";
                IntroManager.GetInstance().OnClickHero(true);
                break;

            case "Skill":
                break;

            case "Ooparts":
                SelectedMenuButtons[2].enabled = true;

                OopartsMenu.SetActive(true);

                iTween.ValueTo(OopartsMenu,
                iTween.Hash("from", 1000f, "to", -567f, "time", 0.3f, "onupdate", "MoveOoparts", "onupdatetarget", this.gameObject, "easetype", iTween.EaseType.easeOutCubic));

                OopartsMenu.transform.Find("ObjectList").Find("ObjectListController").GetComponent<DropOffController>().Opening();
                CurrrentUI = "Ooparts";
                IntroManager.GetInstance().OnClickSuperTool(true);
                break;

            case "Shop":
                SelectedMenuButtons[3].enabled = true;

                ShopMenu.SetActive(true);
                LeanTween.move( 
                    ShopMenu.GetComponent<RectTransform>(),
                    new Vector3(-567f, -7f, 0f), PAGE_FLOW_TIME).setEase(LeanTweenType.easeOutCubic);
                CurrrentUI = "Shop";
                IntroManager.GetInstance().OnClickShop(true);
                break;

            // The achievement panel drops from y 3000, where KillPage sends it, to rest at the
            // origin, and the diamond counter moves aside while it is open.
            case "Archievement":

                LeanTween.cancel(ArchMenu);
                ArchMenu.SetActive(true);
                sus.MoveDiamond();
                LeanTween.move(
                    ArchMenu.GetComponent<RectTransform>(), new Vector3(0f, 0f, 0f),
                    PAGE_FLOW_TIME).setEase(LeanTweenType.easeOutCubic);
                CurrrentUI = "Archievement";
                ArchMenu.transform.Find("ObjectList").Find("ObjectListController").GetComponent<ArchControllerScript>().Opening();
                IntroManager.GetInstance().OnTapAchievement();
                break;

            case "WeaponBoard":
                BuildWeaponBoard();
                sus.OpenWeaponCustumeView();
                CurrrentUI = "WeaponBoard";
                battleManager.MoveToCustomizeView();
                HideAllOverlayUI();
                IntroManager.GetInstance().OnClickCustomization(true);
                break;

            // Battle action is paused while the option menu is open; KillPage resumes it.
            case "OptionMenu":

                BuildOptionMenu();
                CurrrentUI = "OptionMenu";
                BattleManager.GetInstance().PauseAllAction(false);
                break;

            case "FriendMenu":
                BuildFriendMenu();
                CurrrentUI = "FriendMenu";
                MissionBoard.GetInstance().OnTapMultiplayerMode();
                break;

            case "MonsterCollection":
                sus.MoveDiamond();
                BuildMonsterCollection();
                CurrrentUI = "MonsterCollection";
                IntroManager.GetInstance().OnTapMonsterCollection();
                break;

            case "ElementStage":
                BuildElementStage();
                CurrrentUI = "ElementStage";
                MissionBoard.GetInstance().OnTapElementMission();
                break;

            // CurrrentUI stays "None" here, so the main-screen flags and checks behave as if no
            // page were open.
            case "Tournament":
                BuildTourIcon();
                break;

            case "StarProgress":
                BuildQuestProgress();
                CurrrentUI = "StarProgress";
                break;

            case "HiFriend":
                BuildHiFriend();
                CurrrentUI = "HiFriend";
                break;

            // The boss info panel is not built while an ad is showing, and CurrrentUI then stays
            // "None".
            case "SuperBossInfo":
                if (!AdsManager.GetInstance().IsShowingAds())
                {
                    BuildSuperBossInfo();
                    CurrrentUI = "SuperBossInfo";
                }
                break;
        }
    }

    public string GetCurrrentUI()
    {
        return CurrrentUI;
    }

    /// <summary>
    /// 將其他在BIGUI的物體藏起來， 就是輸入指令後 背景出現 其他就消失
    /// </summary>
    public void HideAllPanel()
    {
        foreach(GameObject go in allOtherPanels)
        {
            go.SetActive(false);
        }
    }

    /// <summary>
    /// 將藏起來的物體在秀出來
    /// </summary>
    public void ShowAllPanel()
    {
        foreach (GameObject go in allOtherPanels)
        {
            go.SetActive(true);
        }
    }

    public void HideAllOverlayUI()
    {
        foreach (GameObject go in allOtherButtons)
        {
            go.SetActive(false);
        }
    }

    public void ShowAllOverlayUI()
    {
        foreach (GameObject go in allOtherButtons)
        {
            go.SetActive(true);
        }
    }

    private void MoveHero(float _x)
    {
    }

    private void MoveSkill(float _x)
    {
    }

    /// <summary>
    /// iTween update callback: sets the panel's anchored x to the tweened value, keeps its y, and
    /// deactivates the panel once x reaches 2000.
    /// </summary>
    private void MoveOoparts(float _x)
    {
        if (_x >= 2000f) OopartsMenu.SetActive(false);
        OopartsMenu.GetComponent<RectTransform>().anchoredPosition = new Vector3(_x, OopartsMenu.GetComponent<RectTransform>().anchoredPosition.y, 0);
    }

    /// <summary>
    /// Same pattern as MoveOoparts, applied to the shop panel.
    /// </summary>
    private void MoveShop(float _x)
    {
        if (_x >= 2000f) ShopMenu.SetActive(false);
        ShopMenu.GetComponent<RectTransform>().anchoredPosition = new Vector3(_x, ShopMenu.GetComponent<RectTransform>().anchoredPosition.y, 0);
    }

    /// <summary>
    /// Same pattern as MoveOoparts, applied to the achievement panel.
    /// </summary>
    private void MoveArch(float _x)
    {
        if (_x >= 2000f) ArchMenu.SetActive(false);
        ArchMenu.GetComponent<RectTransform>().anchoredPosition = new Vector3(_x, ArchMenu.GetComponent<RectTransform>().anchoredPosition.y, 0);
    }

    /// <summary>
    /// Instantiates the weapon board prefab only when none exists, parents it under this object and
    /// runs its Setup.
    /// </summary>
    private void BuildWeaponBoard()
    {
        if (WeaponBoard == null)
        {
            WeaponBoard = Instantiate(Resources.Load("MelsatixPrefab/HeroWeaponBoard")) as GameObject;
            WeaponBoard.transform.parent = this.gameObject.transform;
            WeaponBoard.GetComponent<WeaponBoardScript>().Setup();
        }
    }

    /// <summary>
    /// Refreshes the main hero and the hero costs first, so the attack labels reflect any gear
    /// change. Then the board runs its ending and is destroyed after PAGE_FLOW_TIME seconds.
    /// </summary>
    private void DestroyWeaponBoard()
    {
        GameProfile gameProfile = StaticDataManager.getInstance().GetGameProfile();

        FormulaUtils.RefreshMainHero(gameProfile);
        FormulaUtils.RefreshAllHeroCost(gameProfile);

        RefreshAttackLabel();

        if (WeaponBoard != null)
        {
            WeaponBoard.GetComponent<WeaponBoardScript>().ending();
            Destroy(WeaponBoard, PAGE_FLOW_TIME);
        }
    }

    private void BuildOptionMenu()
    {
        if (OptionMenu == null)
        {
            OptionMenu = Instantiate(Resources.Load("MelsatixPrefab/OptionMenu")) as GameObject;
            OptionMenu.transform.parent = this.gameObject.transform;
        }
    }

    private void DestroyOptionMenu()
    {
        if (OptionMenu != null)
        {
            Destroy(OptionMenu);
        }
    }

    /// <summary>
    /// The build is handed to CheckNetworkAndAction as a callback. When no TournamentManager
    /// exists, the callback instantiates its prefab under BigUI_Canvas/UiCanvasCenter at the centre
    /// and at 0.95 scale; otherwise it restarts the existing manager through Start.
    /// </summary>
    private void BuildTourIcon()
    {
        Statistics_ToServer.GetInstance().CheckNetworkAndAction(() => { 
        if (TournamentManager.GetInstance() == null)
        {
            tournament = Instantiate(Resources.Load("MelranorPrefab/TournamentManager")) as GameObject;
            tournament.transform.parent = this.transform.Find("BigUI_Canvas").Find("UiCanvasCenter");
            tournament.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
            tournament.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        }
        else
        {
            TournamentManager.GetInstance().Start();
        }
        });
    }

    /// <summary>
    /// Disables the tournament button's click and shows its loading marker;
    /// HideTournamentButtonLoad reverses both.
    /// </summary>
    public void ShowTournamentButtonLoad()
    {
        tournamentButton.GetComponent<Button>().enabled = false;
        tournamentButtonLoading.SetActive(true);
    }

    public void HideTournamentButtonLoad()
    {
        tournamentButton.GetComponent<Button>().enabled = true;
        tournamentButtonLoading.SetActive(false);
    }


    /// <summary>
    /// Shows the finish notice, and only when the notice's callback runs destroys the friend menu
    /// and nulls the field, so BuildFriendMenu makes a fresh one next time.
    /// </summary>
    public void FinishMultiPlayerMission()
    {
        PopUpBoardScript.CallNoticeBox(GameText.getInstance().Notification_Finish, GameText.getInstance().Notification_FinishContent_Multiplayer,
            () => {
                if (FriendMenu != null)
                {
                   Destroy(FriendMenu);
                   FriendMenu = null;
                }
            });
    }

    /// <summary>
    /// Returns null when the friend menu has never been built or was removed by
    /// FinishMultiPlayerMission.
    /// </summary>
    public MultiPlayer_OpenOrJoinRoom_Manager GetMultiPlayerManager()
    {
        if (FriendMenu == null) return null;
        return FriendMenu.GetComponent<MultiPlayer_OpenOrJoinRoom_Manager>();
        
    }


    /// <summary>
    /// The first build instantiates the room canvas under BigMenu_Canvas at 1.2 scale, offset 30
    /// up, and hands it the mission manager; later builds reopen the kept instance.
    /// </summary>
    private void BuildFriendMenu()
    {
        if (FriendMenu == null)
        {
            FriendMenu = Instantiate(Resources.Load("MelranorPrefab/MultiPlayerRoom_Canvas")) as GameObject;
            FriendMenu.transform.parent = this.transform.Find("BigMenu_Canvas").transform;
            FriendMenu.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
            FriendMenu.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,30f);

            FriendMenu.GetComponent<MultiPlayer_OpenOrJoinRoom_Manager>().assignMissionManager(missionManager);
        }
        else
        {
            FriendMenu.GetComponent<MultiPlayer_OpenOrJoinRoom_Manager>().openPage();
        }
    }

    private void DestroyFriendMenu()
    {
        if (FriendMenu != null)
        {
            FriendMenu.GetComponent<MultiPlayer_OpenOrJoinRoom_Manager>().exitPage();
        }
    }

    /// <summary>
    /// Tells the friend menu's manager to quit whatever state it is in; does nothing when no friend
    /// menu exists.
    /// </summary>
    public void QuitMultiPlayer(){
        if (FriendMenu != null)
        {
            FriendMenu.GetComponent<MultiPlayer_OpenOrJoinRoom_Manager>().quitAnyWay();
        }

    }

    private void DestroyOopartsMenu()
    {
        if (OopartsMenu_link != null)
        {
            Destroy(OopartsMenu_link);
            OopartsMenu_link = null;
        }
    }

    /// <summary>
    /// Placed last among the siblings so it draws above the other children of this object.
    /// </summary>
    private void BuildMonsterCollection()
    {
        if (MonsterCollection == null)
        {

            MonsterCollection = Instantiate(Resources.Load("MelsatixPrefab/MonsterCollection")) as GameObject;
            MonsterCollection.transform.parent = this.gameObject.transform;
            MonsterCollection.transform.SetAsLastSibling();
            MonsterCollection.GetComponent<MonsterCollectionScript>().Opening();
        }
    }

    private void DestroyMonsterCollection()
    {
        if (MonsterCollection != null)
        {
            Destroy(MonsterCollection);
            MonsterCollection = null;
        }
    }

    private void BuildElementStage()
    {
        if (ElementStage == null)
        {
            ElementStage = Instantiate(Resources.Load("MelsatixPrefab/ElementStage")) as GameObject;
            ElementStage.transform.parent = this.gameObject.transform;
            ElementStage.GetComponent<ElementStageScript>().Opening();
        }
    }

    private void DestroyElementStage()
    {
        if (ElementStage != null)
        {
            Destroy(ElementStage);
            ElementStage = null;
        }
    }

    /// <summary>
    /// The switch-page sound plays only when the panel is newly built.
    /// </summary>
    private void BuildQuestProgress()
    {
        if (QuestProgress == null)
        {
            QuestProgress = Instantiate(Resources.Load("MelsatixPrefab/StarProgress")) as GameObject;
            QuestProgress.transform.parent = this.gameObject.transform;
            QuestProgress.transform.localScale = new Vector3(1f, 1f, 1f);
            QuestProgress.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 30f);
            QuestProgress.GetComponent<QuestProgressScript>().Opening();
            SoundFXManager.GetInstance().PlaySwitchPage();
        }

    }

    private void DestroyQuestProgress()
    {
        if (QuestProgress != null)
        {
            Destroy(QuestProgress);
            QuestProgress = null;
        }
    }

    /// <summary>
    /// The panel's canvas overrides sorting with order 200, so it draws above canvases that have
    /// lower orders.
    /// </summary>
    private void BuildHiFriend()
    {
        if (HiFriend == null)
        {
            HiFriend = Instantiate(Resources.Load("MelranorPrefab/HiFriendManager")) as GameObject;
            HiFriend.transform.parent = this.transform.Find("BigMenu_Canvas").transform;
            HiFriend.transform.localScale = new Vector3(1f, 1f, 1f);
            HiFriend.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);

            HiFriend.GetComponent<Canvas>().overrideSorting = true;
            HiFriend.GetComponent<Canvas>().sortingOrder = 200;
        }
    }

    private void DestroyHiFriend()
    {
        if (HiFriend != null)
        {
            Destroy(HiFriend);
            HiFriend = null;
        }
    }

    /// <summary>
    /// Battle action pauses only when the panel is newly created, which pairs with the resume in
    /// DestroySuperBossInfo.
    /// </summary>
    private void BuildSuperBossInfo()
    {
        if (SuperBossInfo == null)
        {
            BattleManager.GetInstance().PauseAllAction(false);
            SuperBossInfo = Instantiate(Resources.Load("MelsatixPrefab/SuperBossInfo")) as GameObject;
            SuperBossInfo.transform.parent = this.gameObject.transform;
            SuperBossInfo.GetComponent<SuperBossInfoScript>().Opening();
        }
    }

    private void DestroySuperBossInfo()
    {
        if (SuperBossInfo != null)
        {
            Destroy(SuperBossInfo);
            SuperBossInfo = null;
            // The action paused when the panel was built goes on again.
            BattleManager.GetInstance().ResumeAllAction();
        }
    }


    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so callers get null before Awake or after
    /// destruction.
    /// </summary>
    private static BigUIScript instance;
	public static BigUIScript GetInstance(){
		return instance;
	}

    public GameObject GetOopartMenu()
    {
        return OopartsMenu_link;
    }

    void OnDestroy()
    {
        instance = null;
    }

    private int test = 0;


    /// <summary>
    /// Reverses OnClickBase: restores overlays and panels and lets the treasure room play its exit.
    /// The room and its UI are deactivated 0.7 s later so that exit can finish, and then battle
    /// resumes and the skill red dot is checked again.
    /// </summary>
    public void OnClickReturnToBattle()
    {
        if (!isSwitchedToBase) return;
        isSwitchedToBase = false;

        IntroManager.GetInstance().OnClickTreasureRoom(false);
        ShowAllOverlayUI();
        ShowAllPanel();
        TreasureRoomScript.GetInstance().ExitOut();
        StaticHelper.DispatchAfter(this, () =>
        {
            treasureRoomUI.SetActive(false);
            treasureRoom.SetActive(false);
            
        }, 0.7f);

        battleManager.ResumeAllAction();

        SoundFXManager.GetInstance().PlayCollectItemOrMenu();

        SmallUIScript.GetInstance().CheckSkillRedDot();
    }

    /// <summary>
    /// Enters the treasure room once per visit. CallOutRoom closes any page, pauses battle and
    /// shows the room, and then the room UI is turned on.
    /// </summary>
    public void OnClickBase()
    {
        if (isSwitchedToBase) return;
        isSwitchedToBase = true;

        IntroManager.GetInstance().OnClickTreasureRoom(true);

        CallOutRoom();
        HideAllOverlayUI();
        HideAllPanel();

        treasureRoomUI.SetActive(true);

        SoundFXManager.GetInstance().PlaySwitchPage();
    }

    

    //-----treasure room----
    public bool getIsTreasureRoomExpand()
    {
        return isTreasureRoomExpand;
    }

    public void OnClickExpandButton()
    {
    }

    /// <summary>
    /// Closes any open page first without the cancel sound, so the room never opens over a menu.
    /// </summary>
    private void CallOutRoom()
    {
        UiCenter("None", false);
        HideAllOverlayUI();
        HideAllPanel();

        battleManager.PauseAllAction();

        isTreasureRoomExpand = false;
        treasureRoom.SetActive(true);


        TreasureRoomScript.GetInstance().ShowUp();

    }
    public bool IsTreasureRoomExpanded()
    {
        return isTreasureRoomExpand;
    }

    //---- treasure room end

    public void RefreshAttackLabel()
    {
      
        // Writes the total hero damage to heroAttackLabel and the main hero damage to dmgLabel,
        // both through the singleton instance.
        double _attack = FormulaUtils.GetTotalDamageFromHeros();
        GetInstance().heroAttackLabel.AssignValue(_attack);

        _attack = FormulaUtils.GetTotalDamageFromMainHero();
        GetInstance().dmgLabel.AssignValue(_attack);


    }

    /// <summary>
    /// The flag is kept even when a page is open, so KillPage shows the button once the player
    /// returns to the main screen.
    /// </summary>
    public void ShowTournamentButtons()
    {
        isTouranmentActivated = true;
        if (CurrrentUI == "None")
        {
            tournamentButton.SetActive(true);
        }
    }
    public void HideTournamentButtons()
    {
        isTouranmentActivated = false;
        tournamentButton.SetActive(false);
    }

    /// <summary>
    /// Stopping before Play restarts the effect from its beginning if it was already running.
    /// </summary>
    public void ShowTournamentBonus()
    {
        tournamentReadyPE.gameObject.SetActive(true);
        tournamentReadyPE.Stop();
        tournamentReadyPE.Play();
    }

    public void HideTournamentBonus()
    {
        tournamentReadyPE.gameObject.SetActive(false);

    }

    /// <summary>
    /// Closes any page so the ready icon is visible right away on the main screen.
    /// </summary>
    public void ShowTournamentReady()
    {
        isTournamentReadyActivated = true;

        GetInstance().UiCenter("None", false);
        tournamentReadyIcon.SetActive(true);
    }

    public void HideTournamentReady()
    {
        isTournamentReadyActivated = false;

        tournamentReadyIcon.SetActive(false);
    }

    /// <summary>
    /// The first enable closes any open page so the button shows at once. A repeated enable shows
    /// it only if no page is open, and otherwise leaves it to KillPage.
    /// </summary>
    public void EnableTimeTravel()
    {
        if (!isTimeTravelActivated)
        {
            BigUIScript.GetInstance().UiCenter("None", false);
            isTimeTravelActivated = true;

            timeTravelButton.SetActive(true);
        }
        else
        {
            isTimeTravelActivated = true;
            if (CurrrentUI == "None")
            {
                timeTravelButton.SetActive(true);
            }
        }

       
    }

    public void DisableTimeTravelButton()
    {
        isTimeTravelActivated = false;

        timeTravelButton.SetActive(false);
    }

    /// <summary>
    /// Stops the reborn intro, stretches timeTravelEffect's y scale from 0 to 2.2 over 0.4 s, and
    /// opens the reborn box.
    /// </summary>
    public void ActivateTimeTravel()
    {
        IntroManager.GetInstance().StopRebornIntro();

        SoundFXManager.GetInstance().PlaySwitchPage();
        SoundFXManager.GetInstance().SwitchToTimeTravel();
        timeTravelEffect.SetActive(true);
        LeanTween.scaleY(timeTravelEffect, 2.2f, 0.4f).setEase(LeanTweenType.easeOutCubic).setFrom(0f);
        PopUpBoardScript.CallRebornBox();
    }

    /// <summary>
    /// Counts one more time travel, resets data for the reboot with coins set to 0, starts the next
    /// mission and closes any page. The effect grows to y scale 13, is replaced by a white overlay
    /// that fades to transparent over 1 s, and only after that fade does the reward notice for
    /// actualValue play.
    /// </summary>
    public void DecideTimeTravel(ObscuredDouble actualValue)
    {
        
        SoundFXManager.GetInstance().PlayTimeTravelZoom();
        DataObject.UserSetting userSetting = StaticDataManager.getUserSettingMapItem((int)EnumUserSetting.TIME_TRAVEL_COUNT);
        StaticDataManager.setUserSettingMapValue((int)EnumUserSetting.TIME_TRAVEL_COUNT, userSetting.getItemValue() + 1);

        BattleManager.GetInstance().HideCurrentEnemy();
        StaticDataManager.ResetDataForReBoot();
        StaticDataManager.getInstance().UpdateCoinsValue(0);
        GetInstance().RefreshAttackLabel();


        MissionBoard.GetInstance().RunNextMission(stateChange : true);
        GetInstance().UiCenter("None", false);

        HideTimeTravel();

        LeanTween.scaleY(timeTravelEffect, 13f, 0.4f).setOnComplete(() => { 
            timeWhiteEffect.SetActive(true);
            timeWhiteEffect.GetComponent<Image>().color = Color.white;
            timeTravelEffect.SetActive(false);
            LeanTween.alpha(timeWhiteEffect.GetComponent<RectTransform>(), 0f, 1f).setOnComplete(() => {
                timeWhiteEffect.gameObject.SetActive(false);
                ScreenRewardNotice.GetInstance().PlayNotice(actualValue);
            });
        });
    }

    /// <summary>
    /// Also counts one time travel, but skips the data reset and shows the reward notice at once.
    /// </summary>
    public void SkipTimeTravel(ObscuredDouble actualValue)
    {
        DataObject.UserSetting userSetting = StaticDataManager.getUserSettingMapItem((int)EnumUserSetting.TIME_TRAVEL_COUNT);
        StaticDataManager.setUserSettingMapValue((int)EnumUserSetting.TIME_TRAVEL_COUNT, userSetting.getItemValue() + 1);

        ScreenRewardNotice.GetInstance().PlayNotice(actualValue);
        HideTimeTravel();
    }

    /// <summary>
    /// Shrinks the effect to y scale 0 over 0.4 s, then deactivates it and switches the sound back
    /// to battle.
    /// </summary>
    public void HideTimeTravel()
    {
        LeanTween.scaleY(timeTravelEffect, 0f, 0.4f).setOnComplete(() => {
            timeTravelEffect.SetActive(false);

            SoundFXManager.GetInstance().SwitchBackToBattle();
        });
    }

    /// <summary>
    /// Clears both the flag and the stored setting, so OnReady will not bring the button back on
    /// the next start, then opens the theater.
    /// </summary>
    public void PressMovieClip()
    {
        movieClipButton.SetActive(false);
        isMovieClipActivated = false;

        StaticDataManager.setUserSettingMapValue((int)EnumUserSetting.MOVIECLIP_AVAILABLE, 0);

        PopUpBoardScript.CallTheater();
    }

    /// <summary>
    /// Stores 1 in the setting so OnReady restores the button after a restart, and closes any open
    /// page so the button is visible.
    /// </summary>
    public void OnEnableMovieClip()
    {
        isMovieClipActivated = true;
        BigUIScript.GetInstance().UiCenter("None", false);
        movieClipButton.SetActive(true);
        StaticDataManager.setUserSettingMapValue((int)EnumUserSetting.MOVIECLIP_AVAILABLE, 1);
    }

    /// <summary>
    /// Does nothing while IsDiamondMoved is true; BuildPage calls MoveDiamond for the achievement
    /// and monster collection pages. Otherwise it opens the diamond shop and pauses battle action.
    /// </summary>
    public void OnClickPlusDiamond()
    {
        if (!sus.IsDiamondMoved())
        {
            SoundFXManager.GetInstance().PlaySwitchPage();
            PopUpBoardScript.CallPopShop((int)ShopItem.ProductSaveGroup.Diamond);
            BattleManager.GetInstance().PauseAllAction(false);
        }
    }

    /// <summary>
    /// Same guard as OnClickPlusDiamond, but opens the coin group of the shop.
    /// </summary>
    public void OnClickPlusCoin()
    {
        if (!sus.IsDiamondMoved())
        {
            SoundFXManager.GetInstance().PlaySwitchPage();

            PopUpBoardScript.CallPopShop((int)ShopItem.ProductSaveGroup.Coin);
            BattleManager.GetInstance().PauseAllAction(false);
        }
    }

    public void GoToDevil()
    {
        MissionBoard.GetInstance().OnTapChallengeDevil();
    }

    /// <summary>
    /// Passes the current pointer position to the main hero's click handler.
    /// </summary>
    public void OnTapAttack()
    {
        BattleManager.GetInstance().GetMainHero().OnBattleClick(Input.mousePosition);
    }

    #region achievement
    private static Dictionary<string, int> acg;
    private static Dictionary<string, int> ach;
    


    #endregion
}

/*
 * Boots the game and then drives mission and wave changes. It loads a chain of static databases,
 * then either starts play from a locally saved profile or shows a welcome page. Once play starts
 * it recomputes hero stats and costs, notifies the registered ready listeners once, and hands
 * control to the mission board. Each mission change sets the game mode, generates the mission's
 * enemy inventory and loads a background whose callback runs the next wave. The current and
 * previous modes are fields read when the asynchronous callbacks run, so their values at that
 * moment decide which branch a wave takes.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using AssemblyCSharp;
using DataObject;

/// <summary>
/// The singleton is set in Awake, so GetInstance returns null before that. The ready listener sets
/// are static and outlive any one instance.
/// </summary>
public class MissionManager : MonoBehaviour {

	/// <summary>
	/// Receives an enemy model once it has been created and filled in. GenerateEnemyModel invokes
	/// it only on success.
	/// </summary>
	public delegate void FollowUpAction(EnemyModel enemy);
	/// <summary>
	/// Invoked after a background finishes loading, and starts the wave for the new mission.
	/// </summary>
	public delegate void FollowUpVoidAction();

	private GameStartUpManager gsm;
	private HeroHelperManager heroManager;
	public BigUIScript bigUI;
	private BattleManager battleManager;
	private EnemyModelManager enemyModelManager;

	public const string VERSION = "ver 1.0.9";
	public const string MISSION_ID_KEY = "MISSION_ID_KEY";

	/// <summary>
	/// Mode ids are stored in gameMode and compared with ==. Any other value matches none of the
	/// branches below.
	/// </summary>
	public const int GameMode_normal = 0;
	public const int GameMode_element = 1;
	public const int GameMode_multiPlayer = 2;
	public const int GameMode_crush = 3;
	public const int GameMode_Boss = 4;
	public const int GameMode_BounsGlassBox = 5;
	public const int GameMode_LimitedTime = 6;

	/// <summary>
	/// previousGameMode is updated only in ProcessToNextMission. The RunNextMission_ methods
	/// overwrite gameMode directly, so the previous mode still reflects the last mode set through
	/// ProcessToNextMission.
	/// </summary>
	private int gameMode;
	private int previousGameMode;

	private int elementMissionID;
	private int elementMission_Difficuty;
	/// <summary>
	/// Filled by the element and multiplayer entry points. Multiplayer mode also reads it in
	/// GenerateEnemyModel to look up its gift table.
	/// </summary>
	private DataObject.MissionSet elementMissionSet;
	private static MissionManager instance;

	/// <summary>
	/// Set to 1 when ordinary enemies are generated ahead of a boss, and back to 0 in GoToBossNow.
	/// </summary>
	private ObscuredInt switchBeforeBossMode = 0;
	private ObscuredDouble retreatMissionWave = 1;

	/// <summary>
	/// Taken from the element type of main hero key 1 in StartMission2. It stays at its previous
	/// value if that lookup throws.
	/// </summary>
	public static int genderReference = 0;
	/// <summary>
	/// HashSets mean a listener subscribed twice is notified once. Both sets are cleared after
	/// StartMission2 notifies them, so later subscribers are not called unless StartMission2 runs
	/// again.
	/// </summary>
	public static HashSet<IReadyListener> startGameListener = new HashSet<IReadyListener> ();
	public static HashSet<IPostReadyListener> postReadyListener = new HashSet<IPostReadyListener> ();

	public static void SubscribeStartGame(IReadyListener listener)
	{
		startGameListener.Add (listener);
	}

    public static void SubscribePostStartGame(IPostReadyListener listener)
    {
        postReadyListener.Add(listener);
    }

	public static MissionManager GetInstance()
	{
		return instance;
	}
		
		
	/// <summary>
	/// The instance must be set here, before any Start, so that other objects can reach it.
	/// GameObject.Find returns null if no CharacterHelpers object exists, and then GetComponent
	/// throws.
	/// </summary>
	void Awake()
	{
		instance = this;

		if (Application.platform == RuntimePlatform.Android || 
			Application.platform == RuntimePlatform.IPhonePlayer) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
		heroManager = GameObject.Find ("CharacterHelpers").GetComponent<HeroHelperManager> ();

		GameText.getInstance().initDatabase(this, null);
	}

	/// <summary>
	/// Errors during startup are logged and also sent to the server instead of stopping the scene.
	/// </summary>
	void Start () {
        try
        {
            StartMission();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
            StaticHelper.SendErrorMessageToServer(ex.ToString());
        }
    }

    /// <summary>
    /// Hero data loads first. Mission and achievement databases are started next with empty
    /// callbacks, so nothing here waits on them. Time zone, tournament gift and enemy databases
    /// load strictly in sequence, and the profile is read only after the enemy database reports
    /// back.
    /// </summary>
    private void StartMission ()
    {
        HeroCharacterDatabase.getInstatnce().initDatabase(this, delegate
        {
            MissionDatabase.getInstance().initDatabase(this, delegate
            {
            });
            AchievementDatabase.getInstatnce().initDatabase(this, delegate
            {
            });
            TimeZoneCountryDatabase.getInstatnce().initDatabase(this, delegate{
                TournamentGiftDatabase.getInstatnce().initDatabase(this, delegate{
                    EnemyDatabase.getInstance().initDatabase(this, delegate
                    {	
                        try
                        {
                            // A profile found locally starts play at once. Otherwise only the
                            // welcome page is created, and this chain does not call StartMission2.
                            if (StaticDataManager.LoadGameProfile_Locally())
                            {
                                StartMission2();
                            }
                            else
                            {
                                GameObject welPage =  Instantiate(Resources.Load ("MelsatixPrefab/WelcomePage_Canvas")) as GameObject;
                            }
                        }
                        catch (Exception ex)
                        {
                            Debug.LogError(ex.ToString());
                            StaticHelper.SendErrorMessageToServer(ex.ToString());
                        }
                    });
                });
            });
        });
    }

	/// <summary>
	/// Runs after all required databases exist. It wires up the battle and enemy managers,
	/// recomputes derived hero values, fires the listeners, refreshes the currency displays and
	/// finally asks the mission board for the first mission.
	/// </summary>
	public void StartMission2()
	{
		SoundFXManager.GetInstance ().PlayMusicIfNeed ();
        bigUI.gameObject.SetActive(true);
		this.battleManager = BattleManager.GetInstance ();
		this.battleManager.RegisterMissionManager (this);

		this.enemyModelManager = EnemyModelManager.GetInstance ();

        // Each formula step has its own try block, so a failure in one still lets the rest run. A
        // treasure failure is only logged and not sent to the server.
        try
        {
            FormulaUtils.ReCalculateHeroAbilityMap();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
            StaticHelper.SendErrorMessageToServer(ex.ToString());
        }

        try
        {
            FormulaUtils.RefreshAllHeroCost(StaticDataManager.getInstance ().GetGameProfile (), true);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
            StaticHelper.SendErrorMessageToServer(ex.ToString());
        }

        try
        {
            FormulaUtils.RefreshMainHero(StaticDataManager.getInstance ().GetGameProfile (), true);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
            StaticHelper.SendErrorMessageToServer(ex.ToString());
        }

        try
        {
            FormulaUtils.RefreshAllTreasure(StaticDataManager.getInstance().GetGameProfile());
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }


		// Every OnReady call finishes before any OnPostReady call. An exception from one listener
		// is reported and the loop moves on to the next.
		foreach (IReadyListener listener in startGameListener)
		{
            try
            {
                listener.OnReady();
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.ToString());
                StaticHelper.SendErrorMessageToServer(ex.ToString());
            }
		}
		startGameListener.Clear ();

        foreach (IPostReadyListener listener in postReadyListener)
        {
            try
            {
                listener.OnPostReady();
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.ToString());
                StaticHelper.SendErrorMessageToServer(ex.ToString());
            }
        }
        postReadyListener.Clear();

        GameProfile gp = StaticDataManager.getInstance ().GetGameProfile ();
		ObscuredDouble missionId = gp.getUserCurrentMissionId ();

		StaticDataManager.getInstance ().RefreshAllCoinsValue ();
		StaticDataManager.getInstance ().RefreshAllDiamondsValue ();

        try
        {
            // Any failure, such as a missing key 1, is swallowed and leaves genderReference
            // unchanged.
            genderReference = gp.getMainHeroMap()[1].getElementType();
        } catch (Exception) { }

		// The master update starts before the first mission is requested, so battle updates are
		// already running when the first wave begins.
		BattleManager.GetInstance().StartMasterUpdate();
        MissionBoard.GetInstance().RunNextMission(true);
	}

	/// <summary>
	/// Records the outgoing mode, plays the notice that matches the new mode and regenerates
	/// enemies and background. The callback chooses whether a wave starts.
	/// </summary>
	public void ProcessToNextMission(int _gameMode, bool isStart)
	{
		previousGameMode = this.gameMode;
		this.gameMode = _gameMode;

		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();

		if (this.gameMode == MissionManager.GameMode_crush 
			|| this.gameMode == MissionManager.GameMode_BounsGlassBox) {
			BonusMissionNotice.GetInstance ().PlayBonusMissionNotice ();
		}

        if (this.gameMode == MissionManager.GameMode_Boss)
        {
            // Sandbox boss missions enter boss mode without the challenge banner and voice.
            if (MissionBoard.GetInstance().GetCurrentMissionType() != MissionType.SANDBOX_BOSS)
            {
                BonusMissionNotice.GetInstance().PlayBossChallenge();
                SoundFXManager.GetInstance().Play_Challenge_Voice();
            }
		}

		if (this.gameMode == MissionManager.GameMode_LimitedTime) {
			BonusMissionNotice.GetInstance ().PlayTimeModeChallenge ();
			SoundFXManager.GetInstance ().PlayTimeModeChallenge ();
		}

		if (this.gameMode == MissionManager.GameMode_BounsGlassBox) {
			BonusMissionNotice.GetInstance ().PlayBonusMissionNotice ();

			SoundFXManager.GetInstance ().PlayLetsGo ();
		}


		// Leaving multiplayer closes its UI before the next mission loads.
		if (this.previousGameMode == MissionManager.GameMode_multiPlayer) {
			bigUI.QuitMultiPlayer ();
		}

		// When isStart is true, the first wave is built fresh and heroes with a level above 0
		// appear after a delay of 1. Otherwise a wave starts only if the new or previous mode is
		// special. For example, normal to normal with isStart false starts no wave here, and the
		// wave is expected to come from RunNextWave.
		GenerateNextMissionBackgroundAndEnemy (this.gameMode, 
			delegate() {
				if (isStart) {
					this.RunNextWave (true);
					StaticHelper.DispatchAfter (this, delegate() {
						if (isStart) {
							foreach (GameCharacter c in profile.getUserHeroMap().Values) {
								if (c.getLevel() > 0) {
									heroManager.ShowUpHero (c);
								}
							}
						}
					}, 1);
				} else if (this.gameMode == MissionManager.GameMode_crush 
					|| this.gameMode == MissionManager.GameMode_BounsGlassBox
					|| this.gameMode == MissionManager.GameMode_LimitedTime
					|| this.gameMode == MissionManager.GameMode_Boss
					|| this.previousGameMode == MissionManager.GameMode_BounsGlassBox
					|| this.previousGameMode == MissionManager.GameMode_crush
					|| this.previousGameMode == MissionManager.GameMode_Boss
					|| this.previousGameMode == MissionManager.GameMode_multiPlayer
					|| this.previousGameMode == MissionManager.GameMode_LimitedTime) {
				this.RunNextWave (false);
			}
			
		});

		// Crush mode hides the main enemy HP bar, and every other mode shows it.
		if (_gameMode == MissionManager.GameMode_crush) {
			BattleManager.GetInstance ().GetMainEnemyHPBar ().gameObject.SetActive (false);
		} else {
			BattleManager.GetInstance ().GetMainEnemyHPBar ().gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Both branches call GenerateMission with the current mission id, the given mode and 0. The
	/// background fades in with a switch unless the previous mode was multiplayer or element.
	/// </summary>
	public void GenerateNextMissionBackgroundAndEnemy(int gameMode, FollowUpVoidAction action)
	{
		ObscuredDouble missionId = StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId ();

		if (gameMode == MissionManager.GameMode_normal) {
			EnemyInventory.GetInstance ().GenerateMission (missionId, MissionManager.GameMode_normal, 
				0);
		} else {
			EnemyInventory.GetInstance ().GenerateMission(missionId, gameMode, 
				0);
		}

		bool isSwitch = true;

		if (this.previousGameMode == MissionManager.GameMode_multiPlayer
		   || this.previousGameMode == MissionManager.GameMode_element) {
			isSwitch = false;
		}
		
		GetComponent<BackgroundManager> ().LoadBackground (missionId, delegate() {
			action();
		}, isSwitch);

	}

    /// <summary>
    /// The background id cycles through 5 to 50 in steps of 5 for positive ids. For example,
    /// missionID 23 gives (22 % 10 + 1) * 5 = 15, and missionID 10 gives 50.
    /// </summary>
    public void RunNextMission_BonusGlassBox(int missionID)
    {
        battleManager.SwitchGameMode_DisapperExistEnemy();
        this.gameMode = MissionManager.GameMode_BounsGlassBox;

        EnemyInventory.GetInstance().GenerateMission(missionID, MissionManager.GameMode_BounsGlassBox, 1);
        GetComponent<BackgroundManager>().LoadBackground(((missionID - 1) % 10 + 1) * 5, delegate()
        {
            RunNextWave(true);
            
        }, false);
    }

	/// <summary>
	/// Enemies are generated from the set's rank times 150 instead of the player's mission id. For
	/// example, rank "3" gives 450. double.Parse throws if the rank is not numeric.
	/// </summary>
	public void RunNextMission_Multiplayer(int missionID)
	{
		elementMissionSet = new DataObject.MissionSet ();
		elementMissionSet = MultiPlayerMissionDatabase.getInstatnce ().getMissionTable ()
			[missionID];

		battleManager.SwitchGameMode_DisapperExistEnemy ();
		this.gameMode = MissionManager.GameMode_multiPlayer;

		EnemyInventory.GetInstance().GenerateMission(double.Parse(elementMissionSet.getMissionRank()) * 150, MissionManager.GameMode_multiPlayer, 1);
		BonusMissionNotice.GetInstance ().PlayEnterMultipleBossModel ();
		GetComponent<BackgroundManager>().LoadBackground(((missionID - 1) % 10 + 1) * 5, delegate()
		{
			RunNextWave (true);

		}, false);
	}

	/// <summary>
	/// Stores the element mission's id and difficulty for use in GenerateEnemyModel. It then reads
	/// the mission's event from the profile, starts the mission on the board and refreshes the
	/// mission displays before loading the background.
	/// </summary>
	public void RunNextMission_ElementMission(int missionID, int unlockRequirement, DataObject.MissionSet _elementMissionSet)
	{
		elementMissionSet = new DataObject.MissionSet ();
		elementMissionSet = _elementMissionSet;

		battleManager.SwitchGameMode_DisapperExistEnemy ();
		this.gameMode = MissionManager.GameMode_element;

		this.elementMissionID = missionID;
		this.elementMission_Difficuty = unlockRequirement;
		GameEvent currentEvent = StaticDataManager.getInstance ().GetGameProfile ().getUserEventMissionMap () [missionID];
		MissionBoard.GetInstance().RunElementMission(missionID, currentEvent);
		StaticDataManager.getInstance ().RefreshAllMissionValue ();
		StaticDataManager.getInstance ().RefreshAllMissionWaveValue ();
		BonusMissionNotice.GetInstance ().PlayEnterElementMission ();
		GetComponent<BackgroundManager>().LoadBackground(((missionID - 1) % 10 + 1) * 5, delegate()
		{
			RunNextWave (true);

		}, false);
	}

	/// <summary>
	/// Drops the current enemy, restores the boss to its next phase and runs a wave with isStarted
	/// false.
	/// </summary>
	public void GoToBossNow()
	{
		switchBeforeBossMode = 0;
		battleManager.RemoveCurrentEnemy (false);
		battleManager.RestoreBossToNextPhase ();
		RunNextWave (false);
	}

	/// <summary>
	/// Regenerates the normal-mode inventory for the current mission, so ordinary enemies come up
	/// before the boss.
	/// </summary>
	public void GenerateEnemyBeforeBoss()
	{
		switchBeforeBossMode = 1;
		ObscuredDouble missionId = StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId ();
		EnemyInventory.GetInstance ().GenerateMission (missionId, MissionManager.GameMode_normal, 
			0);
		battleManager.RemoveCurrentEnemy (true);
		battleManager.RestoreEnemyToNextPhase ();
		RunNextWave (false);
	}

    public void RunNextWave()
    {
        RunNextWave(false);
    }

    /// <summary>
    /// There are three paths. A started wave builds a fresh enemy, hides any main boss and sets it
    /// as the current enemy. Special current or previous modes build an enemy, queue it as the next
    /// enemy and swap it in. Any other case swaps in the enemy prefetched during the previous call.
    /// </summary>
    public void RunNextWave(bool isStarted)
    {
        ObscuredDouble missionId = StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId();

        bool isBoss = false;
        if (gameMode == MissionManager.GameMode_Boss)
        {
            isBoss = true;
        }

        if (isStarted)
        {
            GenerateEnemyModel(isBoss, missionId, delegate (EnemyModel nextEnemy)
            {
                if (BattleManager.GetInstance().GetMainBoss() != null)
                {
                    BattleManager.GetInstance().GetMainBoss().gameObject.SetActive(false);
                }
                this.battleManager.InitCurrentEnemy(nextEnemy);
                this.battleManager.StartNextWave();
            });
        }else if(gameMode == MissionManager.GameMode_crush
            || this.previousGameMode == MissionManager.GameMode_crush
            || this.gameMode == MissionManager.GameMode_Boss
            || this.previousGameMode == MissionManager.GameMode_Boss
            || this.previousGameMode == MissionManager.GameMode_multiPlayer
            || this.previousGameMode == MissionManager.GameMode_element
            || this.gameMode == MissionManager.GameMode_LimitedTime
            || this.previousGameMode == MissionManager.GameMode_LimitedTime
            || this.gameMode == MissionManager.GameMode_BounsGlassBox
            || this.previousGameMode == MissionManager.GameMode_BounsGlassBox)
        {
            GenerateEnemyModel(isBoss, missionId, delegate (EnemyModel nextEnemy)
            {
                this.battleManager.InitNextEnemy(nextEnemy);
                this.battleManager.SwapNextEnemy(false);
                this.battleManager.StartNextWave();
            });

        }else
        {
            this.battleManager.SwapNextEnemy (false);
            this.battleManager.StartNextWave ();
        }

        // Prefetches the following enemy so the plain swap branch has one ready. In limited-time
        // mode two enemies are built on a non-start call: one swapped in now and one queued.
        if (gameMode == MissionManager.GameMode_normal 
        || gameMode == MissionManager.GameMode_element
		|| gameMode == MissionManager.GameMode_LimitedTime)
        {
            GenerateEnemyModel(isBoss, missionId, delegate (EnemyModel nextEnemy)
            {
            this.battleManager.InitNextEnemy(nextEnemy);
            });
        }
        if (gameMode == MissionManager.GameMode_crush)
        {
            BattleManager.GetInstance().GetMainEnemyHPBar().gameObject.SetActive(false);
        }
        else
        {
            BattleManager.GetInstance().GetMainEnemyHPBar().gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the next enemy asynchronously. HP, skin and rewards depend on the game mode, and
    /// action receives the finished model.
    /// </summary>
    private void GenerateEnemyModel(bool isBoss, ObscuredDouble missionId, FollowUpAction action)
    {
        // The enemy comes from the inventory generated for the current mission and mode.
        GameEnemy enemy = EnemyInventory.GetInstance().GetNextWave(missionId, gameMode);

        // Exceptions thrown inside the callback are caught here only if CreateEnemy invokes it
        // before returning. On any caught failure, action is never called and the caller's wave
        // does not start.
        try
        {
            enemyModelManager.CreateEnemy(enemy.getCharacterId(), delegate (EnemyModel nextEnemy)
            {
                ObscuredDouble enemyHp = 0;
                if (isBoss)
                {
                    enemyHp = FormulaUtils.CalculateBossHp(enemy, missionId);		
                }
                else
                {
                    enemyHp = FormulaUtils.CalculateEnemyHp(enemy, missionId);		
                }

                // Skin indexes are 1-based. Skin 3, for example, selects SwitchSkin(2) and album
                // 3. Enemies with a generic component keep their skin and album unchanged, and
                // enemies without a skin manager get album 1.
                if (nextEnemy.skinManager != null)
                {
                    int skinIndex = nextEnemy.skinManager.GetRandomSkinbasedOnMissionId(missionId);
                    if (nextEnemy.genericEnemy == null)
                    {
                        if (nextEnemy.meshObject == null)
                        {
                            // A missing mesh is only logged, and the skin switch is still
                            // attempted.
                            Debug.LogError(enemy.getCharacterId() + " - missed MeshObject");
                        }
                        nextEnemy.skinManager.SwitchSkin(skinIndex - 1);
                        nextEnemy.AssignAlbumId(skinIndex);
                    }
                }
                else
                {
                    nextEnemy.AssignAlbumId (1);
                }

                // Normal, boss and limited-time modes pay coins from the boss or enemy formula.
                // The limited-time flag is set from the mode after FillInData.
                if (gameMode == MissionManager.GameMode_normal 	|| 
                    gameMode == MissionManager.GameMode_Boss || 
                    gameMode == MissionManager.GameMode_LimitedTime)
                {
                    if (isBoss)
                    {
                        nextEnemy.FillInData(enemy, enemyHp, isBoss,
                            FormulaUtils.GetCoinsValueForBoss(missionId), null, gameMode, 0);
                    }
                    else
                    {
                        nextEnemy.FillInData(enemy, enemyHp, isBoss,
                            FormulaUtils.GetCoinsValueForEnemy(missionId), null, gameMode, 0);
                    }
					nextEnemy.isLimitedTime = (gameMode == MissionManager.GameMode_LimitedTime);
                }
                else if (gameMode == MissionManager.GameMode_multiPlayer)
                {
                    Dictionary<int, ObscuredDouble> giftMap = MultiPlayerMissionDatabase.getInstatnce().getMissionGiftTable(elementMissionSet.getMissionId());
                    // Multiplayer enemies are always filled as bosses and carry the mission's gift
                    // table and id.
                    nextEnemy.FillInData(enemy, enemyHp, true, giftMap, gameMode, elementMissionSet.getMissionId());
                }
                else if (gameMode == MissionManager.GameMode_element)
                {
                    // Element enemies carry no reward value here, only the element mission id.
                    nextEnemy.FillInData(enemy, enemyHp, isBoss, null, gameMode, elementMissionID);
                }
                else if (gameMode == MissionManager.GameMode_crush 
				         || gameMode == MissionManager.GameMode_BounsGlassBox)
                {
                    // Crush and glass box modes replace the computed HP with the crush box HP and
                    // never mark the enemy as a boss.
                    nextEnemy.FillInData(enemy, FormulaUtils.CalculateCrushBoxHp(missionId), false, FormulaUtils.GetCoinsValueForEnemy(missionId), null, gameMode, 20);
                }
                // Modes outside these branches skip FillInData, but the model is still passed on.
                action(nextEnemy);
            });
        }
        catch (Exception)
        {
            Debug.LogError("Error enemy -- " + enemy.getCharacterId());
        }
    }

	/// <summary>
	/// Returns the current mode, converted from the stored int.
	/// </summary>
	public ObscuredInt GetGameMode()
	{
		return gameMode;
	}
}

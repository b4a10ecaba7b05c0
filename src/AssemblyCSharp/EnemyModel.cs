/*
 * Runs one enemy on screen from setup to defeat. FillInData must come first: it sets the name, hp,
 * time limit and, depending on game mode, a coin reward, a gift map or crush boxes, then rolls for
 * special cubes. Init then captures shaders once, resets materials, fills the hp bar, starts Idle,
 * shows the object and reports whether an element drop is available. GetDamage plays a hit
 * animation and a rim flash that Update fades, or it hands the hit to CrushItemModel. RunKO acts
 * only once per Init: it records kill stats, picks a tool drop, fades the mesh, pays rewards,
 * disables the object and runs the caller's next action.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace AssemblyCSharp
{
    public class EnemyModel : MonoBehaviour
    {
        public GameObject damageParticle_ref;
        private GameObject damageParticle_clone;
        public GameObject smallDownParticle_ref;
        private GameObject smallDownParticle_clone;
        private Shader normal_Shader;
        private Shader trans_Shader;
        private Shader damage_Shader;
        /// <summary>
        /// Rim colour sent to the shader's _RimColor. DamageFlash sets its alpha to 1 and Update
        /// lowers it again.
        /// </summary>
        private Color flashEmissionColor = new Color(1f, 1f, 1f, 0f);

        private Color normalColor = new Color(1f, 1f, 1f, 1f);
        private float fixedFlashTime = 1f;
        public GameObject meshObject;
        private CrushItemModel crushModel;
        /// <summary>
        /// Value and count of coins that RunKO emits in the coin modes. FillInData recomputes both
        /// from the enemy's size and whether it is a boss.
        /// </summary>
        private ObscuredDouble coinsGainPerCoin = 1.0121;
        private ObscuredInt coinsGainNumber = 8;
        private Dictionary<int, ObscuredDouble> elementMissionGiftMap = new Dictionary<int, ObscuredDouble>();
        private float shininess;
        /// <summary>
        /// Holds the GAME_MODE as an int. StartLoading and RunKO branch on it after FillInData has
        /// stored it.
        /// </summary>
        private ObscuredInt inGameMode = 0;
        /// <summary>
        /// Countdown that drives the rim fade in Update. It starts at 1 and loses 0.1 per frame, so
        /// a flash lasts about ten frames.
        /// </summary>
        private float rimFlashAlpha;
        private string Get_Damage = "Get_Damage";
        private string Attack_Key = "Attack";
        /// <summary>
        /// Set true by StartLoading and cleared by the first RunKO, so later RunKO calls on the
        /// same enemy do nothing.
        /// </summary>
        private bool isNotKO;
        public bool isBoss;
        public bool isLimitedTime;
        /// <summary>
        /// Built as colour code × 1000 + enemy id by AssignAlbumId.
        /// </summary>
        private ObscuredInt albumId = 0;
        private ObscuredInt enemyId = 0;
        private string enemyName = string.Empty;
        private ObscuredDouble enemyHp = 0.0;
        private Animator anim;
        public GameObject attackCenterPoint;
        public EnemySkinManager skinManager;
        public Renderer[] otherSkins;
        public GenericEnemyManager genericEnemy;
        public bool skipSize;
        public bool useBumpDiffuse;
        public float originalSize;
        private Vector3 originalPosition;
        private ObscuredDouble chanceToDropRare = 0.0;
        private ObscuredDouble baseTime = 0.0;
        /// <summary>
        /// Filled from the enemy data's attack chance. StartLoading uses it as the uniform scale of
        /// a boss in Pick_Spheniscidae missions.
        /// </summary>
        private ObscuredDouble superScale = 0.0;
        private ObscuredInt jobClassType = 0;
        private GameObject HpBar;
        /// <summary>
        /// 1 in the special and golden cube modes. Damage and KO are then passed to CrushItemModel.
        /// </summary>
        private ObscuredInt crushObject = 0;
        private ObscuredInt processingMissionID = 0;
        /// <summary>
        /// 2 means an element or material drop is available for this enemy. Init returns true only
        /// in that case.
        /// </summary>
        private ObscuredInt elementAvailability = 1;
        /// <summary>
        /// Makes PreInit run only once, on the first StartLoading.
        /// </summary>
        private bool isStarted;
        /// <summary>
        /// Number of special cubes emitted on KO. GenerateCubeEnemy sets it and RunKO clears it
        /// after emitting.
        /// </summary>
        private ObscuredDouble noOfCubeOwn = 0.0;
        private void PreInit()
        {
            isStarted = true;
            // A size of 0 means none was set in the inspector, so the current x scale is used.
            if (originalSize == 0.0f)
            {
                originalSize = transform.localScale.x;
            }

            // Both branches read the same shader, but only the non-bump branch checks meshObject
            // and its Renderer first.
            if (!useBumpDiffuse)
            {
                if (meshObject == null ||
                    meshObject.GetComponent<Renderer>() == null)
                {
                    throw new Exception(name +
                                        " - no meshobject or meshobject render!!!");
                }

                normal_Shader =
                    meshObject.GetComponent<Renderer>().material.shader;
            }
            else
            {
                normal_Shader =
                    meshObject.GetComponent<Renderer>().material.shader;
            }

            // Transparent shader swapped in when the enemy fades out on KO or on a mode switch.
            trans_Shader = Shader.Find("Legacy Shaders/Transparent/Diffuse");
        }

        public void FillInData(DataObject.GameEnemy enemyData,
            ObscuredDouble calculatedHp, bool _isBoss,
            ObscuredDouble _coinsValue)
        {
            // Coin-mode form: no gift map, game mode 0, and one box.
            FillInData(enemyData, calculatedHp, _isBoss, _coinsValue, null, 0,
                1);
        }

        public void FillInData(DataObject.GameEnemy enemyData,
            ObscuredDouble calculatedHp, bool _isBoss,
            Dictionary<int, ObscuredDouble> _giftMap, int gameMode,
            ObscuredInt missionID)
        {
            // Stored before the main overload runs, because RunKO passes it to UpdateElementEvent
            // in element mode.
            processingMissionID = missionID;
            FillInData(enemyData, calculatedHp, _isBoss, 1, _giftMap,
                gameMode, 1);
        }

        public void FillInData(DataObject.GameEnemy enemyData,
            ObscuredDouble calculatedHp, bool _isBoss,
            ObscuredDouble _Value,
            Dictionary<int, ObscuredDouble> _giftMap, int gameMode,
            ObscuredInt numberOfBox)
        {
            // Character ids are 1-based, so id 1 reads Enemy_Name[0].
            enemyName = GameText.getInstance()
                .Enemy_Name[enemyData.getCharacterId() - 1];
            // A missing name falls back to the langMap entry 4200035, and then to an empty string,
            // so later StartsWith calls have a string to work on.
            if (enemyName == null)
            {
                if (GameText.getInstance().langMap.ContainsKey(4200035))
                {
                    enemyName = GameText.getInstance().langMap[4200035];
                }

                if (enemyName == null)
                {
                    enemyName = string.Empty;
                }
            }

            isLimitedTime = false;
            isBoss = _isBoss;
            enemyHp = calculatedHp;
            superScale = enemyData.getAttackChance();
            chanceToDropRare = enemyData.getDropRareChance();
            jobClassType = enemyData.getJobClassType();
            inGameMode = gameMode; // get data from gameMode to reduce param
            // In infinite mode and the default case, the base time is never below 45.1122. In boss
            // timing it is 60 × the mission requirement ÷ 5, so a requirement of 10 gives 120.
            if (gameMode == (int) GAME_MODE.GAME_INFINITE)
            {
                baseTime = Math.Max(45.1122, enemyData.getBaseTime());
            }
            else if (gameMode == (int) GAME_MODE.GAME_BOSS_TIMING)
            {
                baseTime = 60.0 *
                           MissionBoard.GetInstance()
                               .GetCurrentMissionReqValue() / 5.0;
            }
            else
            {
                baseTime = Math.Max(45.1122, enemyData.getBaseTime());
            }

            crushObject = 0;
            // Coin split. Example with a value of 100: size 1 gives 4 coins of about 76.92, size 2
            // gives 5 of about 83.33, size 3 gives 6 of about 83.33, size above 5 gives 15 of 100,
            // and any other size keeps 8 of 100.
            if (gameMode == (int) GAME_MODE.GAME_NORMAL ||
                gameMode == (int) GAME_MODE.GAME_BOSS_TIMING ||
                gameMode == (int) GAME_MODE.GAME_INFINITE)
            {
                coinsGainPerCoin = _Value;
                coinsGainNumber = 8;
                if (enemyData.getSize() == 1)
                {
                    coinsGainNumber = 4;
                    coinsGainPerCoin = (ObscuredDouble) (coinsGainPerCoin / 1.3);
                }
                else if (enemyData.getSize() == 2)
                {
                    coinsGainNumber = 5;
                    coinsGainPerCoin = (ObscuredDouble) (coinsGainPerCoin / 1.2);
                }
                else if (enemyData.getSize() == 3)
                {
                    coinsGainNumber = 6;
                    coinsGainPerCoin = (ObscuredDouble) (coinsGainPerCoin / 1.2);
                }
                else if (enemyData.getSize() > 5)
                {
                    coinsGainNumber = 15;
                }

                // if it's boss, check the boss gain mutiple
                if (_isBoss == true)
                {
                    // A boss's coin count is clamped to 10–15, so a size-1 boss goes from 4 coins
                    // to 10. Its value per coin is multiplied by the mission's boss multiple.
                    coinsGainNumber = Math.Min(Math.Max(coinsGainNumber, 10), 15);
                    ObscuredDouble bossGainMultiple = FormulaUtils.CheckBossMultiple(
                        StaticDataManager.getInstance().GetGameProfile()
                            .getUserCurrentMissionId());
                    coinsGainPerCoin = (ObscuredDouble) (coinsGainPerCoin * bossGainMultiple);
                }
            }
            else if (gameMode == (int) GAME_MODE.GAME_ELEMENT ||
                     gameMode == (int) GAME_MODE.GAME_DEEP_SEA)
            {
                elementMissionGiftMap = new Dictionary<int, ObscuredDouble>();
                // The caller's map is kept by reference, and RunKO hands out element rewards.
                elementMissionGiftMap = _giftMap;
            }
            else if (gameMode == (int) GAME_MODE.GAME_SPECIAL)
            {
                crushObject = 1;
                crushModel = gameObject.GetComponent<CrushItemModel>();
                // Crush modes split the hp across numberOfBox boxes, and damage and KO go to the
                // CrushItemModel on this object.
                crushModel.initItems(numberOfBox, calculatedHp, _Value);
            }
            else if (gameMode == (int) GAME_MODE.GAME_GOLDENCUBE)
            {
                crushObject = 1;
                crushModel = gameObject.GetComponent<CrushItemModel>();
                // Golden cube boxes get 1.2 × the hp. StartLoading therefore feeds the hp bar from
                // the crush model, not from enemyHp.
                crushModel.initItems(numberOfBox, calculatedHp * 1.2, _Value);
            }

            // Deep sea always allows an element drop. Element mode rolls an int from 1 to 99
            // against the drop chance. Every other mode resets the value to 1, so an earlier fill
            // never carries over.
            if ((int) inGameMode == (int) GAME_MODE.GAME_DEEP_SEA)
            {
                elementAvailability = 2;
            }
            else if ((int) inGameMode == (int) GAME_MODE.GAME_ELEMENT &&
                     UnityEngine.Random.Range(1, 100) <=
                     FormulaUtils.GetDropMaterialChance())
            {
                elementAvailability = 2;
            }
            else
            {
                elementAvailability = 1;
            }

            // The cube roll runs again on every fill, and it also resets the special glass icon.
            GenerateCubeEnemy();
        }

        public void GenerateCubeEnemy()
        {
            // Bosses never get cubes. Other enemies roll only when the cube ability gives more
            // than 1.
            noOfCubeOwn = 0;
            if (isBoss == false)
            {
                // Example: an ability effect of 1.15 gives 0.15. That is a 15% chance, capped at
                // 30%, tested with an int from 0 to 99.
                ObscuredDouble cubeCheckChance = (ObscuredDouble) (FormulaUtils.GetHeroSpecificAbilityEffect((int) HERO_ABILITY.CUBE_CHANCE) - 1);

                if (cubeCheckChance > 0)
                {
                    ObscuredDouble chancePercent =
                        Math.Min(30, (ObscuredDouble) (cubeCheckChance * 100));
                    if (UnityEngine.Random.Range(0, 100) < chancePercent)
                    {
                        // gain some special cube
                        noOfCubeOwn =
                            (ObscuredDouble) Math.Min(20,
                                Math.Ceiling(
                                    (1 +
                                     FormulaUtils
                                         .GetCubeDropAdditionalEffect()) *
                                    StaticDataManager.getInstance()
                                        .GetGameProfile()
                                        .getUserCurrentMissionId() / 200.0));
                        BigUIScript.GetInstance().SpecialGlassIcon
                            .SetActive(true);
                    }
                    else
                    {
                        BigUIScript.GetInstance().SpecialGlassIcon
                            .SetActive(false);
                        noOfCubeOwn = 0;
                    }
                }
                else
                {
                    BigUIScript.GetInstance().SpecialGlassIcon
                        .SetActive(false);
                    noOfCubeOwn = 0;
                }
            }
            else
            {
                BigUIScript.GetInstance().SpecialGlassIcon.SetActive(false);
                noOfCubeOwn = 0;
            }
        }

        public bool Init(float sizeId, PlayerHpBar enemyHpBar)
        {
            return StartLoading(sizeId, enemyHpBar);
        }

        private bool StartLoading(float sizeId, PlayerHpBar enemyHpBar)
        {
            if (!isStarted)
            {
                PreInit();
            }

            ApplyColor();
            // Golden cube shows the crush model's remaining hp (×1.2). Other modes show enemyHp.
            if ((int)inGameMode == (int) GAME_MODE.GAME_GOLDENCUBE)
            {
                enemyHpBar.InitHp(crushModel.getRemainHP(), enemyName, isBoss,
                    inGameMode, baseTime, jobClassType);
            }
            else
            {
                enemyHpBar.InitHp(enemyHp, enemyName, isBoss, inGameMode,
                                      baseTime, jobClassType);
            }

            // Read on every load. Enemies without an Animator skip all animation calls.
            anim = GetComponent<Animator>();

            // A failure here is only logged, so the shader reset and the rest of loading still
            // run.
            try
            {
                if (useBumpDiffuse)
                {
                    meshObject.GetComponent<Renderer>().material.color =
                        Color.white;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.ToString());
            }

            meshObject.GetComponent<Renderer>().material.shader =
                normal_Shader;

            // Objects named with "crush" or "bonusglass" get no Idle animation.
            if (gameObject.name.ToLower().Contains("crush") ||
                gameObject.name.ToLower().Contains("bonusglass"))
            {
            }
            else if (anim != null)
            {
                anim.speed = 1.0f;
                anim.Play("Idle");
            }

            isNotKO = true;

            // Only a boss in a Pick_Spheniscidae mission is rescaled, and only to a positive
            // scale. In every other case the object is simply shown.
            if ((int) MissionBoard.GetInstance().GetCurrentMissionType() ==
                (int) MISSION_TYPE.Pick_Spheniscidae &&
                isBoss == true)
            {
                float scaleNumber = (float) superScale;
                if (scaleNumber > 0)
                {
                    gameObject.transform.localScale = new Vector3(scaleNumber, scaleNumber, scaleNumber);
                }

                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(true);
            }

            return (int) elementAvailability == 2;
        }

        public void GetDamage(bool isRandomPosition, ObscuredDouble damageValue)
        {
            GetDamage(isRandomPosition, damageValue, false);
        }

        public void GetDamage(bool isRandomPosition, ObscuredDouble damageValue,
            bool isCenterBig)
        {
            // Crush objects pass the hit to the crush model with isCenterBig. The normal path
            // restarts Get_Damage at double speed, and Update sets the speed back to 1 when the
            // flash ends.
            if ((int) crushObject == 1)
            {
                crushModel.getDamage(isCenterBig);
            }
            else
            {
                try
                {
                    if (anim != null)
                    {
                        anim.speed = 2.0f;
                        anim.Play(Get_Damage, 0, 0.0f);
                    }

                    DamageFlash();
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
            }
        }

        public void PlayAttack()
        {
            if (anim != null)
            {
                anim.speed = 1.0f;
                // A zero cross-fade time switches to the attack state immediately.
                anim.CrossFade(Attack_Key, 0.0f);
            }
        }

        /// <summary>
        /// Fades out and disables without any of RunKO's statistics, drops or coins.
        /// </summary>
        public void SwitchGameMode()
        {
            meshObject.GetComponent<Renderer>().material.shader = trans_Shader;
            meshObject.GetComponent<Renderer>().material.color = Color.white;
            // The 0.5 s fade to clear matches the 0.5 s wait in DisableLater.
            LeanTween.color(meshObject, Color.clear, 0.5f);
            if (anim != null)
            {
                anim.speed = 1.3f;
                anim.Play("Die", 0);
            }

            StartCoroutine(DisableLater());
        }

        public ObscuredDouble getCrueshItemsHP()
        {
            // Returns 0 when no crush model was set up, which is the case in non-crush modes.
            if (crushModel != null)
            {
                return crushModel.getRemainHP();
            }
            else
            {
                return 0;
            }
        }

        public void RunKO(Action nextAction)
        {
            // A normal KO: stats, drops and rewards all run.
            RunKO(true, nextAction);
        }

        public void RunKO(bool hasRunNext, Action nextAction)
        {
            // isNotKO is cleared at once, so a second call during the boss delay does nothing.
            if (isNotKO)
            {
                isNotKO = false;
                if (gameObject.name.ToLower().Contains("crush") ||
                    gameObject.name.ToLower().Contains("bonusglass"))
                {
                }
                else
                {
                    if (anim != null)
                    {
                        anim.speed = 1.3f;
                    }
                }

                DamageFlash();
                // With hasRunNext false, the kill stats, tool drop, coin and element rewards and
                // the Die animation are skipped. The fade, cube emit, sound, disable and
                // nextAction still run.
                if (hasRunNext)
                {
                    StaticDataManager.getInstance().AddKilledEneny(enemyId);
                    StaticDataManager.AddDailyMissionValue((int) DAILY_MISSION.TOTAL_KILL,1);
                    if (isBoss == true)
                    {
                        StaticDataManager.addUserSettingMapValue(
                            (int) USER_STATUS_IN_SETTING.Total_boss_defeated,
                            1);
                        MissionBoard.GetInstance()
                            .OnKOBoss(); // update total ko
                        StaticDataManager.addUserSettingMapValue(
                            (int) USER_RECORD_IN_SETTING.Final_boss_defeated,
                            1);
                    }
                    else
                    {
                        StaticDataManager.addUserSettingMapValue(
                            (int) USER_STATUS_IN_SETTING.Total_enemy_defeated,
                            1);
                        MissionBoard.GetInstance()
                            .OnKOEnemy(); // update total ko
                        StaticDataManager.addUserSettingMapValue(
                            (int) USER_RECORD_IN_SETTING.Final_enemy_defeated,
                            1);
                    }

                    // check for drop mission box tool 
                    DataObject.GameProfile mGameProfile =
                        StaticDataManager.getInstance().GetGameProfile();
                    // After the first round, or past minMissionShopTab, a movie-time check takes
                    // priority and drops tool 6.
                    if ((!StaticDataManager.IsFirstRoundGame() ||
                         IntroManager.minMissionShopTab <
                         (double)mGameProfile.getUserCurrentMissionId()) &&
                        BattleManager.GetInstance().IsTimeForMovie())
                    {
                        PopUpBoardScript.CallToolsDrop(6);
                    }
                    else
                    {
                        ObscuredInt shouldDropID =
                            FormulaUtils.GetRandomDropTool(mGameProfile);
                        // Random drop ids are 1-based, so an id of 3 calls CallToolsDrop(2). Crush
                        // objects skip this and go on to the mission-type checks.
                        if ((int) shouldDropID > 0 && crushObject == 0
                        ) // do not drop when crush stuff
                        {
                            PopUpBoardScript.CallToolsDrop(
                                (int) shouldDropID - 1);
                        }
                        else if ((int) MissionBoard.GetInstance()
                                     .GetCurrentMissionType() ==
                                 (int) MISSION_TYPE.Freeze_times)
                        {
                            // The mission's own tool drops only while the setting value plus the
                            // current wave is below 3. For example, 1 + 1 = 2 still drops.
                            if (StaticDataManager.getUserSettingMapItem(
                                    (int) USER_STATUS_IN_SETTING
                                        .Long_Ice_Time).getItemValue() +
                                mGameProfile
                                    .getUserCurrentMissionWave() < 3.0)
                            {
                                PopUpBoardScript.CallToolsDrop(0);
                            }
                        }
                        else if ((int) MissionBoard.GetInstance()
                                     .GetCurrentMissionType() ==
                                 (int) MISSION_TYPE.Tornado_time)
                        {
                            if (StaticDataManager.getUserSettingMapItem(
                                    (int) USER_STATUS_IN_SETTING
                                        .Long_Fire_Time).getItemValue() +
                                mGameProfile
                                    .getUserCurrentMissionWave() < 3.0)
                            {
                                PopUpBoardScript.CallToolsDrop(1);
                            }
                        }
                        else if ((int) MissionBoard.GetInstance()
                                     .GetCurrentMissionType() ==
                                 (int) MISSION_TYPE.Gust_time)
                        {
                            if (StaticDataManager.getUserSettingMapItem(
                                    (int) USER_STATUS_IN_SETTING
                                        .Long_Zeal_Time).getItemValue() +
                                mGameProfile
                                    .getUserCurrentMissionWave() < 3.0)
                            {
                                PopUpBoardScript.CallToolsDrop(3);
                            }
                        }
                        else if ((int) MissionBoard.GetInstance()
                                     .GetCurrentMissionType() ==
                                 (int) MISSION_TYPE.Storm_times)
                        {
                            if (StaticDataManager.getUserSettingMapItem(
                                    (int) USER_STATUS_IN_SETTING
                                        .Long_Wind_Time).getItemValue() +
                                mGameProfile
                                    .getUserCurrentMissionWave() < 3.0)
                            {
                                PopUpBoardScript.CallToolsDrop(2);
                            }
                        }
                        else if (!StaticDataManager.IsFirstRoundGame() ||
                            mGameProfile.getUserCurrentMissionId() > 35)
                        {
                            // no tool dropped, try check if there is a free auto tap

                            if (BattleManager.GetInstance()
                                .CheckIfHasAutoTap())
                            {
                                if (StaticDataManager.getUserSettingMapItem(
                                        (int) USER_STATUS_IN_SETTING
                                            .Max_Auto_Tap_Stack)
                                    .getItemValue() < 30)
                                {
                                    PopUpBoardScript.CallToolsDrop(-2);
                                }
                                else
                                {
                                    BattleManager.GetInstance()
                                        .ResetAutoTapBonus();
                                }
                            }
                        }
                    }
                }

                // Switching to the transparent shader is what lets the colour tween fade the mesh
                // out.
                meshObject.GetComponent<Renderer>().material.shader =
                    trans_Shader;
                meshObject.GetComponent<Renderer>().material.color =
                    Color.white;
                LeanTween.color(meshObject, Color.clear, 0.5f);
                // Each mode pays its own reward: coins in the coin modes, an element event update
                // in element mode, and a collect sound in deep sea.
                if ((int) inGameMode == (int) GAME_MODE.GAME_NORMAL ||
                    (int) inGameMode == (int) GAME_MODE.GAME_BOSS_TIMING ||
                    (int)inGameMode == (int)GAME_MODE.GAME_INFINITE)
                {
                    if (hasRunNext)
                    {
                        BattleManager.GetInstance().GetCoinManager().Emit(
                            coinsGainNumber, coinsGainPerCoin);
                    }
                }
                else if ((int) inGameMode == (int) GAME_MODE.GAME_ELEMENT)
                {
                    if (hasRunNext)
                    {
                        StaticDataManager.getInstance()
                            .UpdateElementEvent(processingMissionID);
                    }
                }
                else if ((int) inGameMode == (int) GAME_MODE.GAME_DEEP_SEA)
                {
                    if (hasRunNext)
                    {
                        SoundFXManager.GetInstance().PlayCollectItemOrMenu();
                    }
                }

                // Crush objects clear their boxes even when hasRunNext is false. Other enemies
                // play Die only on a normal KO.
                if (CheckIfCrushObject())
                {
                    GetComponent<CrushItemModel>().KillAllNow();
                }
                else
                {
                    if (hasRunNext)
                    {
                        if (anim != null)
                        {
                            anim.Play("Die", 0);
                        }
                    }
                }

                // The count is cleared after emitting, so a reused enemy does not emit the cubes
                // again.
                if (noOfCubeOwn > 0)
                {
                    CubeEmitterManager2D.GetInstance()
                        .Emit(1, noOfCubeOwn);
                    noOfCubeOwn = 0;
                }

                SoundFXManager.GetInstance().PlayEnemyExplode();
                
                // A boss holds both the disable and nextAction for 7 s. Other enemies call
                // nextAction at once while the object disables 0.5 s later.
                if (isBoss)
                {
                    StaticHelper.DispatchAfter(this, () =>
                        {
                            StartCoroutine(DisableLater());
                            nextAction();
                        },
                    7.0f);
                }
                else
                {
                    StartCoroutine(DisableLater());
                    nextAction();
                }
            }
        }

        private IEnumerator DisableLater()
        {
            yield return new WaitForSeconds(0.5f);
            this.gameObject.SetActive(false);
        }

        private void Update()
        {
            if (rimFlashAlpha > 0)
            {
                rimFlashAlpha -= 0.1f;
                // Once the countdown drops below 0, the animator speed goes back to 1. This undoes
                // the 2.0 set by GetDamage or the 1.3 set by RunKO.
                if (rimFlashAlpha < 0)
                {
                    flashEmissionColor.a = flashEmissionColor.a;
                    if (anim != null)
                    {
                        anim.speed = 1.0f;
                    }
                }
                else
                {
                    // Alpha falls in step with the countdown, from 1 to about 0 over ten frames.
                    flashEmissionColor.a -= 0.1f;
                }

                meshObject.GetComponent<Renderer>().material.SetColor(
                    "_RimColor", flashEmissionColor);
            }
        }

        public void DamageFlash()
        {
            // A full-strength rim is written at once, and rimFlashAlpha then lets Update fade it.
            flashEmissionColor.a = 1f;
            meshObject.GetComponent<Renderer>().material.SetColor("_RimColor",
                flashEmissionColor);
            rimFlashAlpha = 1f;
        }

        private void FadeOutAllSkin()
        {
            // Applies the same transparent fade as the main mesh to each non-null extra renderer.
            if (otherSkins != null)
            {
                for (int i = 0; i < otherSkins.Length; i++)
                {
                    if (otherSkins[i] != null)
                    {
                        otherSkins[i].GetComponent<Renderer>().material
                            .shader = trans_Shader;
                        otherSkins[i].GetComponent<Renderer>().material.color =
                            Color.white;
                        LeanTween.color(otherSkins[i].gameObject, Color.clear,
                            0.5f);
                    }
                }
            }
        }

        private void ApplyColor()
        {    
            // Every material of the mesh gets the normal shader and white. _MainColor is set on
            // the primary material, 0.65 grey for names starting with "Nymph" and white for the
            // rest.
            for (int i = 0; i < meshObject.GetComponent<Renderer>().materials.Length; i++)
            {
                meshObject.GetComponent<Renderer>().materials[i].shader = normal_Shader;
                meshObject.GetComponent<Renderer>().materials[i].color = normalColor;

                if (enemyName != null &&
                    enemyName.StartsWith("Nymph"))
                {
                    meshObject.GetComponent<Renderer>().material.SetColor(
                        "_MainColor", new Color(0.65f, 0.65f, 0.65f, 1f));
                }
                else
                {
                    meshObject.GetComponent<Renderer>().material.SetColor(
                        "_MainColor", new Color(1f, 1f, 1f, 1f));
                }
            }

            // When there are non-null extra skins, they are reset too, and the rim alpha is zeroed
            // and written, so a leftover flash is cleared.
            if (otherSkins != null)
            {
                for (int i = 0; i < otherSkins.Length; i++)
                {
                    if (otherSkins[i] != null)
                    {
                        otherSkins[i].GetComponent<Renderer>().material.shader =
                            normal_Shader;
                        otherSkins[i].GetComponent<Renderer>().material.color =
                            normalColor;

                        flashEmissionColor.a = 0f;
                        if (enemyName.StartsWith("Nymph"))
                        {
                            meshObject.GetComponent<Renderer>().material
                                .SetColor("_MainColor",
                                    new Color(0.65f, 0.65f, 0.65f, 1f));
                        }
                        else
                        {
                            meshObject.GetComponent<Renderer>().material
                                .SetColor("_MainColor",
                                    new Color(1f, 1f, 1f, 1f));
                        }

                        meshObject.GetComponent<Renderer>().material.SetColor(
                            "_RimColor", flashEmissionColor);
                    }
                }
            }

            try {
                // "Nymph" enemies also get their base colour dimmed to 0.65 grey.
                if (enemyName != null && enemyName.StartsWith("Nymph")) {
                    meshObject.GetComponent<Renderer> ().material.color = new Color(0.65f, 0.65f, 0.65f, 1f);
                }
            } catch (Exception ex) {
                Debug.LogError(ex.ToString());
            }
        }

        public bool CheckIfNotKO()
        {
            return isNotKO;
        }

        public void AssignEnemyId(ObscuredInt _id)
        {
            enemyId = _id;
        }

        public void AssignAlbumId(ObscuredInt colorCode)
        {
            // Example: colour code 3 and enemy id 42 give 3042. AssignEnemyId must run first.
            ObscuredInt _tempID = (colorCode * 1000) + enemyId;
            albumId = _tempID;
        }

        public ObscuredInt GetAlbumId()
        {
            return albumId;
        }

        public ObscuredInt GetEnemyId()
        {
            return enemyId;
        }

        public bool CheckIfCrushObject()
        {
            return (int) crushObject == 1;
        }
    }
}

/*
 * Runs a flying treasure chest carried by an angel. Awake records the local pose of each chest
 * piece, and Start parks the loose part with physics off and starts the aim marker. OnCollectBox
 * then plays a timed sequence: it moves the parent to a fixed local pose, opens the lid after 0.85
 * s, and after 1.1 s drops the part under gravity. Level 2 chests then offer a rewarded ad, while
 * other chests burst coins. Both endings report to the BattleManager passed to SubscribeOnCollect
 * and hide the object, and the recorded poses are copied back so the chest can be reused.
 */
using UnityEngine;
using System.Collections;
using System;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class FlyingTreasureAngel : MonoBehaviour
{
    public GameObject treasurePart;
    public GameObject treasureBox;
    public GameObject treasureOpen;
    public GameObject treasureBody;
    public GameObject angel;
    public GameObject aimLogo;

    public ParticleSystem treasureOpenEffect;

    /// <summary>
    /// Local poses captured in Awake, before any tween has moved the pieces. ResetPosition and
    /// BurstCoins copy them back.
    /// </summary>
    private Vector3 originalOpen_Pos;
    private Vector3 originalBody_Pos;
    private Vector3 originalAngel_Pos;
    private Vector3 originalBox_Pos;
    private Vector3 originalPart_Pos;

    private Quaternion originalOpen_Rot;
    private Quaternion originalBody_Rot;
    private Quaternion originalAngel_Rot;
    private Quaternion originalBox_Rot;
    private Quaternion originalPart_Rot;

    /// <summary>
    /// Set true in Start and false when either collection ending finishes.
    /// </summary>
    public bool IsFlyingOnScreen = false;

    BattleManager battleManager;
    public bool isSuper;

    public ParticleSystem superGiftEffect;
    public bool isCollected;

    /// <summary>
    /// Holds the lid renderer and then the body renderer, in that order, for the skin manager when
    /// the level skin is switched.
    /// </summary>
    Renderer[] skinParts = new Renderer[2];
    EnemySkinManager skinManager;

    Rigidbody teasurePart_Rigidbody;

    LookAtTarget aimLogo_LookAtTarget;

    /// <summary>
    /// Chest level set by InitOutlook. A value of 2 selects the rewarded-ad ending instead of the
    /// coin burst.
    /// </summary>
    ObscuredInt chestLevel = 1;

    void OnDestroy()
    {
        battleManager = null;
    }

	FlyingAngelCarrier FAC = null;

	public void Assign_FAC(FlyingAngelCarrier _FAC)
	{
		FAC = _FAC;
	}

    public void SubscribeOnCollect(BattleManager _manager)
    {
        battleManager = _manager;
    }

    void Awake()
    {
		originalOpen_Pos = treasureOpen.transform.localPosition;
		originalOpen_Rot = treasureOpen.transform.localRotation;
		originalBody_Pos = treasureBody.transform.localPosition;
		originalBody_Rot = treasureBody.transform.localRotation;
		originalAngel_Pos = angel.transform.localPosition;
		originalAngel_Rot = angel.transform.localRotation;
		originalBox_Pos = treasureBox.transform.localPosition;
		originalBox_Rot = treasureBox.transform.localRotation;
		originalPart_Pos = treasurePart.transform.localPosition;
		originalPart_Rot = treasurePart.transform.localRotation;

        skinManager = treasureBody.GetComponent<EnemySkinManager>();
        skinParts[0] = treasureOpen.GetComponent<Renderer>();
        skinParts[1] = treasureBody.GetComponent<Renderer>();
    }

    void Start()
    {
		teasurePart_Rigidbody = treasurePart.GetComponent<Rigidbody>();
		// Physics stays off so the part travels with the chest until the collection sequence turns
		// gravity and collisions on.
		teasurePart_Rigidbody.useGravity = false;
		teasurePart_Rigidbody.detectCollisions = false;
		IsFlyingOnScreen = true;
        aimLogo_LookAtTarget = aimLogo.GetComponent<LookAtTarget>();
        aimLogo_LookAtTarget.StartAimEffect();
    }

    public void StopAim()
    {
        aimLogo.SetActive(false);
    }

    public void StartAimEffect()
    {
        aimLogo.SetActive(true);
        aimLogo_LookAtTarget.StartAimEffect();
    }

    public void InitOutlook(int level)
    {
        // Covers a call made before Awake has cached the component.
        if (skinManager == null)
        {
            skinManager = treasureBody.GetComponent<EnemySkinManager>();
        }
        chestLevel = level;
        // Skin indices are zero-based, so level 1 selects skin 0 and level 2 selects skin 1.
        skinManager.SwitchSkin( level-1 , skinParts);

    }

    /// <summary>
    /// Uses the Rigidbody cached in Start, so it must not run before Start. Running tweens are
    /// stopped first so none keeps pushing pieces away from the restored poses.
    /// </summary>
    public void ResetPosition()
    {
		aimLogo.SetActive(true);
		this.gameObject.SetActive(true);

		teasurePart_Rigidbody.Sleep ();
		teasurePart_Rigidbody.useGravity = false;
		teasurePart_Rigidbody.detectCollisions = false;

        iTween.Stop(angel);
        iTween.Stop(treasureBox);
        iTween.Stop(treasureBody);
        iTween.Stop(treasureOpen);

		treasurePart.transform.localPosition = originalPart_Pos;
		treasurePart.transform.localRotation = originalPart_Rot;

		treasureBox.transform.localPosition = originalBox_Pos;
		treasureBox.transform.localRotation = originalBox_Rot;

		treasureOpen.transform.localPosition = originalOpen_Pos;
		treasureBody.transform.localPosition = originalBody_Pos;
		angel.transform.localPosition = originalAngel_Pos;

		treasureOpen.transform.localRotation = originalOpen_Rot;
		treasureBody.transform.localRotation = originalBody_Rot;
		angel.transform.localRotation = originalAngel_Rot;

        aimLogo_LookAtTarget.StartAimEffect();
    }
		

    void OnCollectBox(Vector3 hitPoint)
    {
		// Once the flag is set, later taps are ignored.
		if (isCollected)
		{
			return;
		}
		isCollected = true;

		// The parent moves to a fixed local pose over 0.8 s. The lid stage is scheduled at 0.85 s,
		// so it starts after this move ends.
		iTween.MoveTo(gameObject.transform.parent.gameObject, iTween.Hash("x", 2.529167f,
       															  "y", 5.050594f,
                                                                  "z", 2.022263f,
        														  "islocal", true,
        														  "time", 0.8f,
        									                      "easetype", iTween.EaseType.linear));

		iTween.RotateTo(gameObject.transform.parent.gameObject, iTween.Hash("x", 348.4835f,
                                                                    "y", 161.78f,
                                                                    "z", -2.341661e-05f,
                                                                    "islocal", true));


		// Zeroes the chest's own local y and z rotation so it sits square at the fixed pose.
		iTween.RotateTo(gameObject, iTween.Hash("y",0f,
                                                "z",0f,
                                                "islocal",true));


        // Stops the carrier's flight so it does not move the chest during the sequence.
        FAC.CancelFlying();
		StaticHelper.DispatchAfter(this, () => {
			iTween.RotateTo( treasureOpen, iTween.Hash("x", -120f));
            if (!isSuper)
            {
				treasureOpenEffect.Stop();
				treasureOpenEffect.Play();
            }
            else
            {
                superGiftEffect.transform.position = treasureBox.transform.position;
                superGiftEffect.Stop();
                superGiftEffect.Play();
            }
		}, 0.85f);

		// Second stage at 1.1 s: the angel drifts away over 4 s while the loose part falls under
		// physics.
		StaticHelper.DispatchAfter(this, () => {
			MissionBoard.GetInstance().OnTapAngelBox();
			isCollected = true;
			StaticDataManager.addUserSettingMapValue(113, 1);
			iTween.MoveTo(angel, iTween.Hash("y", 1.5f,
            								 "z", -1f,
            								 "islocal", true,
            								 "time", 4f,
            								 "easetype", iTween.EaseType.linear));

            teasurePart_Rigidbody.useGravity = true;
            teasurePart_Rigidbody.detectCollisions = true;
			teasurePart_Rigidbody.WakeUp();
			aimLogo.SetActive(false);
			SoundFXManager.GetInstance().PlayCollectTreasure();

			// The passed hit point is replaced by the current mouse position, so the coins start
			// where the input happened on screen.
			hitPoint = Input.mousePosition;
			if (chestLevel == 2)
			{
				// Random.Range with ints excludes the upper bound, so Range(1, 3) yields 1 or 2,
				// and Math.Min keeps the result at most 2. Players below
				// IntroManager.minMissionShopTab always get prize 1.
				int maxVideoBonusId = 2;
				int prizeId = Math.Min (UnityEngine.Random.Range(1, maxVideoBonusId+1),2);
				double currentMissionId = StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId();
				if(currentMissionId < IntroManager.minMissionShopTab)
				{
					prizeId = 1;
				}

				string msg = string.Empty;
				string prizeMsg = string.Empty;
				switch (prizeId)
				{
				case 1:
					// The coin prize is twenty times the ad bonus coin value for the current
					// mission.
					prizeMsg =  FormatUtils.FormatCostNoSign(FormulaUtils.GetCoinsValueForAdsBonusBox(currentMissionId)*20d);
					msg = string.Format(GameText.getInstance().Ads_WatchAds, 
						string.Format(GameText.getInstance().Ads_WinCoins, prizeMsg));
					break;
				case 2:
					prizeMsg = GameText.getInstance().Ads_WinDiamond;
					msg = string.Format(GameText.getInstance().Ads_WatchAds, prizeMsg);
					break;
				case 3:
					msg = string.Format(GameText.getInstance().Ads_WatchAds, 
						GameText.getInstance().Ads_CdSkill);
					prizeMsg = GameText.getInstance().Ads_CdSkill;
					break;
				}
				treasureBox.GetComponent<Animation>().Stop();
				// Whichever button is chosen, the board records the tap, clears IsFlyingOnScreen,
				// reports to the battle manager and hides the chest.
				PopUpBoardScript.CallYesNoBoxForAds (GameText.getInstance ().Notification, msg, prizeMsg, prizeId,
                    () =>
                    {
                        AdsManager.GetInstance().ShowAds_Reward_Video(adsOk =>
                        {
														MissionBoard.GetInstance().OnTapAngelScreen();
														IsFlyingOnScreen = false;
                            // A failed ad reports -1, the same code the decline button sends.
                            battleManager.OnFinishCollectBox(adsOk ? prizeId : -1, false, true);
                            gameObject.SetActive(false);
                        });
                    },
                    () =>   //Normal Handler
                    {
												MissionBoard.GetInstance().OnTapAngelScreen();
												IsFlyingOnScreen = false;
                        battleManager.OnFinishCollectBox(-1, false, true);
                        gameObject.SetActive(false);
                    });
			}
			else
			{
				MissionBoard.GetInstance().OnTapAngelScreen();
				StartCoroutine(BurstCoins(hitPoint));
			}
		}, 1.1f);
    }

    IEnumerator BurstCoins(Vector3 hitPoint)
	{
        CoinsEmitterManager2D coinEmitterManager = CoinsEmitterManager2D.GetInstance();
        if (isSuper)
        {
            // Super chests use the paid bonus formula and other chests the normal one. Both pass 6
            // and the super flag to the emitter.
            ObscuredDouble eachCoin = FormulaUtils.GetCoinsValueForPaidBonusBox(StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId());
            coinEmitterManager.EmitNoRandom(eachCoin, hitPoint, 6, true);
        }
        else
        {
            ObscuredDouble eachCoin = FormulaUtils.GetCoinsValueForNormalBonusBox(StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId());
            coinEmitterManager.EmitNoRandom(eachCoin, hitPoint, 6, false);
        }

        // Waits one second for the coins before hiding and restoring the chest.
        yield return new WaitForSeconds(1f);

		this.gameObject.SetActive(false);

		// Unlike ResetPosition, this leaves gravity and collisions on for the part until
		// ResetPosition turns them off.
		treasurePart.GetComponent<Rigidbody>().Sleep();
		IsFlyingOnScreen = false;

        treasurePart.transform.localPosition = originalPart_Pos;
        treasurePart.transform.localRotation = originalPart_Rot;

        treasureBox.transform.localPosition = originalBox_Pos;
        treasureBox.transform.localRotation = originalBox_Rot;

        treasureOpen.transform.localPosition = originalOpen_Pos;
        treasureBody.transform.localPosition = originalBody_Pos;
        angel.transform.localPosition = originalAngel_Pos;

        treasureOpen.transform.localRotation = originalOpen_Rot;
        treasureBody.transform.localRotation = originalBody_Rot;
        angel.transform.localRotation = originalAngel_Rot;

        // Reports 0 with the super flag, whereas the ad ending reports a prize id or -1.
        battleManager.OnFinishCollectBox(0, isSuper, true);
	}
}

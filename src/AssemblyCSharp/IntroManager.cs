/*
 * Runs a step-by-step tutorial layer over the game UI. It shows or hides menu buttons by the
 * player's current mission id, and moves one hand-pointer image and one speech panel to guide the
 * player through the current mission type. The profile's user-special value is the shared step
 * counter. UI event handlers set it to a new step and then call CheckIfThisMissionHasIntro, which
 * reads the mission type and step and decides where to parent and place the pointer. Awake
 * registers the singleton and the start-game listener. Start subscribes to mission-id changes, and
 * both paths re-run the button visibility check.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	/// <summary>
	/// One scene instance, stored in Awake and returned by GetInstance. It is passed to
	/// MissionManager.SubscribeStartGame as an IReadyListener, and its OnReady re-evaluates which
	/// buttons are visible.
	/// </summary>
	public class IntroManager : MonoBehaviour, IReadyListener
	{

		/// <summary>
		/// Mission-id thresholds compared with the profile's current mission id in CheckAllButtons.
		/// A control appears once the id reaches its threshold: with id 12 the hero tab (2) and
		/// super tool (12) show, but the cube icon (24) and loot room (41) do not. minTapAndKill
		/// works the other way: the tap-and-kill hint shows only while the id is at or below it.
		/// </summary>
		private int minTapAndKill = 1;
		private int minMissionHeroTab = 2;
		private int minMissionSuperTool = 12;
		/// <summary>
		/// Read only by CanShowAngelNow, which answers true from this mission id onward.
		/// </summary>
		private int minAngelShowingMission = 17;

		private int minMissionCubeShowing = 24;
		private int minMissionLootRoom = 41;
		/// <summary>
		/// As a public serialized field, a value set in the Unity inspector replaces the 34 written
		/// here. CheckAllButtons shows the achievement button from this mission id on.
		/// </summary>
		public int minMissionToShowAchievemnt = 34;
		private int minMissionToShowAlbum = 57;

		/// <summary>
		/// The single pointer reused by every tutorial step. Each pointing routine reparents it
		/// under its target and rewrites scale, position and rotation, so any of these a routine
		/// does not set carry over from the previous step. A negative y scale flips the image
		/// vertically.
		/// </summary>
		public Image handPointer;
		public GameObject tapAndKill;

		/// <summary>
		/// Anchor rects indexed by the step passed to TransformTo and PointIntroScreen. Indices up
		/// to 19 are used here, so the array needs at least 20 entries. A shorter array throws
		/// inside CheckIfThisMissionHasIntro, where the error is only logged, and throws uncaught
		/// in ShowRebornIntro.
		/// </summary>
		public RectTransform[] referencePointers;

		//button
		public Button baseButton;
		/// <summary>
		/// Only some of these are toggled here. HideAllButtons turns the multiplier and element
		/// buttons off on every call, and the base, hero-tab, super-tool and purchase buttons off
		/// only in a first-round game. CheckAllButtons turns the hero tab, purchase, treasure room
		/// and super tool back on by mission id.
		/// </summary>
		public Button customizationButton;
		public Button multiplerButton;
		public Button heroTabButton;
		public Button purchaseButton;
		public Button superToolButton;
		public Button treasureRoomButton;
		public Button elementButton;

		public Button tournamnetButton;

		/// <summary>
		/// Speech panel. PointIntroScreen reparents it beside its target and fills introTextLabel.
		/// OnClickIntroScreen hides it and advances the step for the current mission type.
		/// </summary>
		public Image introScreen;
		public Text introTextLabel;


		/// <summary>
		/// Plain GameObjects rather than Buttons. achievementButton also serves as the anchor for
		/// the type 27 speech panel.
		/// </summary>
		public GameObject achievementButton;
		public GameObject monsterCollectionButton;
		public GameObject rebornIntro;


		/// <summary>
		/// Coin amounts compared with the profile's coins before pointing at unlock steps. The
		/// comparisons differ by mission. Type 50 uses &gt;= on the bomb cost, so exactly 250 coins
		/// is enough. Types 54 and 56 use a strict &lt;, so exactly 500 coins does not qualify for
		/// type 54.
		/// </summary>
		private int minCostForUnlockBomb = 250;
		private int minCostForUnlockGun = 500;
		private int minCostForUnlockEnergyBall = 750;


		/// <summary>
		/// Evaluated once when the component is constructed, so later changes to the FormulaUtils
		/// values are not seen here. The double-to-int cast drops any fraction, so 1234.9 becomes
		/// 1234.
		/// </summary>
		private int archerUnlockCost = (int)(double)FormulaUtils.UnlockCost_Archer;
		private int wizardUnlockCost = (int)(double)FormulaUtils.UnlockCost_Wizard;
		private int unlockFirstSkillCost = (int)(double)FormulaUtils.SkillUnlock_Skill_1;

		private bool isShowForTimeTravel = false;

		/// <summary>
		/// The step number passed to the last PointIntroScreen call that got past the duplicate
		/// check. For mission types 5 and 42, OnClickIntroScreen resumes the boss mission when this
		/// is 3, which ShowBossRetreatIntro passes.
		/// </summary>
		private int introScreenForBattle = 0;

		/// <summary>
		/// Public static thresholds for use by other code. Of these, only minMissionShopTab and
		/// TRAVEL_MISSION are read in this class.
		/// </summary>
		public static int minFlyBombMoneyAndGunMission = 21;
		public static int minAllFlyingBombMission = 23;
		public static int minMissionShopTab = 18;

		public static int minAllFlyingAllOnScreenMission = 80;

		public static int MIN_KILL_HERO_MISSION = 50;

		public static int TRAVEL_MISSION = 101;

		/// <summary>
		/// Start-game callback. It rebuilds button visibility from the current profile.
		/// </summary>
		public void OnReady ()
		{
			CheckAllButtons ();
		}

		/// <summary>
		/// Hides first and then re-enables by threshold, so in a first-round game anything not
		/// re-enabled stays off. Through HideAllButtons it also closes the speech panel on every
		/// call.
		/// </summary>
		private void CheckAllButtons() {
			
			DataObject.GameProfile profile = StaticDataManager.getInstance ().GetGameProfile();

			HideAllButtons ();
			// The hint shows only in a first-round game at mission id 1 or below, and only while
			// the wave is under 50. For example, id 1 at wave 49 shows it, and wave 50 hides it.
			if (profile.getUserCurrentMissionId () <= minTapAndKill && StaticDataManager.IsFirstRoundGame()) {

				if(profile.getUserCurrentMissionWave () < 50)
					tapAndKill.SetActive (true);
				else
					tapAndKill.SetActive (false);
			} else {
				tapAndKill.SetActive (false);
			}

			// The diamond object was switched off in HideAllButtons. It comes back from the
			// shop-tab mission (18) on, or in any round after the first. The null check covers a
			// missing emitter manager.
			if (profile.getUserCurrentMissionId () >= minMissionShopTab 
				|| !StaticDataManager.IsFirstRoundGame ()) {
				DiamondEmitterManager2D diaManager = DiamondEmitterManager2D.GetInstance ();
				if (diaManager != null) {
					diaManager.diamondObj.SetActive (true);
				}
			}


			if (profile.getUserCurrentMissionId () >= minMissionHeroTab)
				heroTabButton.gameObject.SetActive (true);
			if (profile.getUserCurrentMissionId () >= minMissionShopTab)
				purchaseButton.gameObject.SetActive (true);

			// Below mission 41 the treasure room is hidden only in a first-round game. In later
			// rounds it is left in whatever state it already had.
			if (profile.getUserCurrentMissionId () >= minMissionLootRoom)
				treasureRoomButton.gameObject.SetActive (true);
			else if(StaticDataManager.IsFirstRoundGame())
				treasureRoomButton.gameObject.SetActive (false);
			// Turned on from mission 24. HideAllButtons hides it only in a first round, so in
			// later rounds it is never switched off here.
			if (profile.getUserCurrentMissionId () >= minMissionCubeShowing) {
				BigUIScript.GetInstance ().mainCubeIcon.SetActive (true);
			}

			if (profile.getUserCurrentMissionId () >= minMissionSuperTool)
				superToolButton.gameObject.SetActive (true);

			if(profile.getUserCurrentMissionId () >= minMissionToShowAchievemnt)
				achievementButton.gameObject.SetActive (true);

			if (profile.getUserCurrentMissionId () >= minMissionToShowAchievemnt)
				achievementButton.gameObject.SetActive (true);

			// Switched both ways: time travel is enabled from mission 101, and its button is
			// disabled below that.
			if(profile.getUserCurrentMissionId () >= TRAVEL_MISSION) {
				BigUIScript.GetInstance ().EnableTimeTravel ();
			} else {
				BigUIScript.GetInstance ().DisableTimeTravelButton ();
			}

		}

		/// <summary>
		/// Central dispatcher. It reads the mission type and the user-special step, and each branch
		/// places the pointer or panel for that step and sets isPointed. Some branches notice that
		/// the player is already past a step, for example a menu already open. They bump the step,
		/// call this method again, and return, so the outer call does not finish with the stale
		/// step. The whole body is wrapped in a catch that only logs, so a missing singleton, an
		/// empty cell list or a bad anchor index stops the update partway without reaching the
		/// caller.
		/// </summary>
		public void CheckIfThisMissionHasIntro() {
			
			try {
				DataObject.GameProfile profile = StaticDataManager.getInstance ().GetGameProfile();
				// The enum is compared by its underlying integer value throughout.
				int missionType = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
				bool isPointed = false;
				// This also hides the speech panel, so each re-check starts with it closed. The
				// branches that need the panel reopen it through PointIntroScreen.
				CheckAllButtons ();

				// Type 9 steps are as follows. Step 0 points at anchor 0. Step 1 points at hero
				// 0's level-up. Step 2 points at the attack box and shows speech. Step 3 only sets
				// isPointed, which keeps the pointer active at its last spot and skips the
				// fallback below.
				if (missionType == 9) {
					if (profile.getUserSpecial () == 0) {
						TransformTo (0);
						isPointed = true;
					} else if (profile.getUserSpecial () == 1) {
						PointToHeroLevelUp (0);
						isPointed = true;
					} else if (profile.getUserSpecial () == 2) {
						PointToHeroAttackBox ();
						BigUIScript.GetInstance ().UiCenter ("None");
						PointIntroScreen (BigUIScript.GetInstance ().heroAttackLabelPart, 4200025, missionType);

						isPointed = true;
					} else if (profile.getUserSpecial () == 3) {
						isPointed = true;
					}
				} else if (profile.getUserCurrentMissionId () > 1 && profile.getUserCurrentMissionId () < 5 && StaticDataManager.IsFirstRoundGame ()) {
					// For first-round mission ids 2 to 4, this uses the first visible hero cell.
					// An empty list throws and is caught. The pointer is placed only while that
					// cell's level-up button is interactable and the wave is still below the
					// mission's required value.
					HeroListObjectScript script = ((HeroListObjectScript)HeroListControllerScript.GetInstance ().myScroller.GetActiveCellView () [0]).GetComponent<HeroListObjectScript> ();
					if (script.LevelUp_btn.transform.GetComponent<Button> ().interactable 
						&& profile.getUserCurrentMissionWave () < MissionBoard.GetInstance ().GetCurrentMissionReqValue ()) {

						// If the hero screen is not the current UI, the pointer goes to the anchor
						// that opens it. Otherwise it goes to hero 0's level-up button.
						if (BigUIScript.GetInstance ().GetCurrrentUI () != "Hero") {
							TransformTo (0);
							isPointed = true;
						} else {

							PointToHeroLevelUp (0);
							isPointed = true;
						}
					} else {
						isPointed = false;
					}
				} else if (missionType == 17) {
					if (profile.getUserSpecial () == 0) {
						if (BigUIScript.GetInstance ().SelectedMenuButtons [1].enabled) {
							profile.setUserSpecial (1);
							CheckIfThisMissionHasIntro ();
							return;
						} else {
							if (StaticDataManager.getInstance ().GetGameProfile ().getUserCoins () >= archerUnlockCost) {
								TransformTo (0);
								isPointed = true;
							}
						}
					} else if (profile.getUserSpecial () == 1) {
						if (StaticDataManager.getInstance ().GetGameProfile ().getUserCoins () >= archerUnlockCost) {
							// Hero id 1 is the archer slot here; type 18 uses id 2 with the wizard
							// cost.
							PointToUnlockHero (1);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 2) {
						PointToHeroAttackBox ();
						BigUIScript.GetInstance ().UiCenter ("None");
						PointIntroScreen (BigUIScript.GetInstance ().heroAttackLabelPart, 4200026, missionType);
						isPointed = true;
					} else if (profile.getUserSpecial () == 3) {
						isPointed = true;
					}
				} else if (missionType == 18) {
					if (profile.getUserSpecial () == 0) {
						if (BigUIScript.GetInstance ().SelectedMenuButtons [1].enabled) {
							profile.setUserSpecial (1);
							CheckIfThisMissionHasIntro ();
							return;
						} else {
							if (StaticDataManager.getInstance ().GetGameProfile ().getUserCoins () >= wizardUnlockCost) {
								TransformTo (0);
								isPointed = true;
							}
						}
					} else if (profile.getUserSpecial () == 1) {
						if (StaticDataManager.getInstance ().GetGameProfile ().getUserCoins () >= wizardUnlockCost) {
							PointToUnlockHero (2);
							isPointed = true;
						}
					}else if (profile.getUserSpecial () == 2) {
						BigUIScript.GetInstance ().UiCenter ("None");
						isPointed = true;
					}
				} else if (missionType == 10) {
					if (profile.getUserSpecial () == 0) {
						if (BigUIScript.GetInstance ().SelectedMenuButtons [1].enabled) {
							profile.setUserSpecial (1);
							CheckIfThisMissionHasIntro ();
							return;
						} else {
							TransformTo (0);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 1) { 
						PointToHeroLevelUp (1);
						isPointed = true;
					} else if (profile.getUserSpecial () == 2) { 
						isPointed = true;
					}
				} else if (missionType == 11) {
					if (profile.getUserSpecial () == 0) {
						if (BigUIScript.GetInstance ().SelectedMenuButtons [1].enabled) {
							profile.setUserSpecial (1);
							CheckIfThisMissionHasIntro ();
							return;
						} else {
							TransformTo (0);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 1) { 
						PointToHeroLevelUp (2);
						isPointed = true;
					} else if (profile.getUserSpecial () == 2) { 
						isPointed = true;
					}
				} else if (missionType == 23) {
					if (profile.getUserSpecial () == 0) {
						if (!introScreen.gameObject.activeInHierarchy) {
							PointIntroScreen (referencePointers [3].gameObject, 4200037, missionType);
							BigUIScript.GetInstance ().UiCenter ("None", false);
							TransformTo (3);
							handPointer.rectTransform.localScale = new Vector3 (1.01f, -1.01f, 1.01f);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 1) {

						if (StaticDataManager.getInstance ().GetGameProfile ().getUserCoins () >= minCostForUnlockEnergyBall) {
							if (BigUIScript.GetInstance ().SelectedMenuButtons [2].enabled) {
								profile.setUserSpecial (2);
								CheckIfThisMissionHasIntro ();
								return;
							} else {
								TransformTo (3);
								isPointed = true;
							}
						}
					} else if (profile.getUserSpecial () == 2) { 
						if (StaticDataManager.getInstance ().GetGameProfile ().getUserCoins () >= minCostForUnlockEnergyBall) {
							TransformTo (12);
							// The rotation is applied after TransformTo, because TransformTo
							// copies the anchor's rotation.
							handPointer.GetComponent<RectTransform> ().localRotation = Quaternion.Euler (0, 0, 90);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 3) { 
						if (StaticDataManager.getInstance ().GetGameProfile ().getUserCoins () >= minCostForUnlockEnergyBall) {
							TransformTo (12);
							handPointer.GetComponent<RectTransform> ().localRotation = Quaternion.Euler (0, 0, 90);
							isPointed = true;
						}
					}
				} else if (missionType == 37) {
					if (profile.getUserSpecial () == 0) {
						if (!introScreen.gameObject.activeInHierarchy) {
							PointIntroScreen (referencePointers [18].gameObject, 4200063, missionType);
							BigUIScript.GetInstance ().UiCenter ("None", false);
							TransformTo (18);
							handPointer.rectTransform.localScale = new Vector3 (1.01f, -1.01f, 1.01f);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 1) {
						isPointed = false;
					}
				} else if (missionType == 38) {
					if (profile.getUserSpecial () == 0) {
						TransformTo (2);
						isPointed = true;
					} else if (profile.getUserSpecial () == 1) {
						PointToUsePurchase (3);
						isPointed = true;
					} else if (profile.getUserSpecial () == 2) {
						// SetParent without the worldPositionStays flag keeps the world pose. The
						// anchored position and scale are then overwritten, but rotation is left
						// as converted.
						handPointer.transform.SetParent(BattleManager.GetInstance().ChestBoxAllPart.transform);
						handPointer.rectTransform.anchoredPosition3D = new Vector3 (-103.63f ,-5.27f, 0f);
						handPointer.rectTransform.localScale = new Vector3 (0.01158f, -0.01158f, 0.01158f);

						isPointed = true;
					} else if (profile.getUserSpecial () == 3) {
						AssignPointerToFinishMission(MissionBoard.GetInstance ().missionCompleteButton);
						isPointed = true;
					}
				} else if (missionType == 27) {
					if (profile.getUserSpecial () == 0) {
						TransformTo (14);
						PointIntroScreen (achievementButton.gameObject, 4200043, missionType);
						handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 270f);
						isPointed = true;
					} else if (profile.getUserSpecial () == 1) {
						PointToAchievementItem (108);
						isPointed = true;


					}
				} else if (missionType == 44) {
					if (profile.getUserSpecial () == 0) {
						TransformTo (7);
						handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 270f);
						isPointed = true;
					}
                } else if(missionType == 45) {
                    if (profile.getUserSpecial() == 0) {
					    TransformTo (8);
					    handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 270f);
					    isPointed = true;
				    }
                } else if (missionType == 46) {
					if (profile.getUserSpecial () == 0) {
						if (!introScreen.gameObject.activeInHierarchy) {
							PointIntroScreen (referencePointers [16].gameObject, 4200055, missionType);
							BigUIScript.GetInstance ().UiCenter ("None", false);
							TransformTo (16);
							handPointer.rectTransform.localScale = new Vector3 (1.01f, -1.01f, 1.01f);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 1) {
						TransformTo (16);
						isPointed = true;
					} else if (profile.getUserSpecial () == 2) {
					} else if (profile.getUserSpecial () == 3) {
						// This branch runs on every re-check, so currentSpeechId keeps the notice
						// from being queued again while it is still the last speech. The delegate
						// is handed to DispatchAfter with a delay argument of 1.
						if (currentSpeechId != 4200056) {
							currentSpeechId = 4200056;
							StaticHelper.DispatchAfter (this, delegate() {

								ScreenNotification.GetInstance().PlayNotice(GameText.getInstance().langMap[4200056]);

							}, 1f);
						}
						isPointed = false;
					}
				} else if (missionType == 47) {
					if (profile.getUserSpecial () == 0) {
						if (!introScreen.gameObject.activeInHierarchy) {
							PointIntroScreen (referencePointers [17].gameObject, 4200062, missionType);
							BigUIScript.GetInstance ().UiCenter ("None", false);
							TransformTo (17);
							handPointer.rectTransform.localScale = new Vector3 (1.01f, -1.01f, 1.01f);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 1) {
						TransformTo (17);
						isPointed = true;
					} else if (profile.getUserSpecial () == 2) {
						
					} else if (profile.getUserSpecial () == 3) { 
						isPointed = false;
					}
				} else if (missionType == 28) {
					if (profile.getUserSpecial () == 0) {
						if (!SmallUIScript.GetInstance ().IsFirstList ()) {
							profile.setUserSpecial (1);
							CheckIfThisMissionHasIntro ();
							return;
						} else {
							TransformTo (13);
							handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 1) {
						if (SmallUIScript.GetInstance ().IsFirstList ()) {
							profile.setUserSpecial (0);
							CheckIfThisMissionHasIntro ();
							return;
						} else {
							TransformTo (15);
							PointIntroScreen (CubeEmitterManager2D.GetInstance ().gameObject, 4200044, missionType);
							handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 270f);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 2) {
						Transform achBtnTransf = MonsterCollectionScript.GetInstance().GetAchBtn.transform;
						handPointer.gameObject.SetActive(true);
						handPointer.rectTransform.localScale = new Vector3 (1.01f , -1.01f, 1.01f);
						// Passing false keeps the local values, so the position and rotation set
						// next are relative to the button.
						handPointer.transform.SetParent(achBtnTransf, false);
						handPointer.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 120f, 0);
						handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 0);
						isPointed = true;
					}
				} else if (missionType == 40) {
					if (profile.getUserSpecial () == 0) {
						TransformTo (4);
						handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 225f);
						handPointer.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(100f, -120, 0f);
						isPointed = true;
					} else if (profile.getUserSpecial () == 2) {

						if (WeaponBoardScript.GetWeaponBoard () != null) {
							Transform t = WeaponBoardScript.GetWeaponBoard ().unlockButton.gameObject.transform;
							handPointer.gameObject.SetActive (true);
							handPointer.rectTransform.localScale = new Vector3 (0.8f, -0.8f, 0.8f);
							handPointer.transform.SetParent (t, false);
							handPointer.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (250f, 40f, 0f);
							handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
							isPointed = true;
						}
					}else if (profile.getUserSpecial () == 3) {
						if (WeaponBoardScript.GetWeaponBoard () != null) {
							Transform t = WeaponBoardScript.GetWeaponBoard ().exitButton.gameObject.transform;
							handPointer.gameObject.SetActive (true);
							handPointer.rectTransform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
							handPointer.transform.SetParent (t, false);
							handPointer.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-5f, -100f, 0f);
							handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
							isPointed = true;
						}
					}
				} else if (missionType == 41) {
					if (profile.getUserSpecial () == 0) {
						if (!introScreen.gameObject.activeInHierarchy) {
							PointIntroScreen (CubeEmitterManager2D.GetInstance ().gameObject, 4200031, missionType);
							TransformTo (11);
							handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
						}
						// This is set even when the panel is already open, so step 0 never falls
						// through to the fallback.
						isPointed = true;
					} else if (profile.getUserSpecial () == 1) {
						PointIntroScreen (CubeEmitterManager2D.GetInstance ().gameObject, 4200032, missionType);
						TransformTo (11);
						handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
						isPointed = true;
					} else if (profile.getUserSpecial () == 2) {
						TransformTo (1);
						handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 0);
						handPointer.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(500, -219.2f, 0f);
						isPointed = true;
					} else if (profile.getUserSpecial () == 3) {
						// The room's own intro takes over, and isPointed false lets the fallback
						// decide whether the pointer stays visible.
						TreasureRoomScript.GetInstance ().ShowIntro ();
						isPointed = false;
					} else if (profile.getUserSpecial () == 4) {
						TransformTo (5);
						handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
						isPointed = true;

					} else if (profile.getUserSpecial () == 5) {
						TransformTo (6);
						handPointer.rectTransform.localScale = new Vector3 (1.01f, -1.01f, 1.01f);
						isPointed = true;
					} else if (profile.getUserSpecial () == 6) {
						Transform t = BigUIScript.GetInstance ().exitTreasureRoom.transform;
						handPointer.gameObject.SetActive (true);
						handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
						handPointer.transform.SetParent (t, false);
						handPointer.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, -115f, 0);
						handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
						isPointed = true;
					}
				} else if (missionType == 39) {
					if (profile.getUserSpecial () == 0) {

						TransformTo (3);
						isPointed = true;
					} else if (profile.getUserSpecial () == 1) {

						Transform achBtnTransf = BigUIScript.GetInstance().GetOopartMenu().transform;
						handPointer.gameObject.SetActive(true);
						handPointer.rectTransform.localScale = new Vector3 (1.01f , 1.01f, 1.01f);
						handPointer.transform.SetParent(achBtnTransf, false);
						handPointer.GetComponent<RectTransform>().anchoredPosition = new Vector3(460 , 160f, 0f);
						handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 0);
						isPointed = true;

					} else if (profile.getUserSpecial () == 2) {
						
						Transform achBtnTransf = BigUIScript.GetInstance().GetOopartMenu().transform;
						handPointer.gameObject.SetActive(true);
						handPointer.rectTransform.localScale = new Vector3 (1.01f , 1.01f, 1.01f);
						handPointer.transform.SetParent(achBtnTransf, false);
						handPointer.GetComponent<RectTransform>().anchoredPosition = new Vector3(552 , 300f, 0f);
						handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 0);
						isPointed = true;

					}
				} else if (missionType == 54) {

					if (profile.getUserSpecial () == 0) {
						if (currentSpeechId != 4200057) {
							currentSpeechId = 4200057;
							ScreenNotification.GetInstance ().PlayNotice (GameText.getInstance ().langMap [4200057]);
						}
						if (minCostForUnlockGun < profile.getUserCoins ()) {
							TransformTo(3);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 1) {
						if (minCostForUnlockGun < profile.getUserCoins ()) {
							
							// Only cells currently shown by the scroller are checked. If several
							// match, the last one wins, and if none match, isPointed stays false.
							for (int i = 0; i < DropOffController.GetInstance ().myScroller.GetActiveCellView ().Count; i++) {
								DropOffObjectScript dropObject = (DropOffObjectScript)DropOffController.GetInstance ().myScroller.GetActiveCellView () [i];
								if (dropObject.GetCacheItem ().getItemId () == 701) {
									Transform t = dropObject.transform;
									handPointer.gameObject.SetActive (true);
									handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
									handPointer.transform.SetParent (t, false);
									handPointer.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, -120f, 0);
									handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
									isPointed = true;
								}
							}
						}
					} else if (profile.getUserSpecial () == 2) {
						if (minCostForUnlockGun < profile.getUserCoins ()) {
							TransformTo (12);
							handPointer.rectTransform.localRotation = Quaternion.Euler (0, 0, 90);
							isPointed = true;
						}
					}
				} else if (missionType == 56) {

					if (profile.getUserSpecial () == 0) {
						if (currentSpeechId != 4200058) {
							currentSpeechId = 4200058;
							ScreenNotification.GetInstance ().PlayNotice (GameText.getInstance ().langMap [4200058]);
						}
						if (minCostForUnlockEnergyBall < profile.getUserCoins ()) {
							TransformTo(3);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 1) {
						if (minCostForUnlockEnergyBall < profile.getUserCoins ()) {

							for (int i = 0; i < DropOffController.GetInstance ().myScroller.GetActiveCellView ().Count; i++) {
								DropOffObjectScript dropObject = (DropOffObjectScript)DropOffController.GetInstance ().myScroller.GetActiveCellView () [i];
								if (dropObject.GetCacheItem ().getItemId () == 705) {
									Transform t = dropObject.transform;
									handPointer.gameObject.SetActive (true);
									handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
									handPointer.transform.SetParent (t, false);
									handPointer.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, -120f, 0);
									handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
									isPointed = true;
								}
							}
						}
					} else if (profile.getUserSpecial () == 2) {
						if (minCostForUnlockEnergyBall < profile.getUserCoins ()) {
							TransformTo (12);
							handPointer.rectTransform.localRotation = Quaternion.Euler (0, 0, 90);
							isPointed = true;
						}
					}
				//introduce bomb
				} else if (missionType == 50) {
					if (profile.getUserSpecial () == 0) {
						if (!introScreen.gameObject.activeInHierarchy) {
							PointIntroScreen (referencePointers [3].gameObject, 4200037, missionType);
							BigUIScript.GetInstance ().UiCenter ("None", false);
							TransformTo (3);
							handPointer.rectTransform.localScale = new Vector3 (1.01f, -1.01f, 1.01f);
							isPointed = true;
						} 
					} else if (profile.getUserSpecial () == 1) {

						if (StaticDataManager.getInstance ().GetGameProfile ().getUserCoins () >= minCostForUnlockBomb) {
							TransformTo (3);
							isPointed = true;
						}
					} else if (profile.getUserSpecial () == 2) { 
						TransformTo (12);
						handPointer.rectTransform.localRotation = Quaternion.Euler (0, 0, 90);
						isPointed = true;

					}
				}


				// When no branch placed the pointer, it is hidden. For types other than 9, 17, 23
				// and 38, it is switched back on where it last was, if the mission id is 20 or
				// below or the type is 18, 11 or 37, and the current wave has reached the
				// mission's required value. For example, mission 15 of type 10 with a requirement
				// of 5 shows the pointer at wave 5 but not at wave 4.
				if (!isPointed) {
					handPointer.gameObject.SetActive (false);


					if (missionType != 9 && missionType != 17 && missionType != 23 && missionType != 38) {
						if (profile.getUserCurrentMissionId () <= 20 || missionType == 18 || missionType == 11 || missionType == 37) {
							if (MissionBoard.GetInstance ().GetCurrentMissionReqValue () <= profile.getUserCurrentMissionWave ()) {
								handPointer.gameObject.SetActive (true);
							}
						}
					}

				}
			} catch(System.Exception ex) {
				// The exception is logged and not rethrown. The pointer keeps whatever state the
				// branch had reached.
				Debug.LogError (ex.ToString ());
			}
		}

		/// <summary>
		/// Does nothing unless the chest box is active. SetParent keeps the world pose, and only
		/// the anchored position is then replaced.
		/// </summary>
		public void PointToCoinBoxIfAvailable() {
			if(BattleManager.GetInstance().ChestBoxAllPart.activeInHierarchy) {
				handPointer.gameObject.SetActive (true);
				handPointer.transform.SetParent(BattleManager.GetInstance().ChestBoxAllPart.transform);
				handPointer.GetComponent<RectTransform>().anchoredPosition = new Vector3(552 , 300f, 0f);
			}
		}


		/// <summary>
		/// For types 27 and 28 below step 3, this forces step 1. Type 28 then corrects itself from
		/// the visible list in CheckIfThisMissionHasIntro.
		/// </summary>
		public void OnSwitchList() {

			int type = (int)MissionBoard.GetInstance().GetCurrentMissionType ();
			if (type == 27 || type == 28) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();

				if(profile.getUserSpecial() < 3) {
					profile.setUserSpecial (1);
					CheckIfThisMissionHasIntro ();
				}
			}

		}

		/// <summary>
		/// A re-check is needed because several steps point only once the coin count reaches a
		/// cost.
		/// </summary>
		public void OnCoinsAddedToIntro() {
			CheckIfThisMissionHasIntro ();
		}

		/// <summary>
		/// Handles the hero panel opening or closing. For type 2 it gives up and hides the pointer
		/// past mission 5 or in a later round. For mission ids under 5, other than type 9, it only
		/// re-checks. Otherwise a step below 2 becomes 1 on expand and 0 on collapse. For example,
		/// type 17 at step 0 with the panel opened becomes step 1, which points at the unlock for
		/// hero 1 when coins allow.
		/// </summary>
		public void OnClickHero(bool isExpand) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 9 || type == 10 || type == 11 || type == 12 || type == 13 || type == 14 || type == 15
				|| type == 17 || type == 18 || type == 19 || type == 20 || type == 21 || type == 22 || type == 2) {
				if(type == 2) {
					if (StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId () > 5 || !StaticDataManager.IsFirstRoundGame ()) {
						handPointer.gameObject.SetActive (false);
						return;
					}
				}
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();

				if(profile.getUserCurrentMissionId () < 5 && type != 9) {
					CheckIfThisMissionHasIntro();
				}else if(profile.getUserSpecial () < 2) {

					if(isExpand) {
						profile.setUserSpecial (1);
						CheckIfThisMissionHasIntro ();
					} else {
						profile.setUserSpecial (0);
						CheckIfThisMissionHasIntro ();
					}

				}
			}
		}

		/// <summary>
		/// Rebuilds the step from the visible UI after a restart, without re-running the check.
		/// Steps at or above each type's limit are kept. The menu index checked differs by type:
		/// [1] for hero types, [0] for 23, [3] for 38 and [2] for 50, 54 and 56.
		/// </summary>
		public void ResumeSpecialForRestart() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 9 || type == 10 || type == 11 || type == 12 || type == 13 || type == 14 || type == 15
				|| type == 17 || type == 18 || type == 19 || type == 20 || type == 21 || type == 22 ) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 2) {
					if(BigUIScript.GetInstance ().SelectedMenuButtons [1].enabled) {
						profile.setUserSpecial (1);
					}else {
						profile.setUserSpecial (0);
					}
				}
			} else if (type == 28) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 3) {
					profile.setUserSpecial (0);
				}
			} else if (type == 27) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 3) {
					profile.setUserSpecial (0);
				}
			}else if (type == 23) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 2) {
					if(BigUIScript.GetInstance ().SelectedMenuButtons [0].enabled) {
						profile.setUserSpecial (1);
					}else {
						profile.setUserSpecial (0);
					}
				}
			} else if (type == 38) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 2) {
					if(BigUIScript.GetInstance ().SelectedMenuButtons [3].enabled) {
						profile.setUserSpecial (1);
					}else {
						profile.setUserSpecial (0);
					}
				}
			} else if (type == 40) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				// Type 40 is reset only when no wave has been played yet in the mission.
				if(profile.getUserSpecial () < 3 && profile.getUserCurrentMissionWave() < 1) {
					profile.setUserSpecial (0);
				}
			} else if (type == 50 || type == 54 || type == 56) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 3) {

					if(BigUIScript.GetInstance ().SelectedMenuButtons [2].enabled) {
						profile.setUserSpecial (2);
					}else {
						profile.setUserSpecial (0);
					}
				}
			}
		}

		/// <summary>
		/// Fires only at mission id 50 and only once. User setting 317 is moved from 0 to 1 before
		/// the panel opens. Step 3 makes a later tap on the panel resume the boss mission when the
		/// type is 5 or 42.
		/// </summary>
		public void ShowBossRetreatIntro() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
			int missionId = (int)profile.getUserCurrentMissionId();
			if(missionId == 50) {
				DataObject.UserSetting userSetting = StaticDataManager.getUserSettingMapItem (317);
				if ( (double)userSetting.getItemValue () == 0) {
					StaticDataManager.setUserSettingMapValue(317, 1);
					PointIntroScreen(MissionBoard.GetInstance().gameObject, 4200030, type, 3);
				} 
			}
		}

		/// <summary>
		/// Defaults the step to 1, the value the type 5 and 42 layouts treat as the first speech.
		/// </summary>
		public void PointIntroScreen(GameObject target, int introSpeechId, int missionType) {
			PointIntroScreen (target, introSpeechId, missionType, 1);

		}

		/// <summary>
		/// Activates the panel before the duplicate check, so repeating the current speech id
		/// reopens it without re-parenting, changing the text, replaying effects or updating
		/// introScreenForBattle. Types 999 and 777 are passed by the time-travel and reborn intros.
		/// A type not in the table keeps the panel's world position from the re-parent.
		/// </summary>
		public void PointIntroScreen(GameObject target, int introSpeechId, int missionType, int step) {
			introScreen.gameObject.SetActive (true);
			if (currentSpeechId == introSpeechId) {
				return;
			}
			currentSpeechId = introSpeechId;
			introScreen.GetComponent<SelfOnEnableScale> ().OnShowEffect ();
			SoundFXManager.GetInstance ().PlayCollectDiamond ();
			RectTransform rect = target.GetComponent<RectTransform> ();
			// SetParent here keeps the world pose, and the table below replaces the anchored
			// position only for listed types.
			introScreen.gameObject.transform.SetParent (rect.parent);

			introScreenForBattle = step;
			if (missionType == 9 || missionType == 17) {
				introScreen.rectTransform.anchoredPosition = new Vector2 (236f, 127f);
			} else if (missionType == 999) {
				introScreen.rectTransform.anchoredPosition = new Vector2 (236f, -189f);
			} else if (missionType == 37){
				introScreen.rectTransform.anchoredPosition = new Vector2 (232f, 134.78f);
			} else if (missionType == 27){
				introScreen.rectTransform.anchoredPosition = new Vector2 (249f, 21f);
			} else if (missionType == 41) {
				introScreen.rectTransform.anchoredPosition = new Vector2 (39f, 164f);
			} else if (missionType == 46) {
				introScreen.rectTransform.anchoredPosition = new Vector2 (232f, 134.78f);
			}
			else if (missionType == 777) {
				introScreen.rectTransform.anchoredPosition = new Vector2 (232f, 134.78f);
			} else if (missionType == 47) {
				introScreen.rectTransform.anchoredPosition = new Vector2 (232f, 134.78f);
			}
			else if (missionType == 50) {
				introScreen.rectTransform.anchoredPosition = new Vector2 (-57f, -164f);
			} else if(missionType == 5 || missionType == 42) {
				if (step == 1) {
					introScreen.rectTransform.anchoredPosition = new Vector2 (393f, 147f);
				} else if (step == 2) {
					introScreen.rectTransform.anchoredPosition = new Vector2 (253f, -139f);
				} else if (step == 3) {
					introScreen.rectTransform.anchoredPosition = new Vector2 (393f, 147f);
				}

			}
			// The panel copies the target's local rotation and resets its scale, so the target's
			// local scale does not affect it.
			introScreen.rectTransform.localRotation = rect.localRotation;
			introScreen.transform.localScale = new Vector3 (1f, 1f, 1);
			introTextLabel.text = GameText.getInstance ().langMap [introSpeechId];

			// Cancelling first stops an earlier punch tween on the label, so a new tween does not
			// start from a half-scaled label.
			LeanTween.cancel(introTextLabel.gameObject);
			introTextLabel.transform.localScale = new Vector3(1f, 1f, 1f);
			LeanTween.scale ( introTextLabel.GetComponent<RectTransform> (), new Vector3(1.15f, 1.15f, 1.15f), 0.8f).setEase(LeanTweenType.punch);

		}

		/// <summary>
		/// Hides the panel, then advances the step by type. Types 9 and 17 at step 2 go to 3 and
		/// point at the complete button. Type 23 at step 2 collects the mission. Type 41 goes 0 to
		/// 1 to 2 over two taps. Type 37 goes to 1. Types 46, 47 and 49 go from 0 to 2.
		/// </summary>
		public void OnClickIntroScreen() {
			introScreen.gameObject.SetActive (false);
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 9 || type == 17) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () == 2) {
					profile.setUserSpecial(3);
					AssignPointerToFinishMission (MissionBoard.GetInstance ().missionCompleteButton);
				}
			} else if (type == 50) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () == 0) {
					profile.setUserSpecial (1);
					CheckIfThisMissionHasIntro ();
				}
			} else if (type == 37) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () == 0) {
					profile.setUserSpecial (1);
					CheckIfThisMissionHasIntro ();
				}
			} else if (type == 23) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () == 2) {
					MissionBoard.GetInstance ().OnCollectMission ();
				}
			} else if (type == 41) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () == 0) {
					profile.setUserSpecial (1);
					CheckIfThisMissionHasIntro ();
				} else if(profile.getUserSpecial () == 1) {
					profile.setUserSpecial(2);
					CheckIfThisMissionHasIntro();
				}
			} else if (type == 46 || type == 47 || type == 49 || type == 37) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () == 0) {
					profile.setUserSpecial (2);
					CheckIfThisMissionHasIntro ();
				}
			} else if (type == 5 || type == 42) {

				// After the first boss speech, setting 316 moves from 1 to 2. The second speech is
				// then shown by the hero menu with the pointer on anchor 0. Once the setting is 2,
				// later taps only hide the pointer.
				if (introScreenForBattle == 3) {
					MissionBoard.GetInstance ().ResumeBossMission ();
				} else {
					
					DataObject.UserSetting userSetting = StaticDataManager.getUserSettingMapItem (316);
					if ( (double)userSetting.getItemValue () < 2) {
						StaticDataManager.setUserSettingMapValue(316, 2);
						PointIntroScreen(BigUIScript.GetInstance ().HeroMenu, 4200029, type, 2);
						handPointer.gameObject.SetActive (true);
						TransformTo(0);
					} else {
						handPointer.gameObject.SetActive (false);
					}
				}
			}


			// Runs for every type. When the last speech was the one from ShowRebornIntro (4200068)
			// or PlayFirstTimeTravelIntro (4200066), the pointer is hidden after the tap.
			if (currentSpeechId == 4200068 || currentSpeechId == 4200066) {
				handPointer.gameObject.SetActive (false);
			}
		}


		/// <summary>
		/// Collecting moves type 27 to step 2, which has no branch, so the pointer is handed to the
		/// fallback.
		/// </summary>
		public void OnCollectAchievement() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 27) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(2);
				CheckIfThisMissionHasIntro();
			}
		}

		/// <summary>
		/// Only steps 0 and 1 move to 1; after collection the step stays.
		/// </summary>
		public void OnTapAchievement() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 27) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial() < 2) {
					profile.setUserSpecial(1);
					CheckIfThisMissionHasIntro();
				}
			}
		}

		/// <summary>
		/// The pointer is first moved back under this object, so it is not left inside the closing
		/// screen. Steps below 2 then go back to 0.
		/// </summary>
		public void OnExitAchievement() {
			handPointer.transform.SetParent(this.gameObject.transform, false);
			handPointer.gameObject.SetActive (false);
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();

			if (type == 27) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial() < 2) {
					profile.setUserSpecial(0);
					CheckIfThisMissionHasIntro();
				}
			}
		}

		/// <summary>
		/// Sets step 3 unconditionally for type 28.
		/// </summary>
		public void OnCollectMonsterReward() {
			
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 28) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(3);
				CheckIfThisMissionHasIntro();
			}
		}

		/// <summary>
		/// Steps below 3 move to 2, which points at the collection's button.
		/// </summary>
		public void OnTapMonsterCollection() {
			
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 28) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial() < 3) {
					profile.setUserSpecial(2);
					CheckIfThisMissionHasIntro();
				}
			}
		}

		/// <summary>
		/// Reparents and hides the pointer first. Steps below 3 then go back to 1, which re-checks
		/// the visible list.
		/// </summary>
		public void OnExitMonsterColl() {
			handPointer.transform.SetParent(this.gameObject.transform, false);
			handPointer.gameObject.SetActive (false);
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();

			if (type == 28) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial() < 3) {
					profile.setUserSpecial(1);
					CheckIfThisMissionHasIntro();
				}
			}
		}

		/// <summary>
		/// For type 23 below step 2, expanding sets step 1 and collapsing sets step 0.
		/// </summary>
		public void OnClickSkill(bool isExpand) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 23) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 2) {
					if(isExpand) {
						profile.setUserSpecial (1);
						CheckIfThisMissionHasIntro ();
					} else {
						profile.setUserSpecial (0);
						CheckIfThisMissionHasIntro ();
					}

				}
			}
		}

		/// <summary>
		/// Moves type 23 to step 2 unless it is already at 3 or beyond.
		/// </summary>
		public void OnUnlockNewSkill() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 23) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 3) {
					profile.setUserSpecial (2);
					CheckIfThisMissionHasIntro ();
				}
			}
		}

		/// <summary>
		/// Any tap sets step 1 for type 44, so the pointer at anchor 7 is not shown again.
		/// </summary>
		public void OnTapMultiplayerMode() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 44) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(1);
				CheckIfThisMissionHasIntro();
			}
		}

		/// <summary>
		/// Any tap sets step 1 for type 45, so the pointer at anchor 8 is not shown again.
		/// </summary>
		public void OnTapElementMissionMode() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 45) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(1);
				CheckIfThisMissionHasIntro();
			}
		}

		/// <summary>
		/// Jumps type 41 straight to the final exit step 6.
		/// </summary>
		public void OnTreasureRoomUnlock() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 41) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(6);
				CheckIfThisMissionHasIntro();
			}
		}

		/// <summary>
		/// Below step 6, opening the room sets step 3 and closing it sets step 2.
		/// </summary>
		public void OnClickTreasureRoom(bool isExpand) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 41) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 6) {

					if(isExpand) {
						profile.setUserSpecial (3);
						CheckIfThisMissionHasIntro ();
					} else {
						profile.setUserSpecial (2);
						CheckIfThisMissionHasIntro ();
					}

				}
			}
		}

		/// <summary>
		/// Below step 6, any loot tap sets step 5.
		/// </summary>
		public void OnTapLootItem() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 41) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 6) {

					profile.setUserSpecial (5);
					CheckIfThisMissionHasIntro ();
				}
			}
		}

		/// <summary>
		/// Below step 5, expanding the list sets 4 and collapsing sets 3. Once step 5 is reached,
		/// toggling the list no longer moves it back.
		/// </summary>
		public void OnTapExpandTreasureItemList(bool isExpand) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 41) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 5) {
					if(isExpand) {
						profile.setUserSpecial (4);
						CheckIfThisMissionHasIntro ();
					} else {
						profile.setUserSpecial (3);
						CheckIfThisMissionHasIntro ();
					}
				}
			}
		}

		/// <summary>
		/// For type 38 below step 2, expanding the shop sets 1 and collapsing sets 0.
		/// </summary>
		public void OnClickShop(bool isExpand) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 38) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 2) {
					if(isExpand) {
						profile.setUserSpecial (1);
						CheckIfThisMissionHasIntro ();
					} else {
						profile.setUserSpecial (0);
						CheckIfThisMissionHasIntro ();
					}
				}
			}
		}

		/// <summary>
		/// Only re-checks; the step is not changed here.
		/// </summary>
		public void OnClickPurchaseRichCoin() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 38) {
				CheckIfThisMissionHasIntro ();
			}
		}

		/// <summary>
		/// Steps below 3 go to 3, which points at the mission-complete button.
		/// </summary>
		public void OnTapRichChestBox() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 38) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 3) {
					profile.setUserSpecial (3);
					CheckIfThisMissionHasIntro ();
				}
			}
		}

		/// <summary>
		/// Steps below 3 go to 3, which schedules the follow-up notice.
		/// </summary>
		public void OnTapScreenBomb() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 46) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 3) {
					profile.setUserSpecial (3);
					CheckIfThisMissionHasIntro ();
				}
			}
		}

		/// <summary>
		/// Sets step 2 unconditionally for type 39.
		/// </summary>
		public void OnCombineSuperTool() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 39) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(2);
				CheckIfThisMissionHasIntro();
			}
		}

		/// <summary>
		/// Only the matching pair counts: tool 700 for type 50, 701 for 54 and 705 for 56. Any
		/// other tool id leaves the step unchanged.
		/// </summary>
		public void OnUpgradedSuperTool(int toolId) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 50 && toolId == 700) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(3);
				CheckIfThisMissionHasIntro();
			} else if (type == 54 && toolId == 701) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(3);
				CheckIfThisMissionHasIntro();
			} else if (type == 56 && toolId == 705) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(3);
				CheckIfThisMissionHasIntro();
			}
		}

		/// <summary>
		/// Type 50 maps expand and collapse to steps 2 and 1. Types 54 and 56 map them to 1 and 0.
		/// Step 3 and above are left alone.
		/// </summary>
		public void OnClickSuperTool(bool isExpand) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 50) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 3) {
					if(isExpand) {
						
						profile.setUserSpecial (2);
						CheckIfThisMissionHasIntro ();
					} else {
						profile.setUserSpecial (1);
						CheckIfThisMissionHasIntro ();
					}
				}
			} else if (type == 54 || type == 56 ) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 3) {
					if(isExpand) {
						profile.setUserSpecial (1);
						CheckIfThisMissionHasIntro ();
					} else {
						profile.setUserSpecial (0);
						CheckIfThisMissionHasIntro ();
					}
				}
			}
		}

		/// <summary>
		/// Has no upper guard, so pressing a tool button at step 3 still sets the step back to 2
		/// for the matching tool or 1 for any other.
		/// </summary>
		public void OnPressToolButton(int toolId) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 54) {
				if(toolId == 701) {
					DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
					profile.setUserSpecial (2);
					CheckIfThisMissionHasIntro ();
				} else {
					DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
					profile.setUserSpecial (1);
					CheckIfThisMissionHasIntro ();
				}
			} else if (type == 56) {
				if(toolId == 705) {
					DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
					profile.setUserSpecial (2);
					CheckIfThisMissionHasIntro ();
				} else {
					DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
					profile.setUserSpecial (1);
					CheckIfThisMissionHasIntro ();
				}
			}
		}

		/// <summary>
		/// Below step 3, expanding sets 1 and collapsing sets 0. At step 3 or above, collapsing
		/// detaches the pointer back under this object and hides it.
		/// </summary>
		public void OnClickCustomization(bool isExpand) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 40) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserSpecial () < 3) {
					if(isExpand) {
						profile.setUserSpecial (1);
						CheckIfThisMissionHasIntro ();
					} else {
						profile.setUserSpecial (0);
						CheckIfThisMissionHasIntro ();
					}
				}else if(!isExpand){
					handPointer.transform.SetParent(this.gameObject.transform, false);
					handPointer.gameObject.SetActive (false);
				}
			}
		}

		/// <summary>
		/// Called per equipment item. Only weapon 1001 gets the pointer, and only before step 2.
		/// The step is not changed here.
		/// </summary>
		public void OnSetupEquip(EquipListObjectItem item) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 40) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if (item.GetWeaponData ().getGameWeaponId () == 1001 && profile.getUserSpecial () < 2) {
					Transform t = item.gameObject.transform;
					handPointer.gameObject.SetActive (true);
					handPointer.rectTransform.localScale = new Vector3 (1.01f, -1.01f, 1.01f);
					handPointer.transform.SetParent (t, false);
					handPointer.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 80f, 0);
					handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);

				}
			}
		}

		/// <summary>
		/// When weapon 1001 is already unlocked, MissionBoard is told and the step jumps to 3, the
		/// exit button. Otherwise it goes to 2, the unlock button.
		/// </summary>
		public void OnEquipChange(EquipListObjectItem item, bool isUnlockedAlready) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 40 && item.GetWeaponData ().getGameWeaponId () == 1001) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(isUnlockedAlready) {
					MissionBoard.GetInstance ().OnUnlockWeapon ();
					profile.setUserSpecial (3);
					CheckIfThisMissionHasIntro ();

				} else {
					profile.setUserSpecial (2);
					CheckIfThisMissionHasIntro ();
				}
			}
		}

		/// <summary>
		/// Sets step 3 unconditionally for type 40.
		/// </summary>
		public void OnEquipUnlocked() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 40) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(3);
				CheckIfThisMissionHasIntro();
			}
		}

		/// <summary>
		/// Types 9 and 17 to 22 pair with hero ids 0 to 6 in order (9 with 0, 17 with 1, up to 22
		/// with 6). Any level-up of the paired hero sets step 2. Types 10 and 11 need hero 1 or 2
		/// to reach level 2. Type 2 only re-checks while the mission id is under 5.
		/// </summary>
		public void OnClickHeroLevelUp(int heroId, double level) {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 9 && heroId == 0) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(2);
				CheckIfThisMissionHasIntro();
			} else if (type == 17 && heroId == 1) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(2);
				CheckIfThisMissionHasIntro();
			} else if (type == 18 && heroId == 2) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(2);
				CheckIfThisMissionHasIntro();
			} else if (type == 19 && heroId == 3) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(2);
				CheckIfThisMissionHasIntro();
			} else if (type == 20 && heroId == 4) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(2);
				CheckIfThisMissionHasIntro();
			} else if (type == 21 && heroId == 5) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(2);
				CheckIfThisMissionHasIntro();
			} else if (type == 22 && heroId == 6) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(2);
				CheckIfThisMissionHasIntro();
			}

			if (type == 10 && heroId == 1 && level >= 2) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();

				profile.setUserSpecial (2);
				CheckIfThisMissionHasIntro ();

			} else if (type == 11 && heroId == 2 && level >= 2) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();

				profile.setUserSpecial (2);
				CheckIfThisMissionHasIntro ();
			}

			if (type == 2) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if(profile.getUserCurrentMissionId () < 5 && type != 9) {
					CheckIfThisMissionHasIntro();
				}
			}
		}

		/// <summary>
		/// Sets step 4 unconditionally for type 41.
		/// </summary>
		public void OnClickRoomIntro() {
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			if (type == 41) {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				profile.setUserSpecial(4);
				CheckIfThisMissionHasIntro();
			}
		}

		/// <summary>
		/// Reparents without keeping world space, then copies the anchor's local placement, so the
		/// pointer sits exactly where the anchor sits in the same parent. The scale is always reset
		/// to the flipped form, and callers override scale or rotation afterwards when they need
		/// another look.
		/// </summary>
		private void TransformTo(int step) {
			RectTransform rect = referencePointers [step];
			handPointer.gameObject.SetActive (true);
			handPointer.rectTransform.localScale = new Vector3 (1.01f, -1.01f, 1.01f);
			handPointer.transform.SetParent(rect.parent, false);
			handPointer.GetComponent<RectTransform>().anchoredPosition = rect.anchoredPosition;
			handPointer.GetComponent<RectTransform>().localRotation = rect.localRotation;

		}

		/// <summary>
		/// Places the pointer on the countdown button at index step, at a fixed offset with
		/// rotation cleared.
		/// </summary>
		private void TransformToSkill(int step) {

			GameObject target = BigUIScript.GetInstance ().countDownButtons [step];
			handPointer.transform.SetParent (target.transform, false);
			handPointer.gameObject.SetActive (true);
			handPointer.rectTransform.localScale = new Vector3 (1.01f, -1.01f, 1.01f);
			handPointer.rectTransform.anchoredPosition3D = new Vector3 (30, 120f, 0f);
			handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3(0, 0, 0);
		}

		/// <summary>
		/// Scans only the cells the scroller currently shows. The last cell with a matching tool id
		/// wins, and no match leaves the pointer untouched.
		/// </summary>
		private void PointToTreasureRoomItem(int targetId) {
			for (int i = 0; i < TreasureController.GetInstance ().myScroller.GetActiveCellView ().Count; i++) {
				TreasureRoomItemScript itemScript = (TreasureRoomItemScript)TreasureController.GetInstance ().myScroller.GetActiveCellView () [i];
				if (itemScript.GetTool ().getGameWeaponId () == targetId) {
					handPointer.transform.SetParent (itemScript.transform, false);
					handPointer.gameObject.SetActive (true);
					handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
					handPointer.rectTransform.anchoredPosition3D = new Vector3 (160, -85, 0f);
					handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
				}
			}
		}

		/// <summary>
		/// Matches on achievement type rather than id, within the currently shown cells.
		/// </summary>
		private void PointToAchievementItem(int targetId) {
			for (int i = 0; i < ArchControllerScript.GetInstance().myScroller.GetActiveCellView().Count; i++) {
				ArchObjectScript itemScript = (ArchObjectScript)ArchControllerScript.GetInstance().myScroller.GetActiveCellView () [i];
				if (itemScript.casheGA.getGameAchievementType () == targetId) {
					handPointer.transform.SetParent (itemScript.transform, false);
					handPointer.gameObject.SetActive (true);
					handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
					handPointer.rectTransform.anchoredPosition3D = new Vector3 (350, -110, 0f);
					handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
				}
			}
		}

		/// <summary>
		/// Matches on character id among shown hero cells. It differs from PointToUnlockHero only
		/// in its vertical offset (-155 versus -135).
		/// </summary>
		private void PointToHeroLevelUp(int targetId) {
			for (int i = 0; i < HeroListControllerScript.GetInstance ().myScroller.GetActiveCellView ().Count; i++) {
				HeroListObjectScript itemScript = (HeroListObjectScript)HeroListControllerScript.GetInstance ().myScroller.GetActiveCellView()[i];
				if (itemScript.GetHeroData ().getCharacterId () == targetId) {
					handPointer.transform.SetParent (itemScript.transform, false);
					handPointer.gameObject.SetActive (true);
					handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
					handPointer.rectTransform.anchoredPosition3D = new Vector3 (32, -155, 0f);
					handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
				}
			}
		}

		/// <summary>
		/// Reparents beside the attack label and copies its rotation with a fixed offset.
		/// </summary>
		private void PointToHeroAttackBox() {
			handPointer.gameObject.SetActive (true);
			RectTransform rect = BigUIScript.GetInstance ().heroAttackLabelPart.GetComponent<RectTransform> ();
			handPointer.rectTransform.localScale = new Vector3 (1.01f, -1.01f, 1.01f);
			handPointer.transform.SetParent(rect.parent, false);
			handPointer.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(42, 185, 0f);
			handPointer.GetComponent<RectTransform>().localRotation = rect.localRotation;
		}

		private void PointToUnlockHero(int targetId) {
			for (int i = 0; i < HeroListControllerScript.GetInstance ().myScroller.GetActiveCellView ().Count; i++) {
				HeroListObjectScript itemScript = (HeroListObjectScript)HeroListControllerScript.GetInstance ().myScroller.GetActiveCellView()[i];
				if (itemScript.GetHeroData ().getCharacterId () == targetId) {
					handPointer.transform.SetParent (itemScript.transform, false);
					handPointer.gameObject.SetActive (true);
					handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
					handPointer.rectTransform.anchoredPosition3D = new Vector3 (32, -135, 0f);
					handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
				}
			}
		}

		/// <summary>
		/// Searches every equipment item inside every shown row. The last match across all rows
		/// wins.
		/// </summary>
		private void PointToWeaponBoardItem(int targetId) {
			for (int i = 0; i < EquipControllerScript.GetInstance ().myScroller.GetActiveCellView ().Count; i++) {
				EquipObjectScript itemScript = (EquipObjectScript)EquipControllerScript.GetInstance ().myScroller.GetActiveCellView () [i];
				foreach (EquipListObjectItem item in itemScript.GetEquipList()) {
					if (item.GetWeaponData ().getGameWeaponId () == targetId) {
						handPointer.transform.SetParent (item.transform, false);
						handPointer.gameObject.SetActive (true);
						handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
						handPointer.rectTransform.anchoredPosition3D = new Vector3 (60, -85, 0f);
						handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
					}
				}
			}
		}

		private void PointToUnlockSkill(int targetId) {
			for (int i = 0; i < SkillControllerScript.GetInstance ().myScroller.GetActiveCellView ().Count; i++) {
				SkillObjectScript itemScript = (SkillObjectScript)SkillControllerScript.GetInstance ().myScroller.GetActiveCellView () [i];
				if (itemScript.GetSkillData ().getGameComboId () == targetId) {
					handPointer.transform.SetParent (itemScript.transform, false);
					handPointer.gameObject.SetActive (true);
					handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
					handPointer.rectTransform.anchoredPosition3D = new Vector3 (50, -130, 0f);
					handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
				}
			}
		}

		/// <summary>
		/// Shop cells without a tool are skipped before the id comparison.
		/// </summary>
		private void PointToUsePurchase(int targetId) {
			for (int i = 0; i < ShopControllerScript.GetInstance ().myScroller.GetActiveCellView ().Count; i++) {
				ShopObjectScript itemScript = (ShopObjectScript)ShopControllerScript.GetInstance ().myScroller.GetActiveCellView () [i];
				if (itemScript.GetTool () != null && itemScript.GetTool ().getGameWeaponId () == targetId) {
					handPointer.transform.SetParent (itemScript.transform, false);
					handPointer.gameObject.SetActive (true);
					handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
					handPointer.rectTransform.anchoredPosition3D = new Vector3 (160, -120, 0f);
					handPointer.GetComponent<RectTransform> ().eulerAngles = new Vector3 (0, 0, 0);
				}
			}
		}



		/// <summary>
		/// Returns true only once: when user setting 316 is 0, it is set to 1, the UI is centered
		/// and a notice is played. OnClickIntroScreen later moves the setting to 2.
		/// </summary>
		public bool CheckIfNeedBossChallengeIntro() {
			DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
			int type = (int)MissionBoard.GetInstance ().GetCurrentMissionType ();
			DataObject.UserSetting userSetting = StaticDataManager.getUserSettingMapItem (316);
			if ( (double)userSetting.getItemValue () == 0) {
				BigUIScript.GetInstance ().UiCenter ("None");
				StaticDataManager.setUserSettingMapValue(316, 1);
				ScreenNotification.GetInstance ().PlayNotice (GameText.getInstance ().langMap [4200028]);
				return true;
			} 
			return false;
		}

		/// <summary>
		/// Raises the step to at least 2 without lowering it, so 0 becomes 2 and 3 stays 3.
		/// SetParent keeps the world pose, and the local values are then overwritten.
		/// </summary>
		public void AssignPointerToFinishMission(Button target) {
			DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
			profile.setUserSpecial (System.Math.Max (2, profile.getUserSpecial ()));
			handPointer.gameObject.SetActive(true);
			handPointer.transform.SetParent(target.transform);
			handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
			handPointer.rectTransform.anchoredPosition3D = new Vector3(0f , -100f, 0f);
			handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 0);
		}

		/// <summary>
		/// Set in Awake; if several instances wake, the last one is returned by GetInstance.
		/// </summary>
		private static IntroManager instance;

		/// <summary>
		/// Last speech id shown or queued. It is never reset here, so a speech cannot replay its
		/// full setup until a different id has been shown.
		/// </summary>
		int currentSpeechId = 0;

		void Awake()
		{
			instance = this;
			// Registering here makes OnReady re-run the button check when the game starts.
			MissionManager.SubscribeStartGame (this);
		}


		void Start()
		{
			// Each mission-id change re-runs only the button visibility, not the pointer logic.
			StaticDataManager.getInstance ().SubscribeMissionId (
				delegate() {
					CheckAllButtons ();
				});

		}



		public static IntroManager GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// Shows while user setting 149 is 2 or below after truncation, so 2.7 still counts as 2.
		/// This method does not change the setting.
		/// </summary>
		public void PlayFirstTimeTravelIntro() {
			DataObject.UserSetting userSetting = StaticDataManager.getUserSettingMapItem (149);
			if ((int)(double)userSetting.getItemValue () <= 2) {

				PointIntroScreen(referencePointers[1].gameObject, 4200066, 999);
				handPointer.gameObject.SetActive (true);
				// SetParent keeps the world pose, and the scale, position and rotation set next
				// are local to anchor 1.
				handPointer.transform.SetParent(referencePointers[1].transform);
				handPointer.rectTransform.localScale = new Vector3 (1.01f, 1.01f, 1.01f);
				handPointer.rectTransform.anchoredPosition3D = new Vector3(-8 , -30f, 0f);
				handPointer.GetComponent<RectTransform>().eulerAngles = new Vector3(0, 0, 0);
			}
		}

		/// <summary>
		/// The diamond, multiplier, element buttons and speech panel are always hidden. The
		/// remaining controls are hidden only in a first-round game, so later rounds keep them as
		/// they were.
		/// </summary>
		private void HideAllButtons() {

			DiamondEmitterManager2D diaManager = DiamondEmitterManager2D.GetInstance ();
			if (diaManager != null) {
				diaManager.diamondObj.SetActive (false);
			}

			multiplerButton.gameObject.SetActive (false);
			elementButton.gameObject.SetActive (false);
			if (StaticDataManager.IsFirstRoundGame ()) {
				BigUIScript.GetInstance ().mainCubeIcon.SetActive(false);
				achievementButton.SetActive (false);
				heroTabButton.gameObject.SetActive (false);
				baseButton.gameObject.SetActive (false);
				superToolButton.gameObject.SetActive (false);

				purchaseButton.gameObject.SetActive (false);
			}

			introScreen.gameObject.SetActive (false);
		}

		public bool CanShowAngelNow() {
			if (StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId () >= minAngelShowingMission) {
				return true;
			} 
			return false;
		}

		/// <summary>
		/// TransformTo runs first so the pointer takes anchor 19's parent. The position and
		/// rotation are then replaced. The speech uses layout type 777, and its id makes a later
		/// panel tap hide the pointer.
		/// </summary>
		public void ShowRebornIntro() {
			BigUIScript.GetInstance ().UiCenter ("None", false);
			introScreen.gameObject.SetActive (true);
			TransformTo (19);
			handPointer.GetComponent<RectTransform>().anchoredPosition = new Vector2 (391.5f ,9);
			handPointer.transform.localRotation = Quaternion.Euler(0, 0, 90);
			PointIntroScreen(referencePointers [19].gameObject, 4200068, 777);
		}

		public void StopRebornIntro() {
		}

	}
}

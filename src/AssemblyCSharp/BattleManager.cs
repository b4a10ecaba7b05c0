/*
 * Runs the tap battle. It holds the current and queued enemies and turns taps, long presses,
 * skills, helper attacks, bombs and guns into PlayerHpBar damage and floating damage words. Most
 * damage paths reduce the HP bar, use the crush items' HP as the remainder for crush objects, and
 * run the KO only while the enemy is not yet KO; the KO callback asks MissionManager for the next
 * wave. OnReady builds the scene references. Update does nothing until StartMasterUpdate, then
 * drives the angel, movie-reward, blur, idle-camera and bonus timers. The camera pairs a normal or
 * menu mode with one of four positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.UI;



namespace AssemblyCSharp
{
	/// <summary>
	/// The single BattleManager is stored in a static field by both Awake and InitBattle, and other
	/// objects read it through GetInstance. It receives long-press gestures as ILongPressListener
	/// and the start signal as IReadyListener.
	/// </summary>
	public class BattleManager : MonoBehaviour, ILongPressListener, IReadyListener
	{
		public enum GameMode { Normal = 0, Map3D = 2, Crush = 3, Boss = 4, SuperBoss = 4, BonusGlass = 5 }
		public GameObject fullScreenRed;
		public ParticleSystem KOParticle;
		public ParticleSystem centerGainParticle;
		public ParticleSystem centerElementParticle;
		public ParticleSystem[] DamageParticles;
		public ParticleSystem[] ClickParticles;
		public ParticleSystem[] HitCountParticles;
		public ParticleSystem critcalHitPE;
		public ParticleSystem superComboHitPE;
		/// <summary>
		/// Tap counter shared by MainCharacterAttack and TriggerGunAttack. Taken modulo each
		/// particle array's length, it rotates through the pooled click, hit-count and damage
		/// particle systems, so a new tap restarts a different system instead of cutting off the
		/// one just played.
		/// </summary>
		private int tapPtr;
		public GameObject levelUpParticle_ref;
		public ParticleSystem charge_attackPE;
		private ParticleSystem levelUpParticle;
		public ParticleSystem missionCompleteParticle;
		public GameObject damageWord_normal_ref;
		/// <summary>
		/// Pool of floating damage words. PlayDamageWord dequeues from it and hands it to every
		/// word it shows. It creates a new word from damageWord_normal_ref when the queue is empty
		/// or yields a destroyed entry.
		/// </summary>
		private Queue<ReuseDamageWord> damageWordNormal_Queue = new Queue<ReuseDamageWord>();
		/// <summary>
		/// The enemy that every attack method hits.
		/// </summary>
		private EnemyModel currentEnemyModel;
		/// <summary>
		/// Boss stored by RemoveCurrentEnemy(true) so that RestoreBossToNextPhase can queue it
		/// again.
		/// </summary>
		private EnemyModel bossModelInGame;
		/// <summary>
		/// Normal enemy saved by SwapNextEnemy(true) and queued again by RestoreEnemyToNextPhase.
		/// </summary>
		private EnemyModel enemyInGame;
		/// <summary>
		/// Queued enemy that SwapNextEnemy promotes to currentEnemyModel; StartNextWave keeps it
		/// hidden.
		/// </summary>
		private EnemyModel nextEnemyModel;
		private PlayerHpBar enemyHpBar;


		public Dictionary<int,EnemyModel> enemyMap = new Dictionary<int, EnemyModel>();



		public GameObject cam_attackPosition;
		public GameObject cam_idlePosition;
		public GameObject cam_SpaceShipAttackPos;
		public GameObject cam_BigImpactHitPos;
		public GameObject cam_menu_idlePosition;
		public GameObject cam_menu_attackPosition;
		public GameObject cam__menu_SpaceShipAttackPos;
		public GameObject cam_menu_BigImpactHitPos;
		private GameObject CameraGroup;
		/// <summary>
		/// Camera mode: 0 selects the normal anchors and 1 the menu anchors. SwitchCamera reads it
		/// to choose MoveToNormalMode or MoveToMenuMode, and PlayDamageWord shifts words left in
		/// mode 1.
		/// </summary>
		private int currentCameraMode;
		/// <summary>
		/// Camera position index: 1 idle, 2 attack, 3 spaceship attack, 4 big-impact hit, each
		/// mapped to the matching anchor of the current mode. It starts at idle.
		/// </summary>
		private int currentPosition = 1;
		/// <summary>
		/// Seconds until the camera returns to idle. Attacks set it to 3, and Update counts it down
		/// and calls ResumeMainCameraToIdle when it reaches zero.
		/// </summary>
		private float timeLeftToIdle;
		/// <summary>
		/// While set, ResumeMainCameraToIdle leaves the camera where it is, and taps do not pull it
		/// to the attack view. The combo zoom, pause and customize views set it.
		/// </summary>
		private bool cameraLock;

		/// <summary>
		/// Cooldowns in seconds given to the angel timer by InitBattle and OnFinishCollectBox: the
		/// first after a missed box, the second after a collected one. Both are 500 here.
		/// </summary>
		private ObscuredDouble DEFAULT_NEXT_ANGEL_TIME_IN_SEC = 500;
		private ObscuredDouble DEFAULT_NEXT_ANGEL_TIME_LONG = 500;

		/// <summary>
		/// Seconds until LanuchAngelIfReady may start the angel carrier. Update lowers it every
		/// frame without clamping, so it can go negative, and any value at or below zero counts as
		/// ready. InitBattle replaces the starting 300 with the default.
		/// </summary>
		private ObscuredDouble timeInSecLeftToNextAngel = 300;
		/// <summary>
		/// Countdowns in seconds started by ResetMoneyBoxBonus (50) and ResetAutoTapBonus (330).
		/// When Update takes one to zero, it raises hasMoneyBox or hasAutoTap.
		/// </summary>
		private ObscuredDouble moneyBoxChecker = 0;
		private ObscuredDouble autoTapChecker = 0;
		/// <summary>
		/// Seconds until IsTimeForMovie may offer the movie treasure again; Update only lowers it
		/// while it is positive.
		/// </summary>
		private ObscuredDouble timeForNextMovieTreasure = 200;
		/// <summary>
		/// Seconds until the movie icon is enabled; zero means no countdown is running.
		/// InitCountDownMovieClip and ReloadNextMovieClipIcon start it.
		/// </summary>
		private ObscuredDouble countDownForMovieIcon = 0;

		/// <summary>
		/// Seconds until ReloadNextMovieClipIcon runs again once the daily limit of 15 has been
		/// reached; zero means no countdown is running.
		/// </summary>
		private ObscuredDouble nextCheckMovieIconPeriod = 0;

		/// <summary>
		/// Set while skill 1 or a combo camera runs. While it is set, MainCharacterAttack deals no
		/// damage and OnClickSkill skips helper combos and the spaceship animation.
		/// </summary>
		private bool comboLock;
		/// <summary>
		/// Keeps LanuchAngelIfReady from starting a second angel until OnFinishCollectBox clears
		/// it.
		/// </summary>
		public bool isAnyAngelShowing;
		public bool isBigAngelShowing;
		private GameObject sceneRef;
		private bool hasInitAutoTap;
		private bool hasInitMoneyBox;
		private bool hasMoneyBox;
		private bool hasAutoTap;
		/// <summary>
		/// Gate for the whole body of Update; StartMasterUpdate sets it and nothing here clears it.
		/// </summary>
		private bool masterUpdateCounter;

		/// <summary>
		/// Multiplier checked against two thresholds: above 1.2, taps land extra hits in
		/// MainCharacterAttack; above 1.10, SetSpeedUpFactor speeds up the hero animation. The
		/// starting value 1.0002 passes neither.
		/// </summary>
		private ObscuredDouble speedUpFactor = 1.0002;
		/// <summary>
		/// Makes InitCountDownMovieClip run only once per instance, so later focus events do not
		/// restart the movie-icon countdown.
		/// </summary>
		private bool initedFromMission;

		public GameObject[] heroComboCameraPosition;
		public GameObject ChestBoxAllPart;
		public OnScreenTreasureBox treasureBox;

		public OnScreenBomb onScreenBomb;
		public OnScreenBomb onScreenGun;

		private HeroHelperManager helperManager;
		private static BattleManager instance = null;
		private SpecialEffectTag specialEffectTag;

		private CoinsEmitterManager2D coinsManager;

		private WarriorManager mainHero;
		private WarriorManager helperHero;

		private Animator mainHero_Animator;
		private GameCharacter mainHeroObject;

		private GameObject tapAttackButton;
		private GameObject tapAttackButtonLongPress;
		private LongPressMovingBar longPressRingPower;
		/// <summary>
		/// Set while the game is paused or the customize view is open. While it is set,
		/// OnClickSkill ignores skills and OnFinishCollectBox leaves the camera alone.
		/// </summary>
		private bool customizeLock;
		private MissionManager missionManager;
		public bool isReadyToFight;

		private Colorful.RadialBlur RadialBlur_ForSkill;
		public AdsManager adsm;
		private BigUIScript bigUIScript;

		/// <summary>
		/// Zoom-blur state for skills. The flag ramps the RadialBlur darkness up, the count
		/// measures the hold in seconds against the hold time, and the zoom-out speed is then
		/// subtracted from the darkness each frame.
		/// </summary>
		private bool zoomBlurForSkill;
		private float zoomBlurForSkill_Count;
		private float zoomBlurForSkill_Hold;
		private float zoomBlurForSkill_ZoomOutSpeed;



		/// <summary>
		/// Publishes the instance as soon as the component wakes and registers with MissionManager
		/// for the start-game signal.
		/// </summary>
		void Awake ()
		{
			instance = this;
			MissionManager.SubscribeStartGame (this);

		}


		public static BattleManager GetInstance(){
			return instance;
		}



		/// <summary>
		/// Looks up scene objects and manager singletons by name or type. Everything that reads
		/// enemyHpBar, helperManager, coinsManager or the blur needs this to have run first. It
		/// also restarts the angel cooldown at its default. If Camera.main has no RadialBlur the
		/// field stays null, and Update checks for that.
		/// </summary>
		public void InitBattle(){
			instance = this;
			CameraGroup = GameObject.Find ("CameraGroup");
			helperManager = HeroHelperManager.GetInstance ();
			coinsManager = CoinsEmitterManager2D.GetInstance ();
			sceneRef = GameObject.Find ("3DScene");
			enemyHpBar = PlayerHpBar.GetInstance ();
			specialEffectTag = SpecialEffectTag.GetInstance ();
			timeInSecLeftToNextAngel = DEFAULT_NEXT_ANGEL_TIME_IN_SEC;
			RadialBlur_ForSkill = Camera.main.GetComponent<Colorful.RadialBlur>() ;
			longPressRingPower = GameObject.FindObjectOfType<LongPressMovingBar> ();

		}



		/// <summary>
		/// Builds the references, then keeps one of the two hero objects according to the element
		/// type of main hero 1 in the profile. Type 0 keeps the blade warrior and destroys the
		/// phoenix; any other type does the reverse. The kept hero's WarriorManager and Animator
		/// feed every attack and skill method.
		/// </summary>
		public void OnReady () {
			InitBattle ();

			mainHeroObject = StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1];
			if(mainHeroObject.getElementType() == 0){
				mainHero = GameObject.Find("Blade_Warrior_Main").GetComponent<WarriorManager>();
				mainHero_Animator = mainHero.GetComponent<Animator>();
				Destroy(GameObject.Find("Akane_phoenix"));
			}else {
				mainHero = GameObject.Find ("Akane_phoenix").GetComponent<WarriorManager>();
				mainHero_Animator = mainHero.GetComponent<Animator>();
				Destroy(GameObject.Find("Blade_Warrior_Main"));
			}
			mainHero.InitAndEnable ();

		}
		/// <summary>
		/// MissionManager used by KOBossAndNextMission and the boss-retry methods; it must be
		/// registered before the first KO.
		/// </summary>
		public void RegisterMissionManager(MissionManager _missionManager){
			missionManager = _missionManager;
		}

		public void InitCurrentEnemy(EnemyModel enemy){
			currentEnemyModel = enemy;
		}

		/// <summary>
		/// Hides the previously queued enemy before replacing it, so only the newly queued model
		/// stays active in the waiting slot.
		/// </summary>
		public void InitNextEnemy(EnemyModel enemy){
			if (nextEnemyModel != null) {
				nextEnemyModel.gameObject.SetActive(false);
			}
			nextEnemyModel = enemy;
		}

		/// <summary>
		/// Promotes the queued enemy to current. With saveCurrentEnemy, the outgoing enemy is kept
		/// in enemyInGame for RestoreEnemyToNextPhase. The outgoing model then plays its KO with an
		/// empty callback, so no next wave is requested from here. nextEnemyModel is not cleared,
		/// so both slots point at the same model until InitNextEnemy is called.
		/// </summary>
		public void SwapNextEnemy(bool saveCurrentEnemy){
			if (saveCurrentEnemy) {
				enemyInGame = currentEnemyModel;
			}
			if (currentEnemyModel != null) {
				currentEnemyModel.RunKO (false, ()=>{});
			}
			currentEnemyModel = nextEnemyModel;
		}

		/// <summary>
		/// Hides the current enemy; a boss is also stored so RestoreBossToNextPhase can queue it
		/// for a later phase. currentEnemyModel must not be null.
		/// </summary>
		public void RemoveCurrentEnemy(bool isBoss){
			currentEnemyModel.gameObject.SetActive (false);
			if (isBoss) {
				bossModelInGame = currentEnemyModel;
			}
		}

		/// <summary>
		/// Both restore methods only fill the queued slot; the model becomes current on the next
		/// SwapNextEnemy.
		/// </summary>
		public void RestoreBossToNextPhase(){
			nextEnemyModel = bossModelInGame;
		}
		public void RestoreEnemyToNextPhase(){
			nextEnemyModel = enemyInGame;
		}

		/// <summary>
		/// Returns whatever enemy is current, boss or not.
		/// </summary>
		public EnemyModel GetMainBoss(){
			return currentEnemyModel;
		}

		/// <summary>
		/// After a 0.5 delay through StaticHelper.DispatchAfter, shows the current enemy, hides the
		/// queued one and initialises the current enemy against the HP bar. Errors while toggling
		/// the objects are logged so the rest still runs, but a null current enemy throws at Init.
		/// isReadyToFight turns true at once in normal battles; against a boss in an AI-clone
		/// mission it turns true only when the boss-appear effect calls back.
		/// </summary>
		public void StartNextWave()
		{
			StaticHelper.DispatchAfter (this, () => {
				try{
					if(currentEnemyModel !=null)
						currentEnemyModel.gameObject.SetActive(true);
					if(nextEnemyModel !=null)
						nextEnemyModel.gameObject.SetActive(false);
				}catch(Exception ex){
					Debug.LogError(ex.ToString());
				}
				// The bool from Init decides whether the center element particle shows; it is
				// stopped before playing so it restarts from the beginning.
				if (currentEnemyModel.Init (1, enemyHpBar)) {
					centerElementParticle.gameObject.SetActive (true);
					centerElementParticle.Stop ();
					centerElementParticle.Play ();
				} else {
					centerElementParticle.Stop();
					centerElementParticle.gameObject.SetActive(false);
				}
				helperManager.LookAtBossEnemy (currentEnemyModel);
				if (MissionBoard.GetInstance ().GetCurrentMissionType () == MissionBoardType.AI_CLONE_ENEMY &&
					currentEnemyModel.isBoss) {
					SoundFXManager.GetInstance().SwitchBackToBattle(SoundStateIndex.IN_DEVIL_BATTLE);
					BigUIScript.GetInstance().UiCenter ("None", false);
				
					// In devil challenges the boss effect receives the DevilReady level as a
					// string label; otherwise it gets an empty label.
					if (MissionBoard.GetInstance ().IsChallengeDevil () == 1) {
						EnemyBossAppearEffect.GetInstance ().Start_BossAppearEffect ((int)currentEnemyModel.GetEnemyId (), currentEnemyModel, () => {
							isReadyToFight = true;
						}, DevilReady.GetInstance().GetCurrentLevel()+"");
					} else {
						EnemyBossAppearEffect.GetInstance ().Start_BossAppearEffect ((int)currentEnemyModel.GetEnemyId (), currentEnemyModel, () => {
							isReadyToFight = true;
						},string.Empty);
					}
				} else {
					SoundFXManager.GetInstance().SwitchBackToBattle(SoundStateIndex.IN_NORMAL_BATTLE);
					isReadyToFight = true;
				}
			},0.5f);
		}

		public void SwitchGameMode_DisapperExistEnemy(){
			if (currentEnemyModel != null) {
				currentEnemyModel.SwitchGameMode();
			}
		}


		/// <summary>
		/// Parameterless form that Update calls every frame; it starts the angel only once the
		/// cooldown has run out.
		/// </summary>
		public void LanuchAngelIfReady(){
			LanuchAngelIfReady (false);
		}

		/// <summary>
		/// Starts the angel carrier when no angel is showing, the carrier exists, and either the
		/// call is forced or the cooldown is at or below zero. The flag it sets stops Update's
		/// per-frame calls from starting another angel before OnFinishCollectBox.
		/// </summary>
		public void LanuchAngelIfReady(bool isForceLanuch){
			if (!isAnyAngelShowing && (isForceLanuch || timeInSecLeftToNextAngel <= 0) && FlyingAngelCarrier.GetInstance () != null) {
				isAnyAngelShowing = true;
				FlyingAngelCarrier.GetInstance ().StartFlying (this);
			}
		}

		/// <summary>
		/// Forwards each long-press position to the power ring and to the hero, so both follow the
		/// held finger.
		/// </summary>
		public void OnLongPressGuesture(Vector3 hit){
			longPressRingPower.OnLongPress (hit);
			mainHero.OnBattleClickLong (hit);
		}

		/// <summary>
		/// On release, a full ring triggers the charge attack; otherwise the hero ends its long
		/// press normally.
		/// </summary>
		public void OnLongPressGuestureLeave(Vector3 hit){
			//Normal Attack
			if (longPressRingPower.isComplete) {
				timeLeftToIdle = 3.0f;
				SwitchCamera (2);
				charge_attackPE.Stop ();
				charge_attackPE.Play ();


				mainHero.RunChargeAttack ();
				// The hit lands 0.5 after the charge animation starts. The damage word shows a
				// fixed 100000, while the HP bar loses ten times the hero's final attack value;
				// with a final attack of 250, the bar drops 2500.
				StaticHelper.DispatchAfter(this, ()=>{
					iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("x", 2f, "time", 0.6f));
					currentEnemyModel.GetDamage(false,100000,true);
					PlayDamageWord(100000,currentEnemyModel.attackCenterPoint,false,true,1);
					ObscuredDouble enemyHpLeft = enemyHpBar.ReduceHp( mainHeroObject.getFinalAttackValue() * 10);
					if(currentEnemyModel.CheckIfCrushObject()){
						enemyHpLeft = currentEnemyModel.getCrueshItemsHP();
					}
					// The second CheckIfNotKO stops a hit on an already dying enemy from running
					// RunKO again and requesting a second wave.
					if (enemyHpLeft <= 0 && currentEnemyModel.CheckIfNotKO()) {
						currentEnemyModel.RunKO (()=>{
							KOBossAndNextMission();
						});
					}
				},0.5f);
			} else {
				mainHero.OnBattleClickLongLeave (hit);
			}
		}

		/// <summary>
		/// Called when the angel's box is done. Clears the angel flags, releases the camera lock
		/// and returns the camera to idle unless customizing. It then restarts the angel cooldown:
		/// in the guild-angel tutorial before wave 1, 5 seconds after a miss and 20 after a
		/// collect; otherwise the two default times. The prize id then selects the reward.
		/// </summary>
		public void OnFinishCollectBox(int prizeID,bool isBigAngel,bool hasCollected){

			isAnyAngelShowing = false;
			if(isBigAngel){
				isBigAngelShowing = false;
			}

			cameraLock = false;
			if (!customizeLock) {
				SwitchCamera (1);
			}


			if ((MissionBoardType)MissionBoard.GetInstance ().GetCurrentMissionType () == MissionBoardType.TUTORIAL_GUILD_ANGEL
				&& StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionWave () < 1) {
				if (!hasCollected) {
					timeInSecLeftToNextAngel = 5;
				} else {
					timeInSecLeftToNextAngel = 20;
				}
			}else{
				if (!hasCollected) {
					timeInSecLeftToNextAngel = DEFAULT_NEXT_ANGEL_TIME_IN_SEC;
				} else {
					timeInSecLeftToNextAngel = DEFAULT_NEXT_ANGEL_TIME_LONG;
				}
			}


			// Prize 3 resets the cooldown on every skill; prizes 1 and 2 are the ad's coins and
			// diamonds, the amounts the theater's ad gives.
			if (prizeID == 3) {
				CdAllSkill ();
			} else if (prizeID == 1) {
				// The coin reward is 20 times the ads bonus box value for the current mission; a
				// box value of 50 adds 1000 coins.
				StaticDataManager.getInstance ().AddCoinsValue (20 * FormulaUtils.GetCoinsValueForAdsBonusBox (StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId ()));
			} else if (prizeID == 2) {
				StaticDataManager.getInstance ().AddDiamondValue (5);
			}



		}

		/// <summary>
		/// The short forms default to not networked, not critical, player 1 and a normal word.
		/// </summary>
		public void ApplyDamageWithWord(ObscuredDouble attackDamageValue,bool isRandom,bool isCenterBig){
			ApplyDamageWithWord (attackDamageValue, isRandom, isCenterBig, false, false,false,1,false);
		}

		public void ApplyDamageWithWord(ObscuredDouble attackDamageValue,bool isRandom,bool isCenterBig,bool isPassedFromNetwork,int fromPlayer){
			ApplyDamageWithWord (attackDamageValue, isRandom, isCenterBig, isPassedFromNetwork, false,false,fromPlayer,false);
		}

		/// <summary>
		/// Applies a damage value from any source while the enemy is not KO. Critical hits add a
		/// camera shake, a particle and a sound. Damage goes to the multiplayer manager only if it
		/// did not arrive from the network, so received attacks are not sent back.
		/// </summary>
		public void ApplyDamageWithWord(ObscuredDouble attackDamageValue,bool isRandom,bool isCenterBig,bool isPassedFromNetwork,
			bool isCritical,bool hasDamageInterAction,int fromPlayer,bool superCombo){
			if (currentEnemyModel.CheckIfNotKO ()) {
				ObscuredDouble enemyHpLeft = enemyHpBar.ReduceHp (attackDamageValue);
				PlayDamageWord (attackDamageValue, currentEnemyModel.attackCenterPoint, isRandom, isCenterBig,fromPlayer,superCombo,true);
				if (isCritical) {
					iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("x", 2f, "time", 0.6f));
					critcalHitPE.Stop ();
					critcalHitPE.Play ();
					SoundFXManager.GetInstance ().PlayCriticalHit ();
				}
				if (BigUIScript.GetInstance ().GetMultiPlayerManager () != null && !isPassedFromNetwork) {
					BigUIScript.GetInstance ().GetMultiPlayerManager ().MultiPlayer_PassAttackWithWord (GameText.getInstance().Common_Network_HeroAttack, attackDamageValue);
				}
				// Plays the enemy's hit reaction with zero extra damage; the HP bar was already
				// reduced above.
				currentEnemyModel.GetDamage (false, 0, false);
				if(currentEnemyModel.CheckIfCrushObject()){
					enemyHpLeft = currentEnemyModel.getCrueshItemsHP();
				}
				if (enemyHpLeft <= 0 && currentEnemyModel.CheckIfNotKO()) {
					currentEnemyModel.RunKO (()=>{
						KOBossAndNextMission();
					});
				}
			}
		}


		/// <summary>
		/// Damage from one helper is its final attack value times the global hero-attack multiplier
		/// times the helper's own boost; for example, 120 × 1.5 × 2 = 360. For character id 3 the
		/// word shows a third of that, but the HP bar still loses the full amount. KO is checked on
		/// the passed model, while the crush check reads the current enemy.
		/// </summary>
		public void SmallHeroAttack(HeroHelper attackHero,EnemyModel model){
			if (model.CheckIfNotKO ()) {
				ObscuredDouble singleEffect = attackHero.GetHero().getFinalAttackValue() * SpecialEffectTag.totalHeroAttack * attackHero.GetAttackBoost();

				ObscuredDouble enemyHpLeft = enemyHpBar.ReduceHp (singleEffect);
				if (attackHero.GetHero ().getCharacterId () == 3) {
					PlayDamageWord (singleEffect / 3, model.attackCenterPoint, true, false, 1, false, false);
				} else {
					PlayDamageWord (singleEffect, model.attackCenterPoint, true, false, 1, false, false);
				}

				if(currentEnemyModel.CheckIfCrushObject()){
					currentEnemyModel.GetDamage(false,0);
					enemyHpLeft = currentEnemyModel.getCrueshItemsHP();
				}

				if (enemyHpLeft <= 0 && model.CheckIfNotKO()) {
					model.RunKO (()=>{
						KOBossAndNextMission();
					});
				}
			}
		}

		/// <summary>
		/// Kills a helper unless special effect 10 is active. TriggerUndeadShield starts that
		/// effect for 86400 seconds, so while the shield lasts this method does nothing.
		/// </summary>
		public void KillHeroRandomly(){
			if (!GetSpecialEffectTag ().CheckIfHasEffect (10)) {

				mainHero.PlayGetHurt ();
				currentEnemyModel.PlayAttack ();

				charge_attackPE.Stop ();
				charge_attackPE.Play ();

				iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("y", 2.5f, "time", 1.3f));

				LeanTween.alpha (fullScreenRed, 0.8f, 1.0f).setEase (LeanTweenType.punch);

				// Below IntroManager.MIN_KILL_HERO_MISSION no helper dies: the HP bar is sealed
				// and the challenge fails after 1 second.
				int currentMission = (int)StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId ();
				if (IntroManager.MIN_KILL_HERO_MISSION > currentMission) {
					enemyHpBar.SealDead ();
					StaticHelper.DispatchAfter (this, () => {
						BonusMissionNotice.GetInstance().PlayChallengeFailed();
						MissionBoard.GetInstance().OnFailedChallenge();
					},1);
					return;
				}

				SoundFXManager.GetInstance ().Play_Hurt_Voice ();
				// A victim is picked and the game saved before the limit check below.
				HeroHelper victim = helperManager.KillHeroRandomly ();
				SaveDataManager.SaveGame_Now ();

				// The killed count is compared before it is incremented. With the limit of 1, the
				// first call (count 0) removes the victim and raises the count to 1; the next call
				// sees 1 ≥ 1 and fails the challenge. AI-clone missions allow 2.
				int maxKillAllowed = 1;
				if (MissionBoard.GetInstance ().GetCurrentMissionType () == MissionBoardType.AI_CLONE_ENEMY) {
					maxKillAllowed = 2; 
				}
				if (victim == null || MissionBoard.GetInstance ().GetKilledHero () >= maxKillAllowed) {


					enemyHpBar.SealDead ();
					StaticHelper.DispatchAfter (this, () => {
						BonusMissionNotice.GetInstance().PlayChallengeFailed();
						MissionBoard.GetInstance().OnFailedChallenge();
					},1);
				} else {
					MissionBoard.GetInstance ().KilledHero ();
					SideNotification.GetInstance ().PlayHeroIsKilled ();
					Debug.Log("Time = " + FormulaUtils.CalReiveRemainTime (victim.GetHero ().getHp ()));
					helperManager.KillHeroInList (victim.GetHero ());
					enemyHpBar.ReCountForNextAttack ();

				}
				BigUIScript.GetInstance ().RefreshAttackLabel ();
			}
		}

		/// <summary>
		/// Handles one tap. Visuals and tap statistics always run; damage runs only when no combo
		/// lock holds, an enemy exists and it is not KO. The hit uses the critical or the normal
		/// formula, can repeat under a high speed-up factor, and triggers the KO at zero HP. The
		/// tap also emits bonus coins under the coin buff and swings the camera to the attack view
		/// for 3 seconds.
		/// </summary>
		public void MainCharacterAttack(Vector3 hitPoint,bool isLongPress){

			// The screen point is placed 10 units in front of the camera to get a world position
			// for the click particles. The jitter multiplies the coordinates, so it grows with the
			// distance from the world origin.
			Vector3 mousePosition = Input.mousePosition;
			mousePosition.z = 10f;
			mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

			ParticleSystem clickerParticle = ClickParticles[tapPtr%ClickParticles.Length];
			clickerParticle.transform.position = new Vector3(
				(mousePosition.x )*UnityEngine.Random.Range(0.99f,1.01f),
				(mousePosition.y)*UnityEngine.Random.Range(0.97f,1.03f),
				mousePosition.z);
			clickerParticle.Stop();
			clickerParticle.Play();

			// tapPtr is tested before the increment, so the hit-count particle plays on every
			// second tap.
			if(tapPtr %2==0){
				ParticleSystem hitCountParticle = HitCountParticles[tapPtr%HitCountParticles.Length];
				hitCountParticle.transform.position = mousePosition;
				hitCountParticle.Stop();
				hitCountParticle.Play();
			}

			tapPtr++;


			StaticDataManager.addUserSettingMapValue(109,1);
			MissionBoard.GetInstance().OnTapAction();

			if (comboLock) {
				return;
			}
			if(currentEnemyModel == null){
				return;
			}
			if(!currentEnemyModel.CheckIfNotKO()){
				return;
			}

			// After the increment, every tenth tap plays the attack voice.
			if (tapPtr % 10 == 0) {
				SoundFXManager.GetInstance ().Play_UsualAttackVoice ();
			}

			// The damage particle is placed within ±3.2 horizontally and ±3.5 vertically of the
			// enemy's attack center with a random yaw, and restarted together with its children.
			ParticleSystem ptCur = DamageParticles [tapPtr % DamageParticles.Length];
			ptCur.transform.position = new Vector3 (currentEnemyModel.attackCenterPoint.transform.position.x + UnityEngine.Random.Range (-3.2f, 3.2f),
				currentEnemyModel.attackCenterPoint.transform.position.y + UnityEngine.Random.Range (-3.5f, 3.5f),
				currentEnemyModel.attackCenterPoint.transform.position.z);
			ptCur.transform.localRotation = Quaternion.Euler (0, UnityEngine.Random.Range (0, 360), 0);
			ptCur.Stop (true);
			ptCur.Play (true);

			if (currentEnemyModel.CheckIfNotKO ()) {
				// A critical level of 5 or more counts as a critical hit. Critical damage is final
				// attack × level × tap multiplier; 200 × 5 × 1.2 gives 1200. The normal branch
				// uses final attack × tap multiplier.
				double criticalLevel = FormulaUtils.MainHero_CriticalHit ();

				ObscuredDouble enemyHpLeft = 0;
				if (criticalLevel >= 5) {
					iTween.ShakePosition (this.gameObject, iTween.Hash ("x", 0.9f, "y", 0.6f, "time", 0.35f));
					ObscuredDouble criticalDamage = mainHeroObject.getFinalAttackValue () * criticalLevel * SpecialEffectTag.tapDamage_Effect;
					PlayDamageWord (criticalDamage, currentEnemyModel.attackCenterPoint, false, true, 1);
					if (BigUIScript.GetInstance ().GetMultiPlayerManager () != null) {
						BigUIScript.GetInstance().GetMultiPlayerManager().
							MultiPlayer_PassAttackWithWord (GameText.getInstance().Common_Network_MainAttack + "(Critical)",
								criticalDamage);
					}
					enemyHpBar.AddDPSCounter (criticalDamage);
					enemyHpLeft = enemyHpBar.ReduceHp (criticalDamage);
					// Above a factor of 1.2, the same hit repeats while the enemy has HP left. The
					// loop runs once for each whole number from 1 up to the factor, so 2.5 gives
					// two extra hits, three in all. Extra hits show words but are not added to the
					// DPS counter or sent to the network.
					if (speedUpFactor > 1.2) {
						if (enemyHpLeft > 0) {
							for (int i = 1; i <= speedUpFactor; i++) {
								enemyHpLeft = enemyHpBar.ReduceHp (criticalDamage);
								PlayDamageWord (criticalDamage, currentEnemyModel.attackCenterPoint, false, true, 1);
								if (enemyHpLeft <= 0) {
									break;
								}
							}
						}
					}



					StaticDataManager.addUserSettingMapValue (123, 1);

					critcalHitPE.Stop ();
					critcalHitPE.Play ();
					SoundFXManager.GetInstance ().PlayCriticalHit ();
				} else {
					PlayDamageWord (mainHeroObject.getFinalAttackValue () * SpecialEffectTag.tapDamage_Effect, currentEnemyModel.attackCenterPoint, false, false, 1);
					if (BigUIScript.GetInstance ().GetMultiPlayerManager () != null) {
						BigUIScript.GetInstance().GetMultiPlayerManager().
							MultiPlayer_PassAttackWithWord (GameText.getInstance().Common_Network_MainAttack,
								mainHeroObject.getFinalAttackValue () * SpecialEffectTag.tapDamage_Effect);
					}
					enemyHpBar.AddDPSCounter (mainHeroObject.getFinalAttackValue () * SpecialEffectTag.tapDamage_Effect);
					enemyHpLeft = enemyHpBar.ReduceHp (mainHeroObject.getFinalAttackValue () * SpecialEffectTag.tapDamage_Effect);
					// Same extra-hit loop as the critical branch, using the normal damage value.
					if (speedUpFactor > 1.2) {
						if (enemyHpLeft > 0) {
							for (int i = 1; i <= speedUpFactor; i++) {
								enemyHpLeft = enemyHpBar.ReduceHp (mainHeroObject.getFinalAttackValue () * SpecialEffectTag.tapDamage_Effect);
								PlayDamageWord (mainHeroObject.getFinalAttackValue () * SpecialEffectTag.tapDamage_Effect, currentEnemyModel.attackCenterPoint, false, false, 1);
								if (enemyHpLeft <= 0) {
									break;
								}
							}
						}
					}

				}

				SoundFXManager.GetInstance().PlayTapAttackSound(1);

				// The third argument tells the enemy's hit reaction whether this was a critical
				// hit.
				currentEnemyModel.GetDamage(false,0,criticalLevel >= 5);

				if(currentEnemyModel.CheckIfCrushObject()){
					enemyHpLeft = currentEnemyModel.getCrueshItemsHP();
				}

				if (enemyHpLeft <= 0 && currentEnemyModel.CheckIfNotKO()) {

					currentEnemyModel.RunKO (()=>{
						KOBossAndNextMission();
					});
				}

			}

			// Under the coin buff, each tap that passed the checks above emits a third of the
			// enemy coin value for the current mission.
			if(PowerUpManager.GetInstance().HasCoinBuff()){
				GetCoinManager().Emit(1,FormulaUtils.GetCoinsValueForEnemy((int)StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId()) / 3);
			}

			// Each tap resets the 3-second idle timer; the camera moves to the attack view only
			// from idle and only when unlocked.
			timeLeftToIdle = 3.0f;
			if(currentPosition ==1 && !cameraLock){
				SwitchCamera(2);
			}
		}
		/// <summary>
		/// Instantiates the level-up effect on first use and reuses it afterwards, moving it to the
		/// hero each time.
		/// </summary>
		public void LevelUpMainEffect (){
			if(levelUpParticle == null){
				GameObject effect = (GameObject) GameObject.Instantiate (levelUpParticle_ref);
				levelUpParticle = effect.GetComponent<ParticleSystem> ();
			}
			levelUpParticle.gameObject.transform.position = mainHero.gameObject.transform.position;
			levelUpParticle.Stop();
			levelUpParticle.Play();
		}

		public void TriggerChargeAttackComplete(){
			mainHero.TriggerComboEffect ();
		}
		public void TriggerChargeAttack(){




		}

		/// <summary>
		/// Only combo 1 deals damage here; other ids only start the hero's combo animation. Combo 1
		/// releases the lock set by skill 1 and hits for final attack × hero power × skill effect,
		/// where the skill effect is super tool 8's total effect times building 8's effect. For 100
		/// × 3 × 2 the hit is 600. It then starts the follow-up series with the same skill effect.
		/// </summary>
		public void MainCharacterSuperCombo(int comboId){
			mainHero.RunMainCombo (comboId);
			if(comboId == 1){
				ObscuredDouble skillEffect = FormulaUtils.GetSuperTool_TotalEffectInValue(8,1) * FormulaUtils.GetBuildingEffect(8);
				comboLock = false;
				ObscuredDouble enemyHpLeft = 0;
				if (currentEnemyModel.CheckIfNotKO ()) {
					ObscuredDouble comboScale = mainHero.GetCurrentPower ();
					currentEnemyModel.GetDamage (false,mainHeroObject.getFinalAttackValue () * comboScale * skillEffect,true);
					PlayDamageWord (mainHeroObject.getFinalAttackValue () * comboScale * skillEffect, currentEnemyModel.attackCenterPoint, false, true, 1,true,true);
					PassComboDamageToNetwork (mainHeroObject.getFinalAttackValue () * comboScale * skillEffect);
					enemyHpLeft = enemyHpBar.ReduceHp (mainHeroObject.getFinalAttackValue () * comboScale * skillEffect);
				}
				SoundFXManager.GetInstance ().PlaySkyCombo();
				superComboHitPE.Stop ();
				superComboHitPE.Play ();
				if(currentEnemyModel.CheckIfCrushObject()){
					enemyHpLeft = currentEnemyModel.getCrueshItemsHP();
				}
				if (enemyHpLeft <= 0 && currentEnemyModel.CheckIfNotKO()) {
					currentEnemyModel.RunKO (()=>{
						KOBossAndNextMission();
					});
				}


				StartCoroutine(AttackSmallSeriesOnScreen(skillEffect));

			}

		}

		/// <summary>
		/// Every call clears the camera lock. Id 1 then locks it and moves to the big-impact
		/// position, where it stays until AttackSmallSeriesOnScreen ends.
		/// </summary>
		public void ComboZoomById(int comboZoomId){
			cameraLock = false;
			if(comboZoomId == 1){
				cameraLock =  true;
				SwitchCamera(4);
			}
		}

		/// <summary>
		/// Waits 0.7, then runs 30 ticks 0.05 apart while the enemy stands. Each tick's word shows
		/// the plain final attack, but the HP bar loses final attack × extraEffect and that amount
		/// goes to the network. At the end it unlocks the camera and returns it to idle, even if
		/// the enemy fell earlier.
		/// </summary>
		IEnumerator AttackSmallSeriesOnScreen(ObscuredDouble extraEffect){
			yield return  new WaitForSeconds(0.7f);
			int time = 0;
			while(time < 30){
				if (currentEnemyModel.CheckIfNotKO ()) {
					currentEnemyModel.GetDamage (true, 0,false);
					PlayDamageWord (mainHeroObject.getFinalAttackValue(), currentEnemyModel.attackCenterPoint, 
						true,false,1);
					enemyHpBar.AddDPSCounter ( mainHeroObject.getFinalAttackValue () * extraEffect);
					ObscuredDouble enemyHpLeft = enemyHpBar.ReduceHp (mainHeroObject.getFinalAttackValue () * extraEffect);
					PassComboDamageToNetwork (mainHeroObject.getFinalAttackValue () * extraEffect);
					if(currentEnemyModel.CheckIfCrushObject()){
						enemyHpLeft = currentEnemyModel.getCrueshItemsHP();
					}
					if (enemyHpLeft <= 0 && currentEnemyModel.CheckIfNotKO()) {
						currentEnemyModel.RunKO (()=>{
							KOBossAndNextMission();
						});
					}
				}

				yield return  new WaitForSeconds(0.05f);
				time++;
			}
			cameraLock = false;
			ResumeMainCameraToIdle ();
		}

		public void StopMegaCombo(){
			mainHero.StopMainCombo ();
		}



		/// <summary>
		/// Sends combo damage only when a multiplayer manager exists.
		/// </summary>
		public void PassComboDamageToNetwork(ObscuredDouble damage){
			if (BigUIScript.GetInstance ().GetMultiPlayerManager () != null) {
				BigUIScript.GetInstance().GetMultiPlayerManager ().
				MultiPlayer_PassAttackWithWord (GameText.getInstance().Common_Network_ComboAttack, damage);
			}
		}

		public void BossAttack(){
			GetMainBoss().PlayAttack();
		}

		/// <summary>
		/// Plays the KO particle and asks MissionManager for the next wave. It is the callback of
		/// every RunKO in this class except the one in SwapNextEnemy.
		/// </summary>
		public void KOBossAndNextMission(){

			bool canRunNextMission = true;

			KOParticle.Stop ();
			KOParticle.Play ();

			if (canRunNextMission) {
				missionManager.RunNextWave ();
			}
		}

		/// <summary>
		/// On game over against the boss, MissionManager regenerates the enemy that comes before
		/// the boss.
		/// </summary>
		public void OnGameOverFromBoss(){
			missionManager.GenerateEnemyBeforeBoss ();
		}

		public void OnRetreatFromBoss(){
			enemyHpBar.GameOverOrExit ();
		}

		public void OnChallengeBossAgain(){
			missionManager.GoToBossNow ();
		}




		public void RegisterEnemy(EnemyModel enemy){
		}




		public CoinsEmitterManager2D GetCoinManager(){
			return coinsManager;
		}

		public bool IsComboLocked(){
			return comboLock;
		}

		public void StartMasterUpdate(){
			masterUpdateCounter = true;
		}

		/// <summary>
		/// Runs only after StartMasterUpdate. The countdowns use Time.deltaTime seconds, while the
		/// blur ramps by a fixed amount per frame.
		/// </summary>
		void Update () {
			if (masterUpdateCounter) {
				if (timeLeftToIdle > 0) {
					timeLeftToIdle -= Time.deltaTime;
					if (timeLeftToIdle <= 0) {
						timeLeftToIdle = 0;
						ResumeMainCameraToIdle ();
					}
				}

				if (timeForNextMovieTreasure > 0) {
					timeForNextMovieTreasure -= Time.deltaTime;
				}
				timeInSecLeftToNextAngel -= Time.deltaTime;
				LanuchAngelIfReady ();
				// When the movie-icon countdown ends, early missions in the first round retry
				// after 300 s. Otherwise an unready ad retries after 360 s, and a ready ad enables
				// the icon.
				if (countDownForMovieIcon > 0) {
					countDownForMovieIcon -= Time.deltaTime;
					if (countDownForMovieIcon <= 0) {
						countDownForMovieIcon = 0;
						if ((double)StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId () < IntroManager.minMissionShopTab && StaticDataManager.IsFirstRoundGame ()) {
							countDownForMovieIcon = 300;
						} else {
							if(!AdsManager.GetInstance().isAdsReady()){
								countDownForMovieIcon = 360;
							}else{
								BigUIScript.GetInstance().OnEnableMovieClip();
							}

						}
					}
				}

				if(nextCheckMovieIconPeriod >0){
					nextCheckMovieIconPeriod -= Time.deltaTime;
					if(nextCheckMovieIconPeriod <= 0){
						nextCheckMovieIconPeriod = 0;
						ReloadNextMovieClipIcon();
					}
				}


				///////////////////////////////
				if(zoomBlurForSkill && RadialBlur_ForSkill != null){
					// Darkness rises by 8 per frame until it reaches 85; from 0 that takes 11
					// frames and ends at 88.
					RadialBlur_ForSkill.Darkness += 8;
					if (RadialBlur_ForSkill.Darkness >= 85) {
						zoomBlurForSkill = false;
					}
				}
				// After the ramp, the count holds for zoomBlurForSkill_Hold seconds. The darkness
				// then drops by the zoom-out speed each frame and is clamped at 0.
				if (!zoomBlurForSkill) {

					if (zoomBlurForSkill_Count < zoomBlurForSkill_Hold) {
						zoomBlurForSkill_Count += Time.deltaTime;
					} else {
						if (RadialBlur_ForSkill != null && RadialBlur_ForSkill.Darkness > 0) {
							RadialBlur_ForSkill.Darkness -=zoomBlurForSkill_ZoomOutSpeed;
							if (RadialBlur_ForSkill.Darkness < 0) {
								RadialBlur_ForSkill.Darkness = 0;
							}
						}
					}
				}

				////////////////Special Check ////////////////

				if (moneyBoxChecker > 0) {
					// Each bonus flag is raised once when its countdown crosses zero. The
					// countdown then stays at 0 until the matching Reset method starts it again.
					moneyBoxChecker -= Time.deltaTime;
					if(moneyBoxChecker <= 0){
						moneyBoxChecker = 0;
						hasMoneyBox = true;
					}
				}
				if (autoTapChecker > 0) {
					autoTapChecker -= Time.deltaTime;
					if(autoTapChecker <= 0){
						autoTapChecker = 0;
						hasAutoTap = true;
					}
				}

			}

		}




		/// <summary>
		/// Read-and-clear: returns true once per finished auto-tap countdown, then false until
		/// ResetAutoTapBonus runs the countdown again.
		/// </summary>
		public bool CheckIfHasAutoTap(){
			if (hasAutoTap) {
				hasAutoTap = false;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Read-and-clear for the money box, the same way as CheckIfHasAutoTap.
		/// </summary>
		public bool CheckIfHasMoneyBox(){
			if (hasMoneyBox) {
				hasMoneyBox = false;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Starts the 50-second money-box countdown and marks it initialised for IsInitMoneyBox.
		/// </summary>
		public void ResetMoneyBoxBonus(){
			hasInitMoneyBox = true;
			moneyBoxChecker = 50;
		}

		/// <summary>
		/// Starts the 330-second auto-tap countdown and marks it initialised for IsInitAutoTap.
		/// </summary>
		public void ResetAutoTapBonus(){
			hasInitAutoTap = true;
			autoTapChecker = 330;
		}

		public bool IsInitAutoTap(){
			return hasInitAutoTap;
		}
		public bool IsInitMoneyBox(){
			return hasInitMoneyBox;
		}



		/// <summary>
		/// Must be set before CdAllSkill runs, which OnFinishCollectBox calls for prize 3.
		/// </summary>
		public void setBigUIScript(BigUIScript _bigUIScript){
			bigUIScript = _bigUIScript;
		}


		public void CdAllSkill(){
			bigUIScript.CdAllSkill ();
		}

		/// <summary>
		/// Starts the skill blur. With (4.0, 1.0) the darkness ramps to 88, holds for 4 seconds,
		/// then loses 1 per frame, about 88 frames.
		/// </summary>
		public void ClickSkillZoomBlur(float _zoomBlurForSkill_Hold,float _zoomBlurForSkill_ZoomOutSpeed){
			zoomBlurForSkill_Count = 0f;
			zoomBlurForSkill = true;
			zoomBlurForSkill_Hold = _zoomBlurForSkill_Hold;
			zoomBlurForSkill_ZoomOutSpeed = _zoomBlurForSkill_ZoomOutSpeed;
		}

		/// <summary>
		/// Ignored while customizing. Each accepted skill records the tap-skill and daily-mission
		/// counts and starts the button's cooldown from the skill's recharge time before the skill
		/// runs.
		/// </summary>
		public void OnClickSkill(GameObject skillButton,int skillId,ObscuredDouble currentPower){
			if (customizeLock) {
				return;
			}
			MissionBoard.GetInstance().OnTapActiveSkill();
			SoundFXManager.GetInstance().PlayMenuClick();
			StaticDataManager.AddDailyMissionValue(1002, 1);
			skillButton.GetComponent<CoolDownButton> ().AddCoolDownButton (FormulaUtils.GetSkillRechargeTime (skillId));


			switch (skillId) {
			// Skill 1 locks taps and combos, gives the hero its power for the combo and
			// cross-fades to the combo animation state. MainCharacterSuperCombo clears the lock
			// when it is called with id 1.
			case 1: 
				{
					comboLock = true;
					SoundFXManager.GetInstance ().Play_1_ComboVoice ();
					SoundFXManager.GetInstance().PlaySkillTrigger();
					mainHero.AssignCurrentPowerForSkill(currentPower);

					mainHero_Animator.CrossFade ("BW_SuperCombo2", 0);
					StaticDataManager.addUserSettingMapValue(124,1);
					ClickSkillZoomBlur(4.0f,1.0f);
				}
				break;
			// Skill 2 always runs combo 2 but swaps the animation only when no skill-1 combo is
			// running.
			case 2: //TO SpaceShip Zone 

				if (!comboLock) {
					mainHero_Animator.CrossFade ("BW_SuperCombo_SpaceShip", 0);
				}
				SoundFXManager.GetInstance ().PlaySkillTrigger ();
				MainCharacterSuperCombo (2);
				StaticDataManager.addUserSettingMapValue(124,1);
				ClickSkillZoomBlur(2.0f,1.0f);
				break;
			// Other ids run a helper combo unless a combo lock holds; skill 6 also starts the coin
			// buff even under the lock.
			default : 
				if (!comboLock) {
					helperManager.RunSkillCombo (skillId, this);
					StaticDataManager.addUserSettingMapValue(124,1);
				}
				if(skillId == 6){
					PowerUpManager.GetInstance().CoinBuff();
				}
					break;

			}
		}


		public SpecialEffectTag GetSpecialEffectTag(){
			return specialEffectTag;
		}

		public void PauseAllAction(){
			PauseAllAction (true);
		}

		/// <summary>
		/// Freezes the helpers, the HP countdown and auto tap, and sets both locks. With
		/// needHideScene, the current enemy and the 3D background are hidden too.
		/// </summary>
		public void PauseAllAction(bool needHideScene){
			helperManager.PauseAllHero ();
			enemyHpBar.PauseCountDown ();
			customizeLock = true;
			cameraLock = true;
			helperManager.gameObject.SetActive (false);
			mainHero.PauseAutoTap ();
			if (needHideScene) {
				currentEnemyModel.gameObject.SetActive(false);
				BackgroundManager.GetInstance().HideCurrent3D();
			}
		}

		/// <summary>
		/// Undoes the pause and always shows the enemy and the 3D background, whether or not they
		/// were hidden.
		/// </summary>
		public void ResumeAllAction(){
			helperManager.ResumeAllHero ();
			enemyHpBar.ResumeCountDown ();
			customizeLock = false;
			cameraLock = false;
			currentEnemyModel.gameObject.SetActive (true);
			helperManager.gameObject.SetActive (true);
			mainHero.ResumeAutoTap ();
			BackgroundManager.GetInstance().ResumeCurrent3D();
		}
		public bool IsCustomizeLock(){
			return customizeLock;
		}

		/// <summary>
		/// Freezes combat like PauseAllAction without hiding the background. It tweens the camera
		/// to the hero's customize anchor, with offsets chosen by the main hero's element type.
		/// </summary>
		public void MoveToCustomizeView(){
			mainHero.PauseAutoTap ();
			helperManager.PauseAllHero ();
			enemyHpBar.PauseCountDown ();
			currentEnemyModel.gameObject.SetActive (false);
			customizeLock = true;
			cameraLock = true;
			GameObject camCustomizeView = mainHero.Cam_customizeView;

			if(StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1].getElementType() == 0){
				iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x + 0.46f,"y",camCustomizeView.transform.position.y,"z",camCustomizeView.transform.position.z+1.12f + 1.1f - 3.3f));
			}else {
				iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x + 1.1f,"y",camCustomizeView.transform.position.y-0.3f,"z",camCustomizeView.transform.position.z+0.2f));
			}

			iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.rotation.eulerAngles.x-0.43f,"y",camCustomizeView.transform.rotation.eulerAngles.y+0.45f,"z",camCustomizeView.transform.rotation.eulerAngles.z+0.45f));
		}
		/// <summary>
		/// Moves the camera for each equipment page, with offsets per element type. Pages outside 1
		/// to 5 and element types other than 0 and 1 leave the camera where it is. Pages 1, 4 and 5
		/// share one offset per type.
		/// </summary>
		public void MoveToEquipView(int pageNo){
			if(StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1].getElementType() == 0){
				if(pageNo == 1){
					GameObject camCustomizeView = mainHero.Cam_customizeView;
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x + 0.46f,"y",camCustomizeView.transform.position.y,"z",camCustomizeView.transform.position.z+1.12f + 1.1f - 3.3f));
				}else if(pageNo == 2){
					GameObject camCustomizeView =mainHero.Cam_customizeView;
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x -1.2f + 0.35f,"y",camCustomizeView.transform.position.y+0.4f,"z",camCustomizeView.transform.position.z-1.7f-0.5f));
				}else if(pageNo == 3){
					GameObject camCustomizeView = mainHero.Cam_customizeView;
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x -1.2f + 0.35f,"y",camCustomizeView.transform.position.y+0.6f,"z",camCustomizeView.transform.position.z-1.7f-0.5f));
				}else if(pageNo == 4){
					GameObject camCustomizeView = mainHero.Cam_customizeView;
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x + 0.46f,"y",camCustomizeView.transform.position.y,"z",camCustomizeView.transform.position.z+1.12f + 1.1f - 3.3f));
				}else if(pageNo == 5){
					GameObject camCustomizeView = mainHero.Cam_customizeView;
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x + 0.46f,"y",camCustomizeView.transform.position.y,"z",camCustomizeView.transform.position.z+1.12f + 1.1f - 3.3f));
				}
			}
			if(StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1].getElementType() == 1){
				if(pageNo == 1){
					GameObject camCustomizeView = mainHero.Cam_customizeView;
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x + 1.1f,"y",camCustomizeView.transform.position.y-0.3f,"z",camCustomizeView.transform.position.z+0.2f));
				}else if(pageNo == 2){
					GameObject camCustomizeView = mainHero.Cam_customizeView;
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x + 1.8f,"y",camCustomizeView.transform.position.y+0.52f,"z",camCustomizeView.transform.position.z-1.7f));
				}else if(pageNo == 3){
					GameObject camCustomizeView = mainHero.Cam_customizeView;
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x + 1.8f,"y",camCustomizeView.transform.position.y+0.7f,"z",camCustomizeView.transform.position.z-1.7f));
				}else if(pageNo == 4){
					GameObject camCustomizeView = mainHero.Cam_customizeView;
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x + 1.1f,"y",camCustomizeView.transform.position.y-0.3f,"z",camCustomizeView.transform.position.z+0.2f));
				}else if(pageNo == 5){
					GameObject camCustomizeView = mainHero.Cam_customizeView;
					iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",camCustomizeView.transform.position.x + 1.1f,"y",camCustomizeView.transform.position.y-0.3f,"z",camCustomizeView.transform.position.z+0.2f));
				}
			}
		}
		/// <summary>
		/// Reverses MoveToCustomizeView and restores the hero's weapon. It tweens straight to the
		/// normal idle anchor without changing currentPosition.
		/// </summary>
		public void RemoveCustomizeView(){
			mainHero.ResumeAutoTap ();
			helperManager.ResumeAllHero ();
			enemyHpBar.ResumeCountDown ();
			mainHero.RevertBackWeapon ();
			currentEnemyModel.gameObject.SetActive (true);
			customizeLock = false;
			cameraLock = false;
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",cam_idlePosition.transform.position.x,"y",cam_idlePosition.transform.position.y,"z",cam_idlePosition.transform.position.z));
			iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x",cam_idlePosition.transform.rotation.eulerAngles.x,"y",cam_idlePosition.transform.rotation.eulerAngles.y,"z",cam_idlePosition.transform.rotation.eulerAngles.z));

		}

		/// <summary>
		/// Moves the critical particle 2.6 left and the camera to the menu anchor for the current
		/// position. Positions outside 1 to 4 leave the camera still.
		/// </summary>
		public void MoveToMenuMode(){
			critcalHitPE.transform.localPosition = new Vector3 (-2.6f,0,5);
			currentCameraMode = 1;
			if(currentPosition == 1){
				MoveToTargetCamera(cam_menu_idlePosition);
			}else if(currentPosition == 2){
				MoveToTargetCamera(cam_menu_attackPosition);
			}else if(currentPosition == 3){
				MoveToTargetCamera(cam__menu_SpaceShipAttackPos);
			}else if(currentPosition == 4){
				MoveToTargetCamera(cam_menu_BigImpactHitPos);
			}
		}
		/// <summary>
		/// Puts the critical particle back at its normal offset and moves the camera to the normal
		/// anchor for the current position.
		/// </summary>
		public void MoveToNormalMode(){
			critcalHitPE.transform.localPosition = new Vector3 (0,0,5);
			currentCameraMode = 0;
			if(currentPosition == 1){
				MoveToTargetCamera(cam_idlePosition);
			}else if(currentPosition == 2){
				MoveToTargetCamera(cam_attackPosition);
			}else if(currentPosition == 3){
				MoveToTargetCamera(cam_SpaceShipAttackPos);
			}else if(currentPosition == 4){
				MoveToTargetCamera(cam_BigImpactHitPos);
			}
		}
		public void ResumeMainCameraToIdle(){
			if (!cameraLock) {
				SwitchCamera (1);
			}
		}
		/// <summary>
		/// Records the position first so the mode methods pick its anchor; for example,
		/// SwitchCamera(2) in menu mode moves to cam_menu_attackPosition.
		/// </summary>
		public void SwitchCamera(int cameraId){
			currentPosition = cameraId;
			if(currentCameraMode == 0){
				MoveToNormalMode();
			}else {
				MoveToMenuMode();
			}
		}
		/// <summary>
		/// Stops every running iTween on the camera, shakes included, so the new move and rotate do
		/// not compete with earlier tweens.
		/// </summary>
		public void MoveToTargetCamera(GameObject target){
			iTween.Stop(Camera.main.gameObject);
			iTween.MoveTo(Camera.main.gameObject, iTween.Hash("x",target.transform.position.x,"y",target.transform.position.y,"z",target.transform.position.z));
			iTween.RotateTo(Camera.main.gameObject, iTween.Hash("x",target.transform.rotation.eulerAngles.x,"y",target.transform.rotation.eulerAngles.y,"z",target.transform.rotation.eulerAngles.z));
		}



		//////Pool///
		public void PlayDamageWord(double damageValue,GameObject attackCenterPoint,bool isRandomPosition,bool isCenterBig,int fromPlayer){
			PlayDamageWord (damageValue, attackCenterPoint, isRandomPosition, isCenterBig, fromPlayer, false, true);
		}

		/// <summary>
		/// Words shift 3.1 left in menu mode to match the shifted camera. Super-combo words use
		/// StartSuperDamage, which does not take fromMainCharacter.
		/// </summary>
		public void PlayDamageWord(double damageValue,GameObject attackCenterPoint,bool isRandomPosition,bool isCenterBig,int fromPlayer,
			bool superCombo,bool fromMainCharacter){
			ReuseDamageWord reuse = null;
			if(damageWordNormal_Queue.Count > 0){
				reuse = damageWordNormal_Queue.Dequeue();
				if(reuse == null){
					GameObject go = (GameObject) GameObject.Instantiate(damageWord_normal_ref);
					reuse = go.GetComponent<ReuseDamageWord>();
				}
			}else {
				GameObject go = (GameObject) GameObject.Instantiate(damageWord_normal_ref);
				reuse = go.GetComponent<ReuseDamageWord>();
			}
			reuse.AssignQueue(damageWordNormal_Queue);
			if (currentCameraMode == 1) {
				reuse.x_pos_Adjust_due_to_cam = -3.1f;
			} else {
				reuse.x_pos_Adjust_due_to_cam =0;
			}
			if (!superCombo) {
				reuse.StartDamage (FormatUtils.FormatHP(damageValue), attackCenterPoint, isRandomPosition, isCenterBig, fromPlayer, fromMainCharacter);
			} else {
				reuse.StartSuperDamage (FormatUtils.FormatHP(damageValue), attackCenterPoint, isRandomPosition, isCenterBig, fromPlayer);
			}
		}


		/// <summary>
		/// targetId is 1-based. Taps are blocked for 0.8 while the camera shows the combo anchor;
		/// the camera then returns to the anchor of the stored position.
		/// </summary>
		public void PlayComboCamera(int targetId){
			comboLock = true;
			MoveToTargetCamera (heroComboCameraPosition [targetId - 1]);
			StaticHelper.DispatchAfter (this, ()=>{
				comboLock = false;
				SwitchCamera(currentPosition);
			},0.8f);
		}


		public WarriorManager GetMainHero(){
			return mainHero;
		}

		/// <summary>
		/// Does nothing without a current enemy; otherwise starts the KO sequence below.
		/// </summary>
		public void KillCurrentEnemyNow(){
			if (currentEnemyModel != null) {
				StartCoroutine (KillNowEffect ());
			}
		}
		/// <summary>
		/// Bomb damage is final attack × bombPower and always shows as a critical super-combo word
		/// at a random spot.
		/// </summary>
		public void TriggerBombAttack(ObscuredDouble bombPower , ObscuredInt index){
			ApplyDamageWithWord(mainHeroObject.getFinalAttackValue() * bombPower ,true,false,false,true,true,1,true);
		}
		/// <summary>
		/// Gun damage is final attack × gunPower and counts as critical when the critical level
		/// exceeds 2. It then repeats the tap visuals, but plays the hit-count particle on every
		/// shot and counts the tap statistic without the combo or KO checks.
		/// </summary>
		public void TriggerGunAttack(ObscuredDouble gunPower){
			ApplyDamageWithWord(mainHeroObject.getFinalAttackValue() * gunPower  ,true,false,false,FormulaUtils.MainHero_CriticalHit() > 2,true,1,false);
			Vector3 mousePosition = Input.mousePosition;
			mousePosition.z = 10f;
			mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);

			ParticleSystem clickerParticle = ClickParticles[tapPtr%ClickParticles.Length];
			clickerParticle.transform.position = new Vector3(
				(mousePosition.x )*UnityEngine.Random.Range(0.99f,1.01f),
				(mousePosition.y)*UnityEngine.Random.Range(0.97f,1.03f),
				mousePosition.z);
			clickerParticle.Stop();
			clickerParticle.Play();
			ParticleSystem hitCountParticle = HitCountParticles[tapPtr%HitCountParticles.Length];
			hitCountParticle.transform.position = mousePosition;
			hitCountParticle.Stop();
			hitCountParticle.Play();
			tapPtr++;


			StaticDataManager.addUserSettingMapValue(109,1);

			ParticleSystem ptCur = DamageParticles [tapPtr % DamageParticles.Length];
			ptCur.transform.position = new Vector3 (currentEnemyModel.attackCenterPoint.transform.position.x + UnityEngine.Random.Range (-3.2f, 3.2f),
				currentEnemyModel.attackCenterPoint.transform.position.y + UnityEngine.Random.Range (-3.5f, 3.5f),
				currentEnemyModel.attackCenterPoint.transform.position.z);
			ptCur.transform.localRotation = Quaternion.Euler (0, UnityEngine.Random.Range (0, 360), 0);
			ptCur.Stop (true);
			ptCur.Play (true);
			SoundFXManager.GetInstance ().PlayGunFire ();
		}

		/// <summary>
		/// The coin value is the enemy coin value × coinPower / 400; for example, 1000 × 40 / 400 =
		/// 100, emitted at the touch point.
		/// </summary>
		public void TriggerCoinsEmit(ObscuredDouble coinPower){
			ObscuredDouble value = FormulaUtils.GetCoinsValueForEnemy((int)StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId()) * coinPower / 400;
			CoinsEmitterManager2D.GetInstance().EmitWithPositionAndSpecial(value,Input.mousePosition,4,false);
		}

		/// <summary>
		/// Minutes become seconds for both the hero's auto tap and special effect 9, so 2 minutes
		/// gives 120 seconds.
		/// </summary>
		public void TriggerAutoTap(ObscuredDouble minute){
			GetMainHero ().AssignAutoTapTime (minute * 60);
			GetSpecialEffectTag ().StartSpecialEffect (string.Empty, minute * 60, 9, 0);
			MissionBoard.GetInstance ().OnUsedPurchaseRichCoinBox ();
		}

		/// <summary>
		/// Starts effect 10 for 86400 seconds; KillHeroRandomly checks it before killing a helper.
		/// </summary>
		public void TriggerUndeadShield(){
			GetSpecialEffectTag ().StartSpecialEffect (string.Empty, 86400, 10, 0);
		}

		/// <summary>
		/// Shows the chest with skin 2 and bursts coins from the box's stored position when the
		/// box's action runs.
		/// </summary>
		public void TriggerBoxComeOutWithCoins(){
			ChestBoxAllPart.SetActive (true);
			treasureBox.SwitchSkin (2);
			treasureBox.AssignAction (()=>{
				StartCoroutine(BurstCoinsFromChest(treasureBox.GetStoredPosition()));
			});
		}
		/// <summary>
		/// perCoin is the paid bonus box value divided by 85. Ten rounds 0.4 apart emit with count
		/// 8, punching the box scale only when it is not already tweening. A final round with count
		/// 12 follows, and then the box is told the burst is over.
		/// </summary>
		IEnumerator BurstCoinsFromChest(Vector3 mousePosition){
			ObscuredDouble totalCoin = FormulaUtils.GetCoinsValueForPaidBonusBox((int)StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId());
			ObscuredDouble perCoin = totalCoin / 85;
			for (int i = 0; i < 10; i++) {
				if (!LeanTween.isTweening (treasureBox.gameObject)) {
					LeanTween.scale (treasureBox.gameObject, new Vector3 (0.84f, 1.05f, 1.05f), 0.4f).setEase (LeanTweenType.punch);
				}
				CoinsEmitterManager2D.GetInstance ().EmitWithPositionAndSpecial (perCoin, mousePosition, 8,true);
				yield return new WaitForSeconds (0.4f);
			}
			CoinsEmitterManager2D.GetInstance ().EmitWithPositionAndSpecial (perCoin, mousePosition, 12,true);
			treasureBox.OnFinishBurstCoin ();
		}


		/// <summary>
		/// Kills without touching the HP bar. After 0.4 it pauses the HP countdown, plays attack
		/// effect 7 and 11 hit reactions over about a second, then resumes the countdown and runs
		/// the KO whatever HP remains.
		/// </summary>
		IEnumerator KillNowEffect(){
			yield return new WaitForSeconds(0.4f);
			enemyHpBar.PauseCountDown ();
			ComboEffectPlacement.GetInstance ().attackEffect [7].Stop ();
			ComboEffectPlacement.GetInstance ().attackEffect [7].Play ();
			iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("x", 2f, "time", 0.6f));
			currentEnemyModel.GetDamage(false,0);

			for (int i = 1; i <= 10; i++) {
				yield return  new WaitForSeconds(0.1f);
				currentEnemyModel.GetDamage(false,0);
			}

			critcalHitPE.Stop ();
			critcalHitPE.Play ();
			enemyHpBar.ResumeCountDown ();
			currentEnemyModel.RunKO (()=>{
				KOBossAndNextMission();
			});
		}

		/// <summary>
		/// Hides both enemy slots; the current one must not be null.
		/// </summary>
		public void HideCurrentEnemy(){
			currentEnemyModel.gameObject.SetActive (false);
			if (nextEnemyModel != null) {
				nextEnemyModel.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Returns the PlayerHpBar singleton directly rather than the field cached by InitBattle.
		/// </summary>
		public PlayerHpBar GetMainEnemyHPBar(){
			return PlayerHpBar.GetInstance ();
		}

		public void PlayCompleteMissionEffect(){
			missionCompleteParticle.Stop ();
			missionCompleteParticle.Play ();
		}

		//GainCenterBonus
		public void GainCenterBonus(){
			centerGainParticle.Stop ();
			centerGainParticle.Play ();
		}

		public void PlayCenterCriticalPE(){
			superComboHitPE.Stop ();
			superComboHitPE.Play ();
		}


		/// <summary>
		/// Above 1.10 the hero animates at 1.4 speed. Extra tap hits need more than 1.2, so 1.15
		/// speeds up the animation without extra hits.
		/// </summary>
		public void SetSpeedUpFactor(ObscuredDouble speedUp){
			speedUpFactor = speedUp;
			if (speedUp > 1.10f) {
				mainHero_Animator.speed = 1.4f;
			} else {
				mainHero_Animator.speed = 1.0f;
			}
		}

		/// <summary>
		/// While the countdown runs, returns false. Once it is over, with no ad ready it waits 60 s
		/// more and returns false; with an ad ready it returns true and waits 330 s before the next
		/// offer.
		/// </summary>
		public bool IsTimeForMovie(){
			if (timeForNextMovieTreasure <= 0) {
				if(!AdsManager.GetInstance().isAdsReady()){
					timeForNextMovieTreasure = 60;
					return false;
				}
				timeForNextMovieTreasure = 330;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Declining pushes the next offer 480 seconds away.
		/// </summary>
		public void DontWantMovieTreasure(){
			timeForNextMovieTreasure = 480;
		}

		/// <summary>
		/// Runs once per instance and compares the saved day with today as yyyyMMdd. On a new day
		/// the daily count is reset and the icon appears after 180 s. On the same day it appears
		/// after 210 s while fewer than 15 were shown; otherwise a recheck is scheduled in 3600 s.
		/// Only ReloadNextMovieClipIcon saves the day.
		/// </summary>
		public void InitCountDownMovieClip(){
			if (initedFromMission) {
				return;
			}
			initedFromMission = true;
			string currentDay =  PlayerPrefs.GetString("MOVIE_CLIP_TIME");
			if(currentDay != DateTime.Now.ToString("yyyyMMdd")){
				PlayerPrefs.SetInt("NO_OF_MOVIE_TODAY",0);
				countDownForMovieIcon = 180;
			}else {
				int currentSet = PlayerPrefs.GetInt("NO_OF_MOVIE_TODAY");
				if(currentSet < 15){
					countDownForMovieIcon = 210;
				}else {
					nextCheckMovieIconPeriod = 3600;
				}
			}
		}

		/// <summary>
		/// Schedules the next icon and counts it. On a new day it resets the count, saves the day
		/// and waits 180 s. On the same day below 15 it waits 240 s and adds one; at 15 it rechecks
		/// after an hour. At count 14 it schedules one more and stores 15, so the next call waits
		/// an hour.
		/// </summary>
		public void ReloadNextMovieClipIcon(){
			string currentDay =  PlayerPrefs.GetString("MOVIE_CLIP_TIME");
			string today = DateTime.Now.ToString("yyyyMMdd");
			if(currentDay != today){
				PlayerPrefs.SetInt("NO_OF_MOVIE_TODAY",0);
				PlayerPrefs.SetString("MOVIE_CLIP_TIME",today);
				countDownForMovieIcon = 180;
			}else {
				int currentSet = PlayerPrefs.GetInt("NO_OF_MOVIE_TODAY");
				if(currentSet < 15){
					countDownForMovieIcon = 240;
					PlayerPrefs.SetInt("NO_OF_MOVIE_TODAY",currentSet+1);
				}else {
					nextCheckMovieIconPeriod = 3600;
				}
			}
		}

		/// <summary>
		/// Gaining focus calls InitCountDownMovieClip, which does nothing after its first run.
		/// </summary>
		void OnApplicationFocus(bool state){
			if (state) {
				InitCountDownMovieClip ();
			}
		}


	}
}

/*
 * Shows an enemy's HP bar and an optional countdown on the UI, and other code reaches it through
 * the static instance set in Awake. InitHp sets the total and current HP, the name label and the
 * stacked boss bars, and starts the countdown for bosses and for modes 5 and 6. If Unity has not
 * run Start yet, InitHp calls it, because Start caches the transforms InitHp needs. ReduceHp
 * subtracts each hit and rescales the bar or bars. Update runs the countdown each frame and, at
 * zero, passes the failure to other managers according to gameMode.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms.GameCenter;

namespace AssemblyCSharp
{
	public class PlayerHpBar:MonoBehaviour
	{
		/// <summary>
		/// Remaining HP: InitHp sets it to the full value and ReduceHp lowers it, clamping at 0.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble currentPlayerHp = 0;
		/// <summary>
		/// Full HP from InitHp, used as the divisor for the bar fraction in ReduceHp, so it must be
		/// non-zero before any hit lands.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble totalHp = 0;

		private GameObject shareFlashBar;
		private SelfFlashingReuseItem shareFlashBarItem;

		private float total_X = 488f;

		private Vector3 bossLabelCenter = new Vector3(490, -90, 0);
		private Vector3 countDownModeCenter = new Vector3(512, -97.4f, 0);

		public Image hpBg;
		public TMPro.TextMeshProUGUI hpValueLabel;
		public Text enemyNameLabel;

		public Image dangerIcon;
		public TMPro.TextMeshProUGUI timeModeProgress;

		public SpriteChooser enemyWeakness;

		public RectTransform[] HpBar_rt;
		private bool warningActivated = false;
		private bool isShield = false;

		private bool isStarted = false;
		private Vector3 originalSize;

		private RectTransform hpTransform;
		private RectTransform timeTransform;

		/// <summary>
		/// Mode from InitHp: 5 hides HP as "???" and ignores damage, 6 shows the time in minutes
		/// and keeps it across waves, and 4 kills a random hero when time runs out.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt gameMode=1;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble dpsCounter = 0;
		private Image bossCountDownBar;
		public GameObject countDownPart;
		public GameObject timeBar;
		public TMPro.TextMeshProUGUI countDownTimeLabel;

		private bool isCountDownTimer=false;

		/// <summary>
		/// Set by PauseCountDown; while it is true, Update does not tick the timer and ReduceHp
		/// ignores damage.
		/// </summary>
		private bool isCountDownLocked = false;
		public void SetIsShield(bool shield)
		{
			isShield = shield;
		}
		/// <summary>
		/// Seconds left on the countdown: InitHp, ReCountForNextAttack and AddCountDownTime set or
		/// raise it, and Update lowers it by the frame time.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble totalTimeLeft=45.22;
		/// <summary>
		/// Starting time of the current countdown; Update uses it as the full-bar reference and
		/// ReCountForNextAttack restores it.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble baseTotalTimeLeft=1;
		private double totalLengthForTime = 1;
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble  totalDamageCount=0;
		/// <summary>
		/// Number of stacked HP bars, from 1 to 8; setMultiHP sets it and calMultiHP reads it.
		/// </summary>
		private int maxBarNo=1;

		/// <summary>
		/// Set when the countdown first drops under 10 seconds, so the looping colour tween is
		/// started at most once for this component.
		/// </summary>
		private bool isFlashingBar = false;
		private bool isBossForThis = false;
		private static PlayerHpBar instance;

		private bool isSealDead = false;

		public GameObject rewardIcon;

		private float lastDPSTime = 0;
		private float deltaTimer = 0;

		void OnDestroy()
		{
			shareFlashBar = null;
			shareFlashBarItem = null;
			hpBg = null;
			hpValueLabel = null;
		}

		void Awake()
		{
			instance = this;
		}

		public static PlayerHpBar GetInstance()
		{
			return instance;
		}

		void Start()
		{
			hpTransform = hpBg.GetComponent<RectTransform> ();
			timeTransform = timeBar.GetComponent<RectTransform> ();
			bossCountDownBar = timeBar.GetComponent<Image> ();

			originalSize = countDownPart.transform.localScale;
			isStarted = true;

		}

		/// <summary>
		/// Prepares the bar for a new enemy: value is the full HP, timeToCount is the countdown
		/// length in seconds and inGameMode is stored in gameMode.
		/// </summary>
		public void InitHp(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value,string enemyName,bool isBoss,CodeStage.AntiCheat.ObscuredTypes.ObscuredInt inGameMode,CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble timeToCount,CodeStage.AntiCheat.ObscuredTypes.ObscuredInt weakness)
		{			
			// Start caches hpTransform, timeTransform and the countdown scale; without this call
			// they would still be null if InitHp runs first.
			if (isStarted == false) {
				Start ();
			}

			// In a devil challenge the reward icon is shown and the level is appended, so "Name"
			// becomes "Name Lv.3" at level 3.
			if (MissionBoard.GetInstance().IsChallengeDevil() == 1) {
				rewardIcon.gameObject.SetActive (true);
				enemyName = enemyName + " Lv." + DevilReady.GetInstance ().GetCurrentLevel ();
			} else {
				rewardIcon.gameObject.SetActive(false);
			}
				
			totalHp = value;
			isSealDead = false;
			currentPlayerHp = value;

			gameMode = inGameMode;
			enemyNameLabel.text = enemyName;		
			if (hpValueLabel != null)
			{
				if (gameMode != 5) {
					hpValueLabel.text = FormatUtils.FormatHP ((double)value) + " HP";
				} else {
					hpValueLabel.text = "???";
				}
			}
			hpTransform.localScale = new Vector3(1f,1f,1f);

			// IsMultiHp must be set before setMultiHP, which reads it to decide how many extra
			// bars to show.
			IsMultiHp = isBoss;
			setMultiHP ();
			isBossForThis = isBoss;

			// Bosses and mode 5 always restart the countdown from timeToCount in seconds format.
			// The time bar starts at zero width and Update rescales it on its first tick.
			if (isBoss|| gameMode ==5 )//Boss
			{
				dangerIcon.gameObject.SetActive(true);
				timeModeProgress.gameObject.SetActive(false);
				isCountDownTimer = true;
				countDownPart.SetActive(true);
				totalTimeLeft = timeToCount;
				baseTotalTimeLeft = timeToCount;
				countDownTimeLabel.text = FormatUtils.FormatTimeInSSss((double)timeToCount);
				timeTransform.localScale = new Vector3(0f,1f,1f);
			}
			else if (inGameMode == 6)//Time Attack
			{
				dangerIcon.gameObject.SetActive(false);
				timeModeProgress.gameObject.SetActive(true);
				timeModeProgress.text = FormatUtils.FormatDPS( StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionWave() )+"/"+FormatUtils.FormatDPS( MissionBoard.GetInstance().GetCurrentMissionReqValue() );
				timeModeProgress.rectTransform.localScale = Vector3 .one;
				LeanTween.scale (timeModeProgress.rectTransform, Vector3.one, 0.7f).setEase ( LeanTweenType.punch);
				// The time is only reset when no countdown is running, so later waves in mode 6
				// keep the time already left instead of starting over.
				if (isCountDownTimer == false)
				{
					totalTimeLeft = timeToCount;
					baseTotalTimeLeft = timeToCount;
					countDownTimeLabel.text = FormatUtils.TimeInMin((double)timeToCount);
				}
				isCountDownTimer = true;
				countDownPart.SetActive(true);
				timeTransform.localScale = new Vector3(0f,1f,1f);
			}
			else
			{
				countDownPart.SetActive(false);
			}
		}

		public void AddDPSCounter(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value)
		{
			totalDamageCount = totalDamageCount + value;
		}

		/// <summary>
		/// Applies one hit and returns the HP left, or 10000 when the hit is ignored (after
		/// SealDead, while the countdown is paused, or in mode 5). Example: with 1000 total and 300
		/// left, a hit of 0.4 becomes 1, leaving 299 and a bar fraction of 0.299.
		/// </summary>
		public double ReduceHp(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble value){


			if (isSealDead == true) 
			{ 
				return 10000;
			}

			if (isCountDownLocked == true || gameMode==5) //++ do not deal damage when under counting, which should stop damage behavior by UI
			{
				return 10000;
			}

			// Any hit below 1, including 0 or negative values, is raised to 1, so each accepted
			// hit removes at least 1 HP; MissionBoard below still receives the raw value.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble deltaValue = System.Math.Max (1, value);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble currentValue = currentPlayerHp - deltaValue;

			MissionBoard.GetInstance ().OnDamageAdd (value);

			// Outside mode 6, reaching zero stops the countdown, so Update cannot report a failure
			// for an enemy already at zero. In mode 6 the timer keeps running across waves.
			if (currentValue <= 0 ) {
				currentValue = 0;
				if (gameMode != 6)
				{
					isCountDownTimer = false;
					countDownPart.SetActive (false);
				}
			}

			currentPlayerHp = currentValue;
			double percentage = ((double)currentValue)/((double)totalHp);
			double finalXPosition = total_X * percentage;
			if (hpValueLabel != null)
			{
				if (gameMode != 5) {
					hpValueLabel.text = FormatUtils.FormatHP ((double)currentValue) + " HP";
				} else {
					hpValueLabel.text = "???";
				}
			}
		
			// ++multi hp bar set
			if (!IsMultiHp) {
				hpTransform.localScale = new Vector3 ((float)percentage, 1f, 1f);
			} else {
				calMultiHP ((float)percentage);
			}

			return currentValue;
		}

		/// <summary>
		/// Further ReduceHp calls return 10000 without changing HP until the next InitHp clears the
		/// flag.
		/// </summary>
		public void SealDead()
		{
			isSealDead = true;
			countDownPart.SetActive (false);
		}

		public void BreakAndRemove()
		{
			GameObject.Destroy (this.gameObject, 1f);
		}

		public void PauseCountDown()
		{
			// Also makes ReduceHp ignore damage until ResumeCountDown is called.
			isCountDownLocked = true;
		}

		public void ResumeCountDown()
		{
			isCountDownLocked = false;
		}

		/// <summary>
		/// Only affects bosses: refills the countdown to its starting time, unlocks it and shows
		/// the bar full. Other enemies are left unchanged.
		/// </summary>
		public void ReCountForNextAttack()
		{
			if (isBossForThis == true) {
				isCountDownTimer = true;
				isCountDownLocked = false;
				countDownPart.SetActive (true);
				totalTimeLeft = baseTotalTimeLeft;
				countDownTimeLabel.text = FormatUtils.FormatTimeInSSss ((double)totalTimeLeft);
				timeTransform.localScale = new Vector3 (1f, 1f, 1f);
			}
		}

		public void StopCountDown()
		{
			isCountDownTimer = false;
			countDownPart.SetActive (false);
		}

		void Update()
		{
			// The timer only ticks while a countdown is running, is not paused here, and is not
			// paused by OfflineRewardScript.PauseForCounting.
			if (isCountDownTimer == true && isCountDownLocked == false && OfflineRewardScript.PauseForCounting == false) {
				totalTimeLeft = totalTimeLeft - Time.deltaTime;
				if (gameMode != 6)
				{
					countDownTimeLabel.text = FormatUtils.FormatTimeInSSss((double)totalTimeLeft);
				}
				else
				{
					countDownTimeLabel.text = FormatUtils.TimeInMin((double)totalTimeLeft);
				}

				// Bar width is the share of the starting time left, capped at 1. For example, 30 s
				// of 45 s gives 0.667, and time added by AddCountDownTime beyond the start still
				// shows a full bar.
				timeTransform.localScale = new Vector3 ((float)(totalLengthForTime * System.Math.Min(1, (totalTimeLeft / baseTotalTimeLeft) )), 1f, 1f);

				if (totalTimeLeft < 10.0f && isFlashingBar == false)
				{
					isFlashingBar = true;
					LeanTween.color(timeTransform, Color.white,0.4f).setLoopPingPong();
				}

				// Clearing isCountDownTimer first makes this expiry branch run only once per
				// countdown.
				if (totalTimeLeft <= 0) {
					isCountDownTimer = false;

					// On expiry, mode 4 kills a random hero; mode 5 plays the failure effects,
					// resets the mission wave to 1 and collects the mission; any other mode
					// reports a failed challenge.
					if (gameMode == 4)
					{
						//EnemyBoss need kill hero randomly
						BattleManager.GetInstance().KillHeroRandomly();
					}
					else if (gameMode==5){
						BonusMissionNotice.GetInstance().PlayChallengeFailed();
						SoundFXManager.GetInstance().PlayChallengeFailed();

						StaticDataManager.getInstance().GetGameProfile().setUserCurrentMissionWave (1);
						MissionBoard.GetInstance().OnCollectMission();
					}
					else
					{
						MissionBoard.GetInstance().OnFailedChallenge();
					}
				}
			}
			}
		/// <summary>
		/// True for bosses; makes ReduceHp use calMultiHP instead of scaling only the main bar.
		/// </summary>
		bool IsMultiHp = false;

		/// <summary>
		/// Works out how many bars the boss HP is split into and shows the extra ones. maxBarNo is
		/// 1, plus 1 from mission 50, plus one per full 100 missions, capped at 8. For example,
		/// mission 250 gives 1+1+2 = 4, so HpBar_rt[0] to [2] are shown. HpBar_rt needs at least 7
		/// entries.
		/// </summary>
		void setMultiHP(){

			if(IsMultiHp ){
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				//no.1 is the base one
				maxBarNo =1;
				//judge no.2 and no.3
				if( profile.getUserCurrentMissionId() >=50 )
					maxBarNo ++;
				maxBarNo += (int)(profile.getUserCurrentMissionId()/100);
				if(maxBarNo >8)
					maxBarNo=8;
				//for loop all 7 HP bar
				for( int i=0; i<7 ; i++){
					// HpBar_rt[i] is bar number i+2, so it is shown only when maxBarNo reaches
					// i+2.
					if(i+2 <= maxBarNo){
						HpBar_rt[i].gameObject.SetActive(true);
						HpBar_rt[i].transform.localScale = new Vector3(1f,1f,1f);
					}
					else{
						HpBar_rt[i].gameObject.SetActive(false);
					}
				}
			}
			else{				
				for( int i=0; i<7 ; i++){
					HpBar_rt[i].gameObject.SetActive(false);
				}							
			}
		}
		/// <summary>
		/// Spreads the HP fraction over maxBarNo bars: bar = maxBarNo × progress, the main bar
		/// covers 0 to 1 and HpBar_rt[i] covers i+1 to i+2. For example, 4 bars at 0.6 give 2.4:
		/// the main bar is full, HpBar_rt[0] is at 0.4, and HpBar_rt[1] and [2] are empty.
		/// </summary>
		void calMultiHP(float progress){
			int aMax = maxBarNo - 1;
			float bar = maxBarNo * progress;
			for( int i=0; i < aMax ;i++){
				if( bar >= i + 2 )
					HpBar_rt[i].transform.localScale = new Vector3(1f , 1f, 1f);
				else if( bar > i + 1 )
					HpBar_rt[i].transform.localScale = new Vector3( (bar % 1) , 1f, 1f);
				else
					HpBar_rt[i].transform.localScale = new Vector3(0f , 1f, 1f);					
			}
			if (bar > 1)
				hpTransform.localScale = new Vector3 (1f, 1f, 1f);
			else if(bar >0 )
				hpTransform.localScale = new Vector3((bar%1) , 1f, 1f);
			else
				hpTransform.localScale = new Vector3(0f , 1f, 1f);
		
		}


		public void GameOverOrExit()
		{
			isCountDownTimer = false;
			countDownPart.SetActive (false);
		}

		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetTotalHp()
		{
			return totalHp;
		}

		/// <summary>
		/// Adds seconds to the countdown and plays a punch animation on the countdown panel.
		/// Resetting the scale first keeps repeated punches from drifting away from the original
		/// size.
		/// </summary>
		public void AddCountDownTime(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble timeValue)
		{
			totalTimeLeft = totalTimeLeft + timeValue;
			countDownPart.transform.localScale = originalSize;
			LeanTween.scale (countDownPart, originalSize, 0.6f).setEase (LeanTweenType.punch);
		}
	}
}

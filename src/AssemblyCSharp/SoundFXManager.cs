/*
 * Plays the game's sound effects, voice lines and background music from one scene component, which
 * other code reaches through a static accessor set in Awake. Start reads the sound, voice and
 * quality switches from PlayerPrefs, where a stored 0 (also what an absent key reads as) means on.
 * Effect methods pick a clip, often at random. Each one hands the clip to one of three private
 * helpers, and each helper plays it on the first idle AudioSource in its own pool. Music methods
 * move playback between the battle, lounge, super-boss and time-travel sources, and currentBGM
 * records which battle-side track to resume.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class SoundFXManager : MonoBehaviour {
		/// <summary>
		/// These keys are stored as PlayerPrefs ints, and GetInt returns 0 for an absent key, so
		/// music, sound and voice all start on. For music, 0 plays and 1 pauses or stops.
		/// </summary>
		public const string MUSIC_SWITCH_KEY = "MUSIC_SWITCH_KEY";
		public const string SOUND_SWITCH_KEY = "SOUND_SWITCH_KEY";
		public const string VOICE_SWITCH_KEY = "VOICE_SWITCH_KEY";
		/// <summary>
		/// Stores 1, 2 or 3, which Start and SwitchOnOffHighQuality map to Unity quality levels 0,
		/// 2 and 5.
		/// </summary>
		public const string HIGH_QUAILTY_SWITCH_KEY = "HIGH_QUAILTY_SWITCH_KEY";
		public AudioSource bgm_src;
		public AudioSource lounge_src;
		public AudioSource superboss_src;
		public AudioSource timeTravel_src;
		/// <summary>
		/// Records which battleMusicList track bgm_src holds. It is 0 before the first
		/// ReloadNewBattleIfNecessary and 1 or 2 afterwards, so the first call always loads a clip.
		/// </summary>
		private int currentBattleId = 0;
		/// <summary>
		/// Shared pool for general effects and voices. The helper uses the first source that is not
		/// playing and drops the clip if all are busy.
		/// </summary>
		public AudioSource[] audioSrc;
		/// <summary>
		/// Separate pool for coin and diamond pickups, so rapid pickups do not use up sources that
		/// other effects need.
		/// </summary>
		public AudioSource[] coinSrcs;
		
		/// <summary>
		/// Set by whichever instance runs Awake last, and null until one has.
		/// </summary>
		private static SoundFXManager sharedManager;
		
		public AudioClip[] smallAttackClips;
		public AudioSource[] smallAttackSource;
		public AudioClip[] starAchievements;
		public AudioClip[] crushWoodClips;
		
		public AudioClip[] punchHits;
		public AudioSource criticalSource;
		public AudioClip[] tapAttackStyleOne;
		public AudioSource[] tapAttackSources;
		public AudioClip[] battleMusicList;
		
		public AudioClip[] brokenGlass;
		public AudioClip[] smallCrack;
		public AudioClip warningBit;
		public AudioClip skillTrigger;
		public AudioClip arrowActiveSkill;
		public AudioClip fireAxeSkill;
		public AudioClip iceDropingSkill;
		public AudioClip iceBreakDamage;
		public AudioClip speedUpSkill;
		public AudioClip hunterRaisingUp;
		public AudioClip devilPowerBeam;
		public AudioClip victoryOverBoss;
		public AudioClip moneyBagCoin;
		public AudioClip arrowPassive;
		public AudioClip ninjaThrow;
		public AudioClip devilThunder;
		public AudioClip showPage;
		public AudioClip enemyExplode;
		public AudioClip superSkyCombo;
		public AudioClip spaceShipAttackCombo;
		public AudioClip comboFocusBuff;
		public AudioClip pickUpTreasureBox;
		public AudioClip coinPick;
		public AudioClip openBoxClick;
		public AudioClip explosionSound;
		public AudioClip gunFire;
		public AudioClip OnScreenBombSound;
		public AudioClip treasureRoomWalk;
		public AudioClip BossAppearSound_Electric;
		public AudioClip pageSwitch;
		public AudioClip menuClick;
		public AudioClip confirmClick;
		public AudioClip cancelClick;
		public AudioClip menuExitLoad;
		public AudioClip levelUpEffect;
		public AudioClip countingSound;
		public AudioClip collectDiamond;
		public AudioClip cashBonus;
		public AudioClip cashoutSound;
		public AudioClip pickItemResource;
		public AudioClip unlockRaisingLv;
		public AudioClip missionReady;
		public AudioClip unlockNewRegion;
		public AudioClip gameOverDamage;
		public AudioClip challengeFailed;
		public AudioClip switchSideMenu;
		public AudioClip greatLevelUp;
		public AudioClip starCollect;
		public AudioClip zoomEffectClip;
		public AudioClip timeTravelZoom;
		public AudioClip speedSpell;
		public AudioClip challengeVoice;
		public AudioClip timeModeVoice;
		public AudioClip letsGoVoice;
		public AudioClip[] unlockVoice;
		public AudioClip[] ladyUnlockVoice;
		public AudioClip[] hurtVoices;
		public AudioClip[] ladyHurtVoice;
		public AudioClip[] firstCombos;
		public AudioClip secondCombos;
		public AudioClip thirdCombos;
		public AudioClip fourthCombos;
		public AudioClip fifthCombos;
		public AudioClip sixthCombo;
		public AudioClip sevenCombos;
		public AudioClip[] maleAttackVoice;
		public AudioClip[] femaleAttackVoice;
		public AudioClip changeEquip;
		public AudioClip unlockEquip;

		/// <summary>
		/// 1 selects the regular battle track, 2 the super-boss track and 3 the time-travel track.
		/// SwitchToSuperBoss sets 2, and SwitchBackToBattle(int) can store any value.
		/// </summary>
		private int currentBGM = 1;
		public bool haveSound = true;
		public bool haveVoice = true;
		/// <summary>
		/// Mirrors the stored quality switch. It stays 3 until Start reads a stored value.
		/// </summary>
		public int isHighQuality = 3;

		/// <summary>
		/// Returns null if called before any instance's Awake has run.
		/// </summary>
		public static SoundFXManager GetInstance()
		{
			return sharedManager;
		}
		
		/// <summary>
		/// Registering in Awake means the instance is already set when other components' Start
		/// methods run.
		/// </summary>
		void Awake()
		{
			sharedManager = this;
		}
		
		// Use this for initialization
		void Start () {
			// An absent key reads as 0, so a first launch has sound on. Any nonzero stored value
			// means off.
			if (PlayerPrefs.GetInt(SOUND_SWITCH_KEY) == 0) {
				haveSound = true;
			} else {
				haveSound = false;
			}
			
			if (PlayerPrefs.GetInt(VOICE_SWITCH_KEY) == 0) {
				haveVoice = true;
			} else {
				haveVoice = false;
			}

			// HasKey detects a first launch. Without this check, the default read of 0 would match
			// no branch and leave the quality level untouched.
			if (PlayerPrefs.HasKey(HIGH_QUAILTY_SWITCH_KEY)) {
				isHighQuality = PlayerPrefs.GetInt(HIGH_QUAILTY_SWITCH_KEY);
				// A stored value outside 1 to 3 is copied into isHighQuality but leaves the
				// quality level unchanged.
				if (isHighQuality == 1) {
					QualitySettings.SetQualityLevel(0);
				} else if (isHighQuality == 2) {
					QualitySettings.SetQualityLevel(2);
				} else if (isHighQuality == 3) {
					QualitySettings.SetQualityLevel(5);
				}
			} else {
				// A first launch stores 3, so SwitchOnOffHighQuality has a value in its cycle to
				// start from.
				PlayerPrefs.SetInt(HIGH_QUAILTY_SWITCH_KEY, 3);
				QualitySettings.SetQualityLevel(5);
			}
		}

		/// <summary>
		/// Like most one-line Play methods, this sends a single clip to the general pool at full
		/// volume. It is silent when sound is off or the clip is unassigned.
		/// </summary>
		public void PlayShowPage()
		{
			PlaySoundIfAvailable(showPage);
		}

		public void PlayNinjaThrow()
		{
			PlaySoundIfAvailable(ninjaThrow);
		}

		public void PlayDevilThunder()
		{
			PlaySoundIfAvailable(devilThunder);
		}

		public void Play_Challenge_Voice()
		{
			// Voice methods like this one go through PlayVoiceIfAvailable, so they need both the
			// voice and sound switches on.
			PlayVoiceIfAvailable(challengeVoice);
		}

		public void PlayTimeTravelZoom()
		{
			PlaySoundIfAvailable(timeTravelZoom);
		}

		public void PlayTimeModeChallenge()
		{
			PlayVoiceIfAvailable(timeModeVoice);
		}

		public void PlayGreatLevelUp()
		{
			PlaySoundIfAvailable(greatLevelUp);
		}

		public void PlayZoomEffect()
		{
			PlaySoundIfAvailable(zoomEffectClip);
		}

		public void PlaySpeedSpell()
		{
			PlaySoundIfAvailable(speedSpell);
		}

		public void PlayCollectStar()
		{
			PlaySoundIfAvailable(starCollect);
		}

		public void PlayTreasureRoomWalk()
		{
			PlaySoundIfAvailable(treasureRoomWalk);
		}

		public void PlayLetsGo()
		{
			PlayVoiceIfAvailable(letsGoVoice);
		}

		public void PlayVictoryOverBoss()
		{
			PlaySoundIfAvailable(victoryOverBoss);
		}

		public void PlayWarningBit()
		{
			PlaySoundIfAvailable(warningBit);
		}

		public void PlayChallengeFailed()
		{
			// The voice switch is checked here and the sound switch inside PlaySoundIfAvailable,
			// so both must be on.
			if (!haveVoice) {
				return;
			}
			PlaySoundIfAvailable(challengeFailed);
		}

		public void PlayArrowPassive()
		{
			PlaySoundIfAvailable(arrowPassive);
		}

		public void PlaySwitchSideMenu()
		{
			PlaySoundIfAvailable(switchSideMenu);
		}

		public void Play_Hurt_Voice()
		{
			if (!haveVoice) {
				return;
			}
			// genderReference 0 picks the male set and any other value picks the female set.
			// Random.Range with int bounds excludes the upper bound, so the index is 0 or 1 and
			// each array needs at least two clips.
			if (MissionManager.genderReference == 0) {
				PlayVoiceIfAvailable(hurtVoices[Random.Range(0,2)]);
			} else {
				PlayVoiceIfAvailable(ladyHurtVoice[Random.Range(0,2)]);
			}
		}
		
		public void Play_Unlock_Voice()
		{
			if (!haveVoice) {
				return;
			}
			if (MissionManager.genderReference == 0) {
				PlayVoiceIfAvailable(unlockVoice[Random.Range(0,2)]);
			} else {
				PlayVoiceIfAvailable(ladyUnlockVoice[Random.Range(0,2)]);
			}
		}

		public void PlayBrokenGlass()
		{
			// Plays at half volume. The index is computed here, outside the helper's try, so an
			// indexing error propagates to the caller instead of being logged.
			PlaySoundIfAvailable(brokenGlass[Random.Range(0, brokenGlass.Length)], 0.5f);
		}

		public void PlaySmallCrackGlass()
		{
			PlaySoundIfAvailable(smallCrack[Random.Range(0, smallCrack.Length)], 0.5f);
		}

		public void Play_UsualAttackVoice()
		{
			if (!haveVoice) {
				return;
			}
			if (MissionManager.genderReference == 0) {
				// Range(0,5) yields 0 to 4, so both attack-voice arrays need at least five clips.
				PlayVoiceIfAvailable(maleAttackVoice[Random.Range(0,5)]);
			} else {
				PlayVoiceIfAvailable(femaleAttackVoice[Random.Range(0,5)]);
			}
		}

		public void Play_1_ComboVoice()
		{
			// Indexes directly by genderReference, so firstCombos needs an entry for each gender
			// value in use. The later combo levels use one clip for both genders.
			PlayVoiceIfAvailable(firstCombos[MissionManager.genderReference]);
		}
		
		public void Play_2_ComboVoice()
		{
			PlayVoiceIfAvailable(secondCombos);
		}

		public void Play_3_ComboVoice()
		{
			PlayVoiceIfAvailable(thirdCombos);
		}
		
		public void Play_4_ComboVoice()
		{
			PlayVoiceIfAvailable(fourthCombos);
		}

		public void Play_5_ComboVoice()
		{
			PlayVoiceIfAvailable(fifthCombos);
		}

		public void Play_6_ComboVoice()
		{
			PlayVoiceIfAvailable(sixthCombo);
		}

		public void Play_7_ComboVoice()
		{
			PlayVoiceIfAvailable(sevenCombos);
		}

		public int DetermineEnglishOrJapan()
		{
			// Returns 1 only when the detected country string equals "Japanese", and 0 for any
			// other value.
			if (GameText.CountryDetect() == "Japanese") {
				return 1;
			} else {
				return 0;
			}
		}

		public void PlayUnlockNewRegion()
		{
			PlaySoundIfAvailable(unlockNewRegion);
		}

		public void PlaySkillTrigger()
		{
			PlaySoundIfAvailable(skillTrigger);
		}

		public void PlayGameOverDamage()
		{
			PlaySoundIfAvailable(gameOverDamage);
		}

		public void PlayStarAchievemnt(int starNo)
		{
			// starNo is 1-based, so 1 plays starAchievements[0]. A value of 0, or one past the
			// array length, throws here, outside the helper's try.
			PlaySoundIfAvailable(starAchievements[starNo-1]);
		}

		public void PlaySkill_Arrow()
		{
			PlaySoundIfAvailable(arrowActiveSkill);
		}
		
		public void PlaySkill_IceDrop()
		{
			PlaySoundIfAvailable(iceDropingSkill);
		}

		public void PlaySkill_IceBreakDMG()
		{
			PlaySoundIfAvailable(iceBreakDamage);
		}

		public void PlayCrushWood()
		{
			PlaySoundIfAvailable(crushWoodClips[Random.Range(0,crushWoodClips.Length)]);
		}

		public void PlaySkill_AxeFire()
		{
			PlaySoundIfAvailable(fireAxeSkill);
		}

		public void PlaySkill_SpeedNinja()
		{
			PlaySoundIfAvailable(speedUpSkill);
		}

		public void PlaySkill_HunterRise()
		{
			PlaySoundIfAvailable(hunterRaisingUp);
		}

		public void PlayMissionReady()
		{
			PlaySoundIfAvailable(missionReady);
		}

		public void PlaySkill_DevilBeam()
		{
			PlaySoundIfAvailable(devilPowerBeam);
		}

		public void PlayGunFire()
		{
			PlaySoundIfAvailable(gunFire);
		}

		public void PlayOnScreenBombSound()
		{
			PlaySoundIfAvailable(OnScreenBombSound);
		}

		public void PlayBossAppearSound_Electric()
		{
			PlaySoundIfAvailable(BossAppearSound_Electric);
		}

		/// <summary>
		/// Plays the menuClick clip, while PlayMenuClick below plays confirmClick.
		/// </summary>
		public void PlaySwitchMenu()
		{
			PlaySoundIfAvailable(menuClick);
		}

		public void PlaySwitchPage()
		{
			PlaySoundIfAvailable(pageSwitch);
		}

		public void PlayMenuClick()
		{
			PlaySoundIfAvailable(confirmClick);
		}

		public void PlayMenuExitLoad()
		{
			PlaySoundIfAvailable(menuExitLoad);
		}

		public void PlayLevelUp()
		{
			PlaySoundIfAvailable(levelUpEffect);
		}

		public void PlayCancelButton()
		{
			PlaySoundIfAvailable(cancelClick);
		}

		public void PlayCoinPick()
		{
			// Coin and diamond sounds go to coinSrcs through PlaySoundForCoin rather than to the
			// general pool.
			PlaySoundForCoin(coinPick);
		}

		public void PlayCountingSound()
		{
			PlaySoundIfAvailable(countingSound);
		}

		public void PlayUnlockRaisingItem()
		{
			PlaySoundIfAvailable(unlockRaisingLv);
		}

		public void PlayCollectDiamond()
		{
			PlaySoundForCoin(collectDiamond);
		}

		public void PlayCollectItemOrMenu()
		{
			PlaySoundIfAvailable(pickItemResource);
		}

		public void PlayCashout()
		{
			PlaySoundIfAvailable(cashoutSound);
		}

		public void PlayCriticalHit()
		{
			// Uses its own source and skips the hit while the previous one is still playing, so
			// hits from this method do not overlap. It has no try block, and sound must be on.
			if (!criticalSource.isPlaying && haveSound) {
				criticalSource.PlayOneShot(punchHits[Random.Range(0, punchHits.Length)]);
			}
		}

		public void PlaySmallAttackHit()
		{
			if (haveSound == false)
				return;
			// Only the first smallAttackSource is used, and PlayOneShot layers the new clip over
			// anything already playing on it.
			if (!smallAttackSource[0].isPlaying) {
			   smallAttackSource[0].PlayOneShot(smallAttackClips[Random.Range(0, smallAttackClips.Length)]);
			} else {
			  smallAttackSource[0].PlayOneShot(smallAttackClips[Random.Range(0, smallAttackClips.Length)]);
			}
		}

		public void PlayCollectCashBonus()
		{
			PlaySoundIfAvailable(cashBonus);
		}

		public void PlayCollectTreasure()
		{
			PlaySoundIfAvailable(pickUpTreasureBox);
		}

		public void PlayUnlockEquip()
		{
			PlaySoundIfAvailable(unlockEquip);
		}

		public void PlayChangeEquip()
		{
			PlaySoundIfAvailable(changeEquip);
		}

		public void PlayExplosionSound()
		{
			PlaySoundIfAvailable(explosionSound);
		}
		
		public void PlayComboFocusBuff()
		{
			PlaySoundIfAvailable(comboFocusBuff);
		}
		
		public void PlayOpenBoxClick()
		{
			PlaySoundIfAvailable(openBoxClick);
		}
		
		public void PlaySpaceShipAttack()
		{
			PlaySoundIfAvailable(spaceShipAttackCombo);
		}
		
		public void PlaySkyCombo()
		{
			PlaySoundIfAvailable(superSkyCombo);
		}

		public void PlayEnemyExplode()
		{
			PlaySoundIfAvailable(enemyExplode);
		}

		/// <summary>
		/// The style argument is not read. Each call draws a random clip from tapAttackStyleOne.
		/// </summary>
		public void PlayTapAttackSound(int style)
		{
			PlayTapAttackSound(tapAttackStyleOne[Random.Range(0, tapAttackStyleOne.Length)]);
		}

		void PlayTapAttackSound(AudioClip clip)
		{
			try
			{
				// Uses the same first-idle-source search as PlaySoundIfAvailable, but over
				// tapAttackSources and without setting volume.
				if ((clip == null) || !haveSound)
					return;
				for (int i = 0; i < tapAttackSources.Length; i++)
				{
					if (!tapAttackSources[i].isPlaying)
					{
						tapAttackSources[i].PlayOneShot(clip);
						break;
					}
				}
			}
			catch(System.Exception exc){
				Debug.LogError(exc.ToString());
			}
		}

		/// <summary>
		/// Voice clips pass through PlaySoundIfAvailable, so turning sound off also silences
		/// voices.
		/// </summary>
		void PlayVoiceIfAvailable(AudioClip clip)
		{
			if (haveVoice) {
				PlaySoundIfAvailable(clip, 1.0f);
			}
		}

		void PlaySoundIfAvailable(AudioClip clip)
		{
			PlaySoundIfAvailable(clip, 1.0f);
		}
	
		void PlaySoundIfAvailable(AudioClip clip, float volume)
		{
			try
			{
				// A null clip, or sound switched off, returns without playing. Exceptions, such as
				// a null entry in audioSrc, are logged instead of propagating.
				if ((clip == null) || !haveSound)
					return;

				// The first idle source is used. If all are playing, the clip is dropped, not
				// queued.
				for (int i = 0; i < audioSrc.Length; i++)
				{
					if (!audioSrc[i].isPlaying)
					{
						// Volume is written on every play, so the 0.5 used for the glass sounds
						// does not carry over to the next clip played on that source.
						audioSrc[i].volume = volume;
						audioSrc[i].PlayOneShot(clip);
						break;
					}
				}
			}
			catch(System.Exception exc){
				Debug.LogError(exc.ToString());
			}
		}

		/// <summary>
		/// Unlike PlaySoundIfAvailable, this leaves each coin source's volume at whatever it
		/// already has.
		/// </summary>
		void PlaySoundForCoin(AudioClip clip)
		{
			try
			{
				if ((clip == null) || !haveSound)
					return;
				for (int i = 0; i < coinSrcs.Length; i++)
				{
					if (!coinSrcs[i].isPlaying)
					{
						coinSrcs[i].PlayOneShot(clip);
						break;
					}
				}
			}
			catch(System.Exception exc){
				Debug.LogError(exc.ToString());
			}
		}

		public void PlayMusicIfNeed()
		{
			// A stored 1 pauses bgm_src. A 0, which is also what an absent key reads as, plays it
			// and resumes from any paused position.
			if (PlayerPrefs.GetInt(MUSIC_SWITCH_KEY) == 1) {
				bgm_src.Pause();
			} else {
				bgm_src.Play();
			}
		}

		/// <summary>
		/// The flag comes from the caller, and MUSIC_SWITCH_KEY is neither read nor written here.
		/// currentBGM 1 resumes bgm_src, 3 plays timeTravel_src, and any other value plays
		/// superboss_src.
		/// </summary>
		public void SwitchOnOffMusic(bool hasMusic)
		{
			if (hasMusic) {
				if (currentBGM == 1) {
					bgm_src.Play();
				} else if (currentBGM == 3) {
					timeTravel_src.Play();
				} else {
					superboss_src.Play();
				}
			} else {
				// Turning music off stops the boss, lounge and time-travel tracks and pauses the
				// battle track.
				superboss_src.Stop();
				lounge_src.Stop();
				timeTravel_src.Stop();
				bgm_src.Pause();
			}
		}

		/// <summary>
		/// Pausing all three sources first leaves lounge_src as the only one heard, and the lounge
		/// track resumes from its paused position. currentBGM is left as it is, so a later
		/// SwitchOnOffMusic(true) plays a battle-side track rather than the lounge.
		/// </summary>
		public void SwitchToLouge()
		{
			bgm_src.Pause();
			superboss_src.Pause();
			lounge_src.Pause();
			if (PlayerPrefs.GetInt(MUSIC_SWITCH_KEY) == 0) {
				lounge_src.Play();
			} else {
				lounge_src.Stop();
			}
		}

		public void SwitchToSuperBoss()
		{
			// Storing 2 makes SwitchBackToBattle() and SwitchOnOffMusic(true) return to the boss
			// track later.
			currentBGM = 2;
			bgm_src.Pause();
			superboss_src.Pause();
			lounge_src.Pause();
			if (PlayerPrefs.GetInt(MUSIC_SWITCH_KEY) == 0) {
				superboss_src.Play();
			} else {
				superboss_src.Stop();
			}
		}

		public void SwitchBackToBattle(int changeBGM)
		{
			// Acts only when the value changes. With currentBGM at 1, passing 2 stores it and
			// restarts music through SwitchBackToBattle(); passing 2 again does nothing.
			if (currentBGM != changeBGM) {
				currentBGM = changeBGM;
				SwitchBackToBattle();
			}
		}

		/// <summary>
		/// currentBGM is not changed here, so returning through SwitchBackToBattle() chooses the
		/// track from its earlier value.
		/// </summary>
		public void SwitchToTimeTravel()
		{
			bgm_src.Pause();
			superboss_src.Pause();
			lounge_src.Pause();

			if (PlayerPrefs.GetInt(MUSIC_SWITCH_KEY) == 0) {
				timeTravel_src.Play();
			} else {
				timeTravel_src.Stop();
			}
		}

		public void SwitchBackToBattle()
		{
			// The other tracks are stopped and will restart from the beginning. bgm_src is only
			// paused, so the battle track resumes where it left off.
			lounge_src.Stop();
			bgm_src.Pause();
			timeTravel_src.Stop();
			superboss_src.Stop();
			if (currentBGM == 2) {
				if (PlayerPrefs.GetInt(MUSIC_SWITCH_KEY) == 0) {
					superboss_src.Play();
				} else {
					superboss_src.Stop();
				}
			} else {
				// A currentBGM of 3 also lands here, so SwitchBackToBattle(3) plays bgm_src, not
				// the time-travel track.
				if (PlayerPrefs.GetInt(MUSIC_SWITCH_KEY) == 0) {
					bgm_src.Play();
				} else {
					bgm_src.Stop();
				}
			}
		}
	
		/// <summary>
		/// Plays through the general pool, unlike coinPick and collectDiamond, which use coinSrcs.
		/// </summary>
		public void MoneyBagCoin()
		{
			PlaySoundIfAvailable(moneyBagCoin);
		}
		
		public void ReloadNewBattleIfNecessary(int missionId)
		{
			// Only the remainder mod 100 decides the track. For example, 150 gives 50 and the
			// first track, 151 gives 51 and the second, and 250 gives 50 again. A negative id
			// gives a negative remainder, which picks the first track.
			if (missionId % 100 < 51) {
				if (currentBattleId != 1) {
					currentBattleId = 1;
					// battleMusicList needs at least two clips. The clip is swapped even while
					// another track is playing, but it restarts at once only when currentBGM is 1;
					// otherwise it is heard on the next bgm_src.Play.
					bgm_src.clip = battleMusicList[0];
					if (currentBGM == 1) {
						if (PlayerPrefs.GetInt(MUSIC_SWITCH_KEY) == 0) {
							bgm_src.Stop();
							bgm_src.Play();
						} else {
							bgm_src.Stop();
						}
					}
				}
			} else {
				if (currentBattleId != 2) {
					currentBattleId = 2;
					bgm_src.clip = battleMusicList[1];
					if (currentBGM == 1) {
						if (PlayerPrefs.GetInt(MUSIC_SWITCH_KEY) == 0) {
							bgm_src.Stop();
							bgm_src.Play();
						} else {
							bgm_src.Stop();
						}
					}
				}
			}
		}
		
		public void PlayWelcomeMusic()
		{
		}

		public void SwitchOnOffSound()
		{
			// Toggles the stored value and haveSound together between 0 (on) and 1 (off). Any
			// other nonzero stored value counts as off and becomes 0.
			if (PlayerPrefs.GetInt(SOUND_SWITCH_KEY) == 0) {
				PlayerPrefs.SetInt(SOUND_SWITCH_KEY, 1);
				haveSound = false;
			} else {
				PlayerPrefs.SetInt(SOUND_SWITCH_KEY, 0);
				haveSound = true;
			}
		}

		public void SwitchOnOffVoice()
		{
			// Works the same way for voices: a stored 0 becomes 1 and sets haveVoice false, and
			// anything else becomes 0 and sets haveVoice true.
			if (PlayerPrefs.GetInt(VOICE_SWITCH_KEY) == 0) {
				PlayerPrefs.SetInt(VOICE_SWITCH_KEY, 1);
				haveVoice = false;
			} else {
				PlayerPrefs.SetInt(VOICE_SWITCH_KEY, 0);
				haveVoice = true;
			}
		}

		public void SwitchOnOffHighQuality()
		{
			// Cycles the stored value 3 to 1 to 2 and back to 3, applying quality levels 0, 2 and
			// 5 in turn. A stored value outside 1 to 3 matches no branch, so nothing changes.
			if (PlayerPrefs.GetInt(HIGH_QUAILTY_SWITCH_KEY) == 3) {
				PlayerPrefs.SetInt(HIGH_QUAILTY_SWITCH_KEY, 1);
				QualitySettings.SetQualityLevel(0);
				isHighQuality = 1;
			} else if (PlayerPrefs.GetInt(HIGH_QUAILTY_SWITCH_KEY) == 1) {
				PlayerPrefs.SetInt(HIGH_QUAILTY_SWITCH_KEY, 2);
				QualitySettings.SetQualityLevel(2);
				isHighQuality = 2;
			} else if (PlayerPrefs.GetInt(HIGH_QUAILTY_SWITCH_KEY) == 2) {
				PlayerPrefs.SetInt(HIGH_QUAILTY_SWITCH_KEY, 3);
				QualitySettings.SetQualityLevel(5);
				isHighQuality = 3;
			}
		}
	}
}

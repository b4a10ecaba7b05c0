/*
 * Drives one hero model in battle. It equips gear, plays attack, charge and combo animations with
 * their particle effects, and runs a timed auto-tap. Gear arrives through TrySwitchWeapon by type
 * (1 weapon, 2 hair, 3 hat, 4 power effect, 5 trail style), and unlocked picks are cached so
 * RevertBackWeapon can re-apply them. InitAndEnable and OnMeshReady form a two-flag handshake:
 * whichever runs second calls DressInitWeapons. Every tap, manual or automatic, goes through
 * OnBattleClickInternal, which reports to BattleManager and repeats the tap on a registered helper
 * hero.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class WarriorManager : MonoBehaviour, IReadyListener
	{
		/// <summary>
		/// One auto-tap interval, a twelfth of a second; Update fires one tap for each full
		/// interval of accumulated time.
		/// </summary>
		private const float exactTime = 0.083333336f;

		public GameObject ladyWarrior;
		public WarriorManager helperHero;
		public GameObject Cam_customizeView;
		public Xft.XWeaponTrail weaponTrail;
		public Material[] weaponTrailStyles;
		public ParticleSystem[] mainPowerSystems;
		private ParticleSystem currentPowerSystem;

		public ParticleSystem[] megaCombo_ref;
		private ParticleSystem currentMegaCombo;

		public ParticleSystem buffSpeedParticle;
		public ParticleSystem buffAttackParticle;
		public ParticleSystem buffPowerParticle;

		public ParticleSystem comboTriggerParticle;
		public ParticleSystem comboChargeParticle;
		public ParticleSystem powerUpParticle;

		private Quaternion originalRotation;

		/// <summary>
		/// Combo effects are instantiated once per combo id and then reused by re-activating the
		/// cached instance.
		/// </summary>
		private Dictionary<int, ParticleSystem> megaComboMap= new Dictionary<int, ParticleSystem>();
		/// <summary>
		/// Local offsets for combo effects under this object; only combo 1 uses the enemy-centre
		/// offset.
		/// </summary>
		private Vector3 megaComboEmitPoint = new Vector3 (0f, 2f, 0f);
		private Vector3 megaComboEmitPointAtEnemyCenter = new Vector3 (1f, 0.16f, 2.45f);

		public GameObject[] hatsSystem;
		public GameObject[] hairSystem;
		public GameObject[] weaponSystem;
		public DressSystem dressSystem;

		public GameObject currentHair;
		public GameObject currentHat;
		public GameObject currentWeapon;

		public GameObject slashSlot;
		public GameObject powerSlot;

		/// <summary>
		/// Wrap limit for slashPtr.
		/// </summary>
		private int standard_Length=7;
		public AnimationClip[] attackClips;
		private Animator anim;
		private CapsuleCollider capCol;
		private Rigidbody rb;
		private BattleManager battleManager;

		/// <summary>
		/// Indexes attackClips and wraps back to 0 at 5, so attackClips needs at least five
		/// entries.
		/// </summary>
		private int attackPtr = 0;
		private int slashPtr = 0;
		/// <summary>
		/// Value 1 gets a 1.2 scale in InitAndEnable; value 0 gets animator speed 4 on attacks, any
		/// other value speed 2.
		/// </summary>
		public int WarriorOrLady;
		private bool autoTapPaused;

		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble currentPowerForSkill=1;

		/// <summary>
		/// Remaining auto-tap seconds; while above zero, Update taps automatically and periodically
		/// saves this under setting 201.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble autoTapSec=0;
		/// <summary>
		/// Elapsed time not yet spent on auto-taps, carried over between frames.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble addUpTapSec=0;
		/// <summary>
		/// Frames since the last save of autoTapSec.
		/// </summary>
		private CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble frameToStore=0;



		public int SlashId = 0;

		/// <summary>
		/// Set when InitAndEnable runs before the mesh is ready, so the later OnMeshReady does the
		/// dressing.
		/// </summary>
		private bool ifDataReady;
		/// <summary>
		/// Set when the mesh is ready before InitAndEnable, so InitAndEnable does the dressing
		/// itself.
		/// </summary>
		private bool ifMeshReady;

		private int longPressCounter;
		private bool inMission;

		/// <summary>
		/// Registers as the trail's listener and with MissionManager, whose OnReady callback sets
		/// inMission. Animator, collider and rigidbody come from ladyWarrior, not this object, and
		/// the main camera must carry a BattleManager.
		/// </summary>
		void Awake ()
		{
			weaponTrail.listener = this;
			originalRotation = gameObject.transform.localRotation;
			battleManager = Camera.main.GetComponent<BattleManager>();
			anim = ladyWarrior.GetComponent<Animator> ();  
			capCol = ladyWarrior.GetComponent<CapsuleCollider> ();
			rb = ladyWarrior.GetComponent<Rigidbody> (); 

			MissionManager.SubscribeStartGame (this);


		}
		void Start ()
		{
	
		}

		/// <summary>
		/// Gear type (1 to 5) mapped to the item index last equipped while unlocked.
		/// </summary>
		private Dictionary<int, int> weaponCache= new Dictionary<int, int>();

		public void RegisterHelper (WarriorManager target)
		{
			helperHero = target;
		}

		public void AssignCurrentPowerForSkill(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble power){
			currentPowerForSkill = power;

		}

		public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetCurrentPower(){

			return currentPowerForSkill;

		}

		/// <summary>
		/// Re-applies cached gear in type order 1 to 5. The weapon (type 1) must come before the
		/// trail (type 5), because SwitchWeaponTrail parents the trail to currentWeapon.
		/// </summary>
		public void RevertBackWeapon(){
			anim.Play ("BW_Attack_standy");
			for (int i = 1; i <= 5; i++) {
				if (weaponCache.ContainsKey (i)) {
					int index = weaponCache [i];
					switch (i) {

					case 1:
						EnableWeapon (index);
						break;

					case 2:
						EnableHair (index);
						break;

					case 3:
						EnableHat (index);
						break;

					case 4:
						EnablePower (index);
						break;

					case 5:
						SwitchWeaponTrail (index);
						break;
					}
				}
		}
	}

		public void ShowEvolveLimit (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt newOverLimit, bool needZoomEffect)
		{
		}

		/// <summary>
		/// The item index is the last three digits of the id, e.g. 2003 gives 3. Locked items are
		/// still shown but not cached, so RevertBackWeapon returns to the last unlocked pick.
		/// </summary>
		public void TrySwitchWeapon (int type, long weaponId, bool isUnlocked)
		{
			int index = (int)(weaponId % 1000);

			if (isUnlocked) {
				if (weaponCache.ContainsKey (type)) {
					weaponCache [type] = index;
				} else {
					weaponCache.Add (type, index);
				}
			} else {
			}

			// Index rules differ per type: weapon and hair indexes are zero-based, while hat and
			// power treat 0 as none and n as array element n-1.
			switch (type) {

			case 1:
				EnableWeapon (index);
				break;

			case 2:
				EnableHair (index);
				break;
			
			case 3:
				EnableHat (index);
				break;

			case 4:
				EnablePower (index);
				break;

			case 5:
				SwitchWeaponTrail (index);
				break;
			}
	}

		/// <summary>
		/// Needs currentWeapon to be set; parenting the trail to it makes the trail follow the
		/// weapon.
		/// </summary>
		public void SwitchWeaponTrail (int trailIndex)
		{
			weaponTrail.gameObject.SetActive (true);
			weaponTrail.GetTrailRender ().material = weaponTrailStyles [trailIndex];
			weaponTrail.transform.parent = currentWeapon.transform;
		}

		public void InitAndEnable ()
		{
			// Reparents under the scene object HeroPlaceHolder and resets position and rotation
			// there.
			transform.parent = GameObject.Find ("HeroPlaceHolder").transform;

			transform.localPosition = new Vector3 (0f, 0f, 0f);
			transform.rotation = Quaternion.Euler (0, 0, 0);

			if (WarriorOrLady == 1) {
				gameObject.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);

			} else {
				gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
			}

			anim.Play("BW_Attack_standy");
			// Second half of the mesh/data handshake; see OnMeshReady.
			if (ifMeshReady) {
				DressInitWeapons ();
			} else {
				ifDataReady = true;
			}
			// Setting 201 holds saved auto-tap seconds, so a positive value resumes auto-tapping
			// on entry.
			var autoTapSettingSec=StaticDataManager.getUserSettingMapItem(201).getItemValue();
			if (autoTapSettingSec > 0)
			{
				AssignAutoTapTime(autoTapSettingSec);

				BattleManager.GetInstance().GetSpecialEffectTag().StartSpecialEffect(string.Empty, autoTapSettingSec, 9, 0);
			}
		}

		public void OnMeshReady ()
		{
			if (ifDataReady) {
				DressInitWeapons ();
			} else {
				ifMeshReady = true;
			}
		}

		/// <summary>
		/// Reads the weapon map of main hero 1 for types 1 to 5 and equips each as unlocked; it
		/// stops at once if hero 1 is absent.
		/// </summary>
		private void DressInitWeapons ()
		{
			for (int switchType = 1; switchType <= 5; switchType++) {
				if (!StaticDataManager.getInstance ().GetGameProfile ().getMainHeroMap ().ContainsKey (1)) {
					break;
				}
				DataObject.GameWeapon userWeapon = StaticDataManager.getInstance ().GetGameProfile ().getMainHeroMap () [1].getWeaponMap () [switchType];
				TrySwitchWeapon (switchType, userWeapon.getGameWeaponId (), true);
			}
		}

		/// <summary>
		/// Hat 0 only hides the current hat. Otherwise it shows hatsSystem[hatIndex-1] and enables
		/// the renderers on the hat, its children and grandchildren.
		/// </summary>
		public void EnableHat (int hatIndex)
		{
			if (currentHat != null) {
				currentHat.SetActive (false);
			}
			if (hatIndex == 0) {
				return;
			}
			currentHat = hatsSystem [hatIndex - 1];
			currentHat.SetActive (true);

			foreach (Transform c in currentHat.transform) {
				Renderer cRenderer = c.GetComponent<Renderer> ();

				if (cRenderer != null) {
					cRenderer.GetComponent<Renderer> ().enabled = true;
				}

				foreach (Transform cc in c.transform) {

					Renderer ccRenderer = cc.GetComponent<Renderer> ();

					if (ccRenderer != null) { 
						ccRenderer.GetComponent<Renderer> ().enabled = true;
					}
				}
			}
			currentHat.GetComponent<Renderer> ().enabled = true;
		}

		public void DisableHat ()
		{
			if (currentHat != null) {
				currentHat.SetActive (false);
			}
		}

		public void DisableWeapon ()
		{
			if (currentWeapon != null) {
				currentWeapon.SetActive (false);
			}
		}

		/// <summary>
		/// Hides the previous weapon first, so only one stays active; index 0 is a real weapon, not
		/// "none".
		/// </summary>
		public void EnableWeapon (int weaponIndex)
		{
			if (currentWeapon != null) {
				currentWeapon.SetActive (false);
			}
			currentWeapon = weaponSystem [weaponIndex];
			currentWeapon.SetActive (true);
		}

		public void EnableHair(int hairIndex){
			if (currentHair != null) {
				currentHair.SetActive (false);
			}
			currentHair = hairSystem [hairIndex];
			currentHair.SetActive(true);
		}

		/// <summary>
		/// The old effect is destroyed rather than hidden, and a fresh copy of
		/// mainPowerSystems[powerId-1] is created under powerSlot; id 0 leaves no effect.
		/// </summary>
		public void EnablePower (int powerId)
		{
			if (currentPowerSystem != null) {
				Destroy (currentPowerSystem.gameObject);
			}
			if (powerId == 0) {
				return;
			}

			currentPowerSystem = (Instantiate (mainPowerSystems [powerId - 1]) as ParticleSystem).GetComponent<ParticleSystem>();
			currentPowerSystem.gameObject.transform.parent = powerSlot.transform;
			currentPowerSystem.transform.localPosition = new Vector3 (0, 0, 0);
			currentPowerSystem.Play ();
		}

		public void DisablePower ()
		{
			if (currentPowerSystem != null) {
				Destroy (currentPowerSystem.gameObject);
			}
		}

		/// <summary>
		/// Only ids 3, 4 and 5 map to buff particles; other ids do nothing.
		/// </summary>
		public void StopBuff(int mainCombo){


			if (mainCombo==3) //speed
			{
				buffSpeedParticle.Stop ();
			}

			if (mainCombo==4)//attack
			{
				buffAttackParticle.Stop ();
			}

			if (mainCombo==5)//power
			{
				buffPowerParticle.Stop ();
			}

		}

		/// <summary>
		/// Id 2 only resets animator speed. Other ids play their buff particle (3 to 5), a sound
		/// and the combo effect megaCombo_ref[mainCombo-1], which is created on first use and
		/// re-shown afterwards. Id 1 also shakes the camera.
		/// </summary>
		public void RunMainCombo (int mainCombo)
		{
			anim.speed = 1f;

			if (mainCombo==2)//megaCombo
				return;
			
			if (mainCombo==3)
			{
				buffSpeedParticle.Play ();
			}

			if (mainCombo==4)
			{
				buffAttackParticle.Play ();
			}

			if (mainCombo==5)
			{
				buffPowerParticle.Play ();
			}

			SoundFXManager.GetInstance ().PlayComboFocusBuff ();

			if (!megaComboMap.ContainsKey (mainCombo)) {
				GameObject megaComboObj=Instantiate (megaCombo_ref [mainCombo-1].gameObject) as GameObject;
				megaComboObj.transform.parent = gameObject.transform;
				if (mainCombo != 1) {
					megaComboObj.transform.localPosition = megaComboEmitPoint;
				} else {
					megaComboObj.transform.localPosition = megaComboEmitPointAtEnemyCenter;
				}

				// Remembered so StopMainCombo can hide whichever combo ran last.
				currentMegaCombo = megaComboObj.GetComponent<ParticleSystem> () as ParticleSystem;

				megaComboMap.Add (mainCombo, megaComboObj.GetComponent<ParticleSystem>() as ParticleSystem);

			} else {
				megaComboMap[mainCombo].gameObject.SetActive(true);
				megaComboMap[mainCombo].Play ();
				currentMegaCombo = megaComboMap [mainCombo];
			}

			if (mainCombo == 1) {
				iTween.ShakePosition (Camera.main.gameObject, iTween.Hash ("y", -2f, "time", 0.7f)); 
			}
		}

		/// <summary>
		/// Only hides the effect; the cached branch of RunMainCombo re-activates it.
		/// </summary>
		public void StopMainCombo()
		{
			if (currentMegaCombo != null) {
				currentMegaCombo.gameObject.SetActive (false);
			}
		}
			

		public void JumpToZ(float z)
		{
			iTween.MoveTo (GameObject.Find ("HeroPlaceHolder"), iTween.Hash ("z", z, "time", 0.7f,"easetype",iTween.EaseType.linear,"islocal",true)); 
		}

		/// <summary>
		/// Skips while already in Charge or ChargeStay, so a held press does not restart the
		/// charge.
		/// </summary>
		public void OnBattleClickLong(Vector3 hitPoint)
		{

			if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Charge") && !anim.GetCurrentAnimatorStateInfo (0).IsName ("ChargeStay"))
			{
				
				anim.Play ("Charge");
				EnableChargeEffect ();
			}
		}

		/// <summary>
		/// Only releases when a charge is in progress, then restores the rotation saved in Awake.
		/// </summary>
		public void OnBattleClickLongLeave(Vector3 hitPoint)
		{
			if (anim.GetCurrentAnimatorStateInfo (0).IsName ("Charge") || anim.GetCurrentAnimatorStateInfo (0).IsName ("ChargeStay"))
			{
				anim.Play ("ChargeRelease");
				StopChargeEffect ();
				gameObject.transform.localRotation = originalRotation;
			}
		}
			

		public void OnBattleClick(Vector3 hitPoint)
		{
			OnBattleClickInternal (hitPoint, false);	
		}

		/// <summary>
		/// A combo or customize lock drops the tap entirely, with no pointer advance and no helper
		/// tap.
		/// </summary>
		private void OnBattleClickInternal(Vector3 hitPoint, bool isLongPress)
		{
			if (battleManager.IsComboLocked () || battleManager.IsCustomizeLock())
			{
				return;
			}
			if (attackPtr >= 5) {
				attackPtr = 0;
			}
			if (slashPtr >= standard_Length) {
				slashPtr = 0;
			}



			if (WarriorOrLady == 0) {
				anim.speed = 4f;
			} else {
				anim.speed = 2;
			}
			// Normalized time 0 restarts the clip even when the same state is already playing.
			anim.Play (attackClips [attackPtr].name,0,0);
			attackPtr++;
			slashPtr++;


			battleManager.MainCharacterAttack(hitPoint, isLongPress);

			// The helper repeats the tap through its own OnBattleClick, so it also checks the
			// locks and forwards to its own helper.
			if (helperHero != null) {
				helperHero.OnBattleClick (hitPoint);
			}
		}
		public void RunChargeAttack()
		{
			TriggerComboEffect ();
			StopChargeEffect ();
			anim.Play ("ChargeAttack");
		}

		public void TriggerComboEffect()
		{
			//Temp solution to reset rotation
			gameObject.transform.localRotation = originalRotation;

			// Stop before Play restarts the burst even while it is still playing.
			comboTriggerParticle.Stop ();
			comboTriggerParticle.Play ();
		}

		public void TriggerPowerUpEffect()
		{
			powerUpParticle.Stop ();
			powerUpParticle.Play ();
		}
			
		public void StopChargeEffect()
		{
			comboChargeParticle.Stop ();
			comboChargeParticle.gameObject.SetActive (false);
		}

		public void EnableChargeEffect()
		{
			comboChargeParticle.Stop ();
			
			comboChargeParticle.gameObject.SetActive (true);
			comboChargeParticle.Play ();
		}



		/// <summary>
		/// Auto-tap fires catch-up taps for accumulated time. With 0.2 s accumulated, the loop runs
		/// at 0.2 and about 0.117, giving two taps and leaving about 0.033 s.
		/// </summary>
		void Update ()
		{
			

			if (autoTapSec > 0) {
				// Pausing only freezes the remaining time; accumulation and taps continue.
				if(!autoTapPaused)autoTapSec -= Time.deltaTime;;
				addUpTapSec+=Time.deltaTime;

				for (float tappingSlowEnough=(float)addUpTapSec;tappingSlowEnough>WarriorManager.exactTime;tappingSlowEnough-=WarriorManager.exactTime) {
					OnBattleClickInternal (new Vector3 (0, 0, 0), false);
					addUpTapSec -= (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(1f/12.0f);
				}

				// Saves the remaining time about every 300 frames, and writes 0 once it runs out.
				frameToStore++;
				if(autoTapSec<=0){
					StaticDataManager.setUserSettingMapValue(201, 0);
				}else if(frameToStore>300){
					frameToStore=0;
					StaticDataManager.setUserSettingMapValue(201, autoTapSec);
				}
					



			}

			// While in a mission, local rotation is forced to identity every frame.
			if(inMission){
				gameObject.transform.localRotation =new Quaternion (0f, 0f, 0f,1f);
			}

		}

		public void OnReady ()
		{
			inMission = true;
		}


		/// <summary>
		/// Adds to any remaining time rather than replacing it, and saves the total right away.
		/// </summary>
		public void AssignAutoTapTime(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble timeInSec){
			autoTapSec+=timeInSec;
			StaticDataManager.setUserSettingMapValue(201, autoTapSec);
		}

		public void DemoFight(){
			anim.speed = 1f;
			anim.Play ("DemoFight");
		}

		public void DemoPlay(){
			anim.Play ("DemoPlay");
		}

		public void PlayGetHurt(){

			anim.Play ("GetHurt");
		}

		public void ResumeStandBy(){
			anim.Play ("BW_Attack_standy");
		}

		public void PauseAutoTap(){
			autoTapPaused = true;
		}

		public void ResumeAutoTap(){
			autoTapPaused = false;
		}

	}
}

/*
 * Shows one hero skill, active or passive, as a cell in a scrolling list and lets the player buy
 * its next level with coins. Setup stores the cell's index, skill data and passive flag, then
 * dataInput fills the icon, texts, background and button state from that data. Refresh re-reads
 * the skill from the game profile, and UpdateByCoins only re-checks whether the player can afford
 * it. upLevel checks the coins, raises the level on the cached object, writes it back to the
 * profile, takes the cost off, redraws through Setup and starts feedback that Update animates over
 * later frames. OnDrag passes drags on the cell on to the surrounding ScrollRect.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;
using DataObject;
using EnhancedUI.EnhancedScroller;

public class SkillObjectScript : EnhancedScrollerCellView {
	public Image SkillIcon;
	public Image levelUpIcon;
	/// <summary>
	/// Text slots are addressed by index: 0 name, 1 level, 2 cost, 3 next-level effect, 4
	/// description and 7 lock or timer text, while 5 is cleared on each fill.
	/// </summary>
	public TextInputter TI;
	public Image LevelUp_btn;
	public Text level_Label;

	public GameObject AnimateFx;
	public Image TimeBar;

	public GameObject SkillOnline;//enable when user got skill
	public Image background;
	public GameObject timerBoard;
	public SpriteChooser backgroundSprite;
	public GameObject SkillOffline;//enable when did not get skill

	public smallIconSprite sis;
	public smallIconSprite sisP;
	public smallIconSprite ChaSpriteLib;
	/// <summary>
	/// Cached skill data for this cell; Refresh and upLevel replace it, and GameComboNextLv changes
	/// it in place.
	/// </summary>
	private GameCombo casheGameCombo;
	private GameCharacter mainHero;

	private int dataIndex;
	private bool longPressed = false;
	/// <summary>
	/// Picks the data source: a passive skill is slot 1 of the user hero keyed by its combo id, and
	/// an active skill is the main hero's skill keyed by its combo id.
	/// </summary>
	private bool isPassive = false;

	private bool firstFrame = true; //for onDrag event
	/// <summary>
	/// Set to 1.3 by LevelUpEffect; Update lowers it by 0.03 a frame until it settles at 1.2, and
	/// the animation stops there.
	/// </summary>
	private float currentFlashing = 0f;

	private GameObject CharacterHelpers; //for timer

	//for time bar status
	private bool timeIsPassive = false;
	private HeroHelper _hh;
	private CoolDownButton coolDownButtonRef;
	/// <summary>
	/// Seconds shown by the timer text, worked out as total minus time left in rollTimeBar.
	/// </summary>
	private ObscuredDouble secondLeft = 0.0;
	private ObscuredDouble maxSecond = 0;

	/// <summary>
	/// Stores the cell's inputs and redraws them at once; upLevel calls it again after a level-up
	/// so the cell shows the new level.
	/// </summary>
	public void Setup(int i, GameCombo _gc, bool _isP){
		isPassive = _isP;
		dataIndex = i;
		casheGameCombo = _gc;
		mainHero = StaticDataManager.getInstance ().GetGameProfile ().getMainHeroMap ()[1];	

		dataInput (casheGameCombo);
	}

	public GameObject ObjectList;
	private Vector3 lastPos;
	private RectTransform Container_T;
	// Use this for initialization
	void Start () {
		// Needs a child named "Container" under ObjectList, or GetComponent is called on a null
		// Transform and throws.
		Container_T = ObjectList.transform.Find ("Container").GetComponent<RectTransform> ();
	}

	/// <summary>
	/// Reloads the skill from the profile by the cached combo id, using the same two lookups that
	/// upLevel writes to, then redraws.
	/// </summary>
	public void Refresh(){
		GameProfile gp = StaticDataManager.getInstance ().GetGameProfile ();
		if (isPassive) {
			casheGameCombo = gp.getUserHeroMap ()[casheGameCombo.getGameComboId()].getSkillMap () [1];
		}else {			
			casheGameCombo = gp.getMainHeroMap () [1].getSkillMap () [casheGameCombo.getGameComboId()];
		}
		dataInput (casheGameCombo);
	}

	/// <summary>
	/// Only toggles the buy buttons and leaves the texts alone: child 0 of the offline panel while
	/// the level is below 0, LevelUp_btn otherwise.
	/// </summary>
	public void UpdateByCoins(GameProfile _gp){
		//down data input (for coins check)
		if (casheGameCombo.getGameComboLevel () < 0) {
			ChildRedirector CR = SkillOffline.GetComponent<ChildRedirector> ();
			if (_gp.getUserCoins () < FormulaUtils.Hero_SkillNextLevelUpCost (casheGameCombo, isPassive)) {
				CR.GetObject (0).GetComponent<Button> ().interactable = false;
			} else {
				CR.GetObject (0).GetComponent<Button> ().interactable = true;
			}
			return;
		} else {
			//check coins few
			ObscuredDouble cost = FormulaUtils.Hero_SkillNextLevelUpCost (casheGameCombo, isPassive);
			if (_gp.getUserCoins () < cost) {
				LevelUp_btn.transform.GetComponent<Button> ().interactable = false;
			} else {
				LevelUp_btn.transform.GetComponent<Button> ().interactable = true;
			}
		}
	}

	private void dataInput(GameCombo _gc){
		GameProfile gp = StaticDataManager.getInstance ().GetGameProfile ();

		//simple input
		int id = isPassive ? _gc.getGameComboId () + 2 : _gc.getGameComboId ();

		if (!isPassive) {
			SkillIcon.sprite = this.sis.GetSprite (id - 1);
		} else {
			SkillIcon.sprite = this.sisP.GetSprite (id - 1);			
		}

		//check skill level
		if (_gc.getGameComboLevel () < 0) {
			SkillOnline.SetActive (false);
			levelUpIcon.enabled = true;
			//down data input
			ChildRedirector CR = SkillOffline.GetComponent<ChildRedirector> ();
			ObscuredDouble cost = FormulaUtils.Hero_SkillNextLevelUpCost (casheGameCombo, isPassive);
			CR.GetObject (1).GetComponent<Text>().text = FormatUtils.FormatCostNoSign((double)cost);
			//check coins few
			if (gp.getUserCoins () < FormulaUtils.Hero_SkillNextLevelUpCost (casheGameCombo, isPassive)) {
				CR.GetObject (0).GetComponent<Button> ().interactable = false;
			} else {
				CR.GetObject (0).GetComponent<Button> ().interactable = true;
			}

		} else {
			SkillOnline.SetActive (true);
			levelUpIcon.enabled = false;

			//setup desc
			if (!isPassive) {
				//select text
				string skillName = GameText.getInstance ().MainSkill_Name [id - 1];
				TI.PutText (0, skillName);

				//put Cost 
				TI.PutText(2, FormatUtils.FormatCostNoSign((double)FormulaUtils.Hero_SkillNextLevelUpCost (casheGameCombo, isPassive)));

				//put text
				if(_gc.getGameComboId() == 3){
					TI.PutText (3, GameText.getInstance ().MainSkill_AddEffect [id - 1] + " +" + FormatUtils.FormatDPS ((double)_gc.getGameComboNextLevelAddValue ()) + "%");

				} else if(_gc.getGameComboId() == 4) {
					TI.PutText (3, GameText.getInstance ().MainSkill_AddEffect [id - 1] + " +" + FormatUtils.FormatDPS ((double)_gc.getGameComboNextLevelAddTime ()) + GameText.getInstance ().Text_TimeSecond);

				} else if(_gc.getGameComboId() == 6){
					TI.PutText (3, GameText.getInstance ().MainSkill_AddEffect [id - 1] + " +" + FormatUtils.FormatDPS ((double)_gc.getGameComboNextLevelAddValue ()) + "%");

				} else if(_gc.getGameComboId() == 7){
					TI.PutText (3, GameText.getInstance ().MainSkill_AddEffect [id - 1] + " +" + FormatUtils.FormatDPS ((double)_gc.getGameComboNextLevelAddValue ()) + GameText.getInstance ().Text_TimeSecond);

				}else {
					TI.PutText (3, GameText.getInstance ().MainSkill_AddEffect [id - 1] + " +" + FormatUtils.FormatDPS (_gc.getGameComboNextLevelAddValue ()));

				}
				TI.PutText (4, FormulaUtils.ConstructActiveSkillDesc (_gc));

			} else {
				string skillName = GameText.getInstance ().PassiveSkill_Name [id - 1];
				skillName = skillName + " <color=#00ff00ff>[" + GameText.getInstance().Skill_passive + "]</color>";
				TI.PutText(0, skillName);	

				TI.PutText(2, FormatUtils.FormatCostNoSign((double)FormulaUtils.Hero_SkillNextLevelUpCost (casheGameCombo, isPassive)));
				// Passive skills all use effect label 0, with the value shown as a percentage.
				TI.PutText (3, GameText.getInstance ().MainSkill_AddEffect [0] + " +" + FormatUtils.FormatDPS (_gc.getGameComboNextLevelAddValue ()) + "%");
				// The <VALUE> marker in the description is replaced by the current effect, not the
				// next-level one.
				TI.PutText (4, GameText.getInstance ().PassiveSkill_Des [id - 1].Replace("<VALUE>", FormatUtils.FormatSkillPower((double)_gc.getGameComboEffect())));
			}
			TI.PutText (5, string.Empty);
			// Level 0 means the online panel is showing but the skill is not learned yet: level
			// and slot 7 read Locked in grey, the effect line becomes the learn prompt and
			// background sprite 1 is used.
			if (_gc.getGameComboLevel () <= 0) {
				TI.PutText (7, GameText.getInstance ().Common_Locked);
				TI.PutText (3, GameText.getInstance ().Common_LearnSkill);
				TI.PutText (1, GameText.getInstance ().Common_Locked);
				TI.TextItems[1].GetComponent<Text>().color = Color.gray;
				TI.TextItems[7].GetComponent<Text>().color = Color.gray;
				this.background.sprite = backgroundSprite.GetSprite (1);
			} else {
				//put text on level text
				TI.PutText (1, "Lv." + ((int)_gc.getGameComboLevel ()).ToString ());
				this.background.sprite = backgroundSprite.GetSprite (0);
			}
			//change title back to default
			if (isPassive) {
				 // Passive cells use button sprite 0 and active cells sprite 1.
				 LevelUp_btn.transform.GetComponent<SpriteChooser> ().ChangeSprite (0);
			} else {
				LevelUp_btn.transform.GetComponent<SpriteChooser> ().ChangeSprite (1);
			}
			//change but ton available 
			ObscuredDouble cost = FormulaUtils.Hero_SkillNextLevelUpCost (casheGameCombo, isPassive);
			if (gp.getUserCoins () < cost) {
				LevelUp_btn.transform.GetComponent<Button> ().interactable = false;
			} else {
				LevelUp_btn.transform.GetComponent<Button> ().interactable = true;
			}

	
			// Only level 0 greys the icon at half brightness; any higher level restores full
			// colour.
			if (_gc.getGameComboLevel () == 0) {
				SkillIcon.color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			} else {
				SkillIcon.color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	/// <summary>
	/// The coin check comes before any change, so a refused purchase leaves the profile and the
	/// cell untouched.
	/// </summary>
	public void upLevel(int _i){
		GameProfile mainGp = StaticDataManager.getInstance ().GetGameProfile ();

		//check level
		ObscuredDouble skillCost = FormulaUtils.Hero_SkillNextLevelUpCost (casheGameCombo, isPassive);
		if (mainGp.getUserCoins () < skillCost) {
			return;
		}

		GameCombo gc = GameComboNextLv (casheGameCombo, isPassive);

		if (isPassive) {
			// Adds 1.0 to user setting 128 for passive skills, or 127 for active ones, only on the
			// step from level 0 to level 1.
			if(casheGameCombo.getGameComboLevel () == 0){
				StaticDataManager.addUserSettingMapValue (128, 1.0);
			}
			mainGp.getUserHeroMap () [casheGameCombo.getGameComboId()].getSkillMap () [1] = gc;
		} else {		
			if(casheGameCombo.getGameComboLevel () == 0){
				StaticDataManager.addUserSettingMapValue (127, 1.0);
			}
			mainGp.getMainHeroMap () [1].getSkillMap () [casheGameCombo.getGameComboId()] = gc;
		}

		StaticDataManager.getInstance ().UpdateGameProfile (mainGp);
		casheGameCombo = gc;


		// The coins taken off are the skill cost that was checked above.
		StaticDataManager.getInstance ().UpdateCoinsValue ((double)mainGp.getUserCoins () - skillCost);

		FormulaUtils.RefreshMainHero (mainGp);//refresh coin map

		//trigger update up and text
		Setup (dataIndex, casheGameCombo, isPassive);
		LevelUpEffect ();
		playFx ();
		//refresh list
		this.gameObject.transform.parent.parent.Find ("ObjectListController").GetComponent<SkillControllerScript> ().MakeList ();
		//refresh UI
		if (!isPassive) {
			// Active skill buttons are indexed by combo id minus 1; a hidden button means this
			// purchase unlocked it, so it is shown, announced and punch-scaled to 1.3 over 0.6
			// seconds.
			GameObject SkillButton = BigUIScript.GetInstance ().countDownButtons [gc.getGameComboId () - 1];
			if (!SkillButton.activeInHierarchy) {
				BigUIScript.GetInstance ().UiCenter ("None");
				SkillButton.SetActive (true);
				SideNotification.GetInstance ().PlayUnlockNewSkill ();
				LeanTween.scale (SkillButton, new Vector3 (1.3f, 1.3f, 1.3f), 0.6f).setEase (LeanTweenType.punch);
				SoundFXManager.GetInstance ().PlayUnlockRaisingItem ();


				//pfx
				BigUIScript.GetInstance().readySkillButtonPE.transform.SetParent (SkillButton.transform, false);
				BigUIScript.GetInstance().readySkillButtonPE.transform.localPosition = Vector3.zero;
				// Stopping before Play restarts the shared particle effect from the beginning
				// after it moves onto the new button.
				BigUIScript.GetInstance().readySkillButtonPE.Stop ();
				BigUIScript.GetInstance().readySkillButtonPE.Play ();

			}
		} else {
			// Passive helpers are indexed by combo id minus 1, the same as the active buttons.
			HeroHelperManager.GetInstance ().helperModels [casheGameCombo.getGameComboId () - 1].ActivatePassiveSkill ();
		}
	}

	/// <summary>
	/// Pointer down starts a new drag for OnDrag and, when the buy button is disabled, shows the
	/// not-enough-coins notice at the pointer.
	/// </summary>
	public void upLevel_down(){
		firstFrame = true; //new drag
		if (!LevelUp_btn.GetComponent<Button> ().interactable) {
			ShortNoticeWordManager.GetInstance ().PlayTextWithPos (Input.mousePosition, GameText.getInstance ().Common_Coin_Not_enough);
		}
	}

	/// <summary>
	/// Changes the given object and returns that same object. The effect is base plus (new level
	/// minus 1) times the per-level value, so base 10, step 2 and level 2 to 3 give 10 + 2 * 2 =
	/// 14. Only active skills also recompute the effect time; passive ones set their type to their
	/// id.
	/// </summary>
	private GameCombo GameComboNextLv(GameCombo oldGC, bool isPassive){
		if (!isPassive) {
			oldGC.setGameComboLevel (oldGC.getGameComboLevel () + 1.0);
			oldGC.setGameComboEffect(oldGC.getGameBaseComboEffect() + (oldGC.getGameComboLevel () - 1.0) * oldGC.getGameComboNextLevelAddValue());
			oldGC.setGameComboEffectTime(oldGC.getGameBaseComboEffectTime() + (oldGC.getGameComboLevel () - 1.0)*oldGC.getGameComboNextLevelAddTime() );
		} else {
			oldGC.setGameComboType (oldGC.getGameComboId ());
			oldGC.setGameComboLevel (oldGC.getGameComboLevel () + 1.0);
			oldGC.setGameComboEffect (oldGC.getGameBaseComboEffect () + (oldGC.getGameComboLevel () - 1.0) * oldGC.getGameComboNextLevelAddValue ());


		}
		return oldGC;
	}

	private void playFx(){
		GameObject go = AnimateFx.GetComponent<ChildRedirector> ().GetObject (3);
		go.GetComponent<ParticleSystem> ().Play ();

		GameObject go2 = AnimateFx.GetComponent<ChildRedirector> ().GetObject (4);
		go2.GetComponent<ParticleSystem> ().Play ();
	}

	//about timer
	private void SetColor(float alpha){
		GameObject go = AnimateFx.GetComponent<ChildRedirector> ().GetObject (2);
		go.GetComponent<Image> ().color = new Color (1.0f, 1.0f, 1.0f, alpha);
	}

	/// <summary>
	/// For active skills, ids 1 to 8 select skillButtons[id - 1], whose total and remaining
	/// cool-down replace the skill's own value; for other ids coolDownButtonRef keeps whatever it
	/// held before. CancelInvoke stops any pending rollTimeBar call before the values are reset.
	/// </summary>
	void StartRollTimeBar(bool isPassive){
		timeIsPassive = isPassive;
		secondLeft = casheGameCombo.getGameComboCoolDownSecond ();
		CancelInvoke("rollTimeBar");

		if(!isPassive){
			maxSecond = casheGameCombo.getGameComboCoolDownSecond ();

			if (casheGameCombo.getGameComboId () == 1) {
				coolDownButtonRef = BigUIScript.GetInstance().skillButtons [0].GetComponent<CoolDownButton> ();
			} else if (casheGameCombo.getGameComboId () == 2) {
				coolDownButtonRef = BigUIScript.GetInstance().skillButtons [1].GetComponent<CoolDownButton> ();
			} else if (casheGameCombo.getGameComboId () == 3) {
				coolDownButtonRef = BigUIScript.GetInstance().skillButtons [2].GetComponent<CoolDownButton> ();
			} else if (casheGameCombo.getGameComboId () == 4) {
				coolDownButtonRef = BigUIScript.GetInstance().skillButtons [3].GetComponent<CoolDownButton> ();
			} else if (casheGameCombo.getGameComboId () == 5) {
				coolDownButtonRef = BigUIScript.GetInstance().skillButtons [4].GetComponent<CoolDownButton> ();
			} else if (casheGameCombo.getGameComboId () == 6) {
				coolDownButtonRef = BigUIScript.GetInstance().skillButtons [5].GetComponent<CoolDownButton> ();
			} else if (casheGameCombo.getGameComboId () == 7) {
				coolDownButtonRef = BigUIScript.GetInstance().skillButtons [6].GetComponent<CoolDownButton> ();
			} else if (casheGameCombo.getGameComboId () == 8) {
				coolDownButtonRef = BigUIScript.GetInstance().skillButtons [7].GetComponent<CoolDownButton> ();
			}

			if (coolDownButtonRef != null) {
				maxSecond = (double)coolDownButtonRef.GetTotalCoolDownSec ();
				secondLeft = (double)coolDownButtonRef.GetTimeLeft ();
			} else {
				secondLeft = 0;
				this.TimeBar.fillAmount = 0f;
			}

		} else {
			maxSecond = casheGameCombo.getGameComboCoolDownSecond ();

			HeroHelperManager HHM = HeroHelperManager.GetInstance();
			HeroHelper helper = HHM.helperModels[casheGameCombo.getGameComboId()-1];
			if (helper != null) {
				secondLeft = (double)helper.GetTimeLeft ();
			} else {
				secondLeft = 0;
				this.TimeBar.fillAmount = 0f;
			}
		}
	}

	/// <summary>
	/// The fill is 1 minus shown seconds over total: with a total of 60 and 15 left, the shown
	/// seconds are 45, the fill is 0.25 and the text is "00:45". A total of zero on the cool-down
	/// button shows the ready text in a smaller font instead.
	/// </summary>
	void rollTimeBar(){
		if (coolDownButtonRef.GetTotalCoolDownSec () != 0) {
			if (!timeIsPassive) {
				secondLeft = maxSecond - (double)coolDownButtonRef.GetTimeLeft ();
			} else {
				secondLeft = maxSecond - (double)_hh.GetTimeLeft ();
			}
			this.TimeBar.fillAmount = 1f - (float)(secondLeft / maxSecond);
			if (secondLeft <= 0) {
				secondLeft = 0;
			}
			int min = (int)(secondLeft / 60);
			string Strmin = min < 10 ? "0" + min.ToString () : min.ToString ();
			int sec = (int)(secondLeft % 60);
			string Strsec = sec < 10 ? "0" + sec.ToString () : sec.ToString ();

			TI.PutText (7, Strmin + ":" + Strsec);
			TI.TextItems [7].GetComponent<Text> ().fontSize = 50;
		} else {
			TI.PutText (7, GameText.getInstance ().MainHero_chargeAttack_Ready);
			TI.TextItems [7].GetComponent<Text> ().fontSize = 35;
		}
	}

	/// <summary>
	/// Sets the start pose that Update winds down: from 1.3 the button scale runs 1.27, 1.24, 1.21
	/// and then stops at 1.2, the label follows at half of that minus 0.1, and the icon alpha drops
	/// from 0.5 by 0.08 a frame until it is set to 0 at the end. The mission board gets the id and
	/// the level after the increase.
	/// </summary>
	void LevelUpEffect(){
		level_Label.rectTransform.localScale = new Vector3 (0.55f, 0.55f, 1f);
		LevelUp_btn.rectTransform.localScale = new Vector3 (1.2f, 1.2f, 1f);
		levelUpIcon.color = new Color (1f, 1f, 1f, 0.5f);
		currentFlashing = 1.3f;
		//play sound
		SoundFXManager.GetInstance ().PlayLevelUp ();
		//trigger mission
		MissionBoard.GetInstance ().OnLevelUpSkill (casheGameCombo.getGameComboId(), casheGameCombo.getGameComboLevel());
	}

	void Update(){
		if (currentFlashing > 1.2f) {
			currentFlashing -= 0.03f;
			if (currentFlashing <= 1.2f) {
				currentFlashing = 1.2f;
				levelUpIcon.color = new Color (1f, 1f, 1f, 0f);
			} else {
				float a = Mathf.Max (0f, levelUpIcon.color.a - 0.08f);
				levelUpIcon.color = new Color (1f, 1f, 1f, a);
			}
			LevelUp_btn.rectTransform.localScale = new Vector3 (currentFlashing, currentFlashing, 1f);
			level_Label.rectTransform.localScale = new Vector3 (0.5f * (currentFlashing - 0.2f), 0.5f * (currentFlashing - 0.2f), 1f);
		}
	}

	public GameCombo GetSkillData(){
		return this.casheGameCombo;
	}

	public void textText(string s){
		Debug.Log (s);
	}

	/// <summary>
	/// The first call after pointer down records the start and pulls an overscrolled list back to
	/// 0.01 or 0.99. Later calls scale the vertical move to a 750-unit screen height and set the
	/// velocity to 25 times that, so a 10 px move on a 1500 px screen gives 5 units and a velocity
	/// of 125.
	/// </summary>
	public void OnDrag(){
		if (firstFrame) {
			firstFrame = false;
			lastPos = Input.mousePosition;
			if (ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition > 1f) {
				ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition = 0.99f;
			} else if (ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition < 0f) {
				ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition = 0.01f;
			}
		} else {
			Vector3 currentPos = Input.mousePosition;
			float distance = (currentPos.y - lastPos.y) / Screen.height * 750f;
			ObjectList.GetComponent<ScrollRect> ().velocity = new Vector2(0, distance*25f);
			lastPos = Input.mousePosition;
		}
	}
}

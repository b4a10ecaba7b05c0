/*
 * Drives one row of a scrolling hero list: Setup stores a row index (0 is the main hero) and a
 * character, and dataInput draws either a locked panel with an unlock price or an unlocked panel
 * with level, upgrade price and gain, star level, energy, combo skill text and a revive countdown.
 * Buying levels goes through upLevel. It spends coins, raises the cached character's level,
 * reports to stats and missions, recomputes costs through FormulaUtils, and ends with Refresh,
 * which reads the character back from the profile and redraws. A dead hero's revive deadline is
 * read in getReviveTime. That sets isReviving and reviveTime and starts a once-per-second
 * ReviveTimer chain, and while isReviving is true the level-up button spends diamonds to revive
 * instead. Update plays a short scale-and-fade flash after each level-up.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;

using UnityEngine;
using UnityEngine.UI;
using System;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The scroller reuses cell views for different rows, so each Setup call redraws this view from the
/// character it is given.
/// </summary>
public class HeroListObjectScript : EnhancedScrollerCellView
{
	public GameObject ObjectList;
	public HeroListControllerScript HLCS;
	public Image headIcon;
	public Image headIconOff;
	public Text offlineAtkLabel;
	public Text onlineAttackLabel;
	public Image LevelUp_btn;
	public RectTransform LevelUpX;
	public TextInputter TI;
	public GameObject HeroInfo;
	public GameObject DeadMask;
	public Image levelUpIcon;
	public Text level_Label;
	public GameObject AnimateFx;
	public GameObject darkTap;
	public GameObject HeroOnline;
	public GameObject HeroOffline;

	public RectTransform energyBar;//能量
	public Image ReviveTimeBar;//死亡時間

	/// <summary>
	/// upLevel changes this object's level directly, and Refresh then replaces the reference with
	/// the entry read back from the profile maps.
	/// </summary>
	private DataObject.GameCharacter CasheHeroData;
	public Image flashingButton;
	public ParticleSystem overLimitPE;

	public smallIconSprite sis;
	public smallIconSprite sis2;
	/// <summary>
	/// Row index passed to Setup; 0 marks the main hero. Refresh then reads the main hero map,
	/// GetCharacterId returns 0, Killed is ignored, and missions and intro steps get id 0.
	/// </summary>
	int dic_Id;
	private float totalBarLength = 2.2f;
	private bool haveUpgrade;
	/// <summary>
	/// Set true by upLevel_down and cleared by the next OnDrag, so each new press starts a fresh
	/// drag baseline.
	/// </summary>
	private bool firstFrame = true;

	RectTransform Container_T;
	void Start(){

		// Looks up a child named "Container" under ObjectList once, when the component starts.
		Container_T = ObjectList.transform.Find("Container").GetComponent<RectTransform>();

	}

	/// <summary>
	/// grayLight tints the gain label when the selected purchase is unaffordable, and lightYellow
	/// tints it when it is affordable.
	/// </summary>
	private Color grayLight = new Color(0.8f,0.99512196f, 0.99512196f, 1);
	private Color lightYellow = new Color(1f,1.0536585f, 0, 1);
	/// <summary>
	/// Exceptions from dataInput are logged and swallowed, so a failure leaves the row partly
	/// drawn. A null character is stored, but nothing is drawn.
	/// </summary>
	public void Setup(int i , DataObject.GameCharacter _gc){
		dic_Id = i;
		CasheHeroData = _gc;
		try{
			if(CasheHeroData != null){
				dataInput(CasheHeroData, true);
			}
		}catch(Exception ex){
			Debug.LogError(ex.ToString());
		}
	}

	
	//刷新
	public void Refresh(){

		// The main row always reloads key 1 of the main hero map. Other rows look up their current
		// character id, and a missing id throws before Setup's try block is reached.
		if(dic_Id == 0){

			//主角
			this.Setup(dic_Id , StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1]);

		}else{
			Dictionary<int , DataObject.GameCharacter> _dgc = StaticDataManager.getInstance().GetGameProfile().getUserHeroMap();
			this.Setup(dic_Id , _dgc[ CasheHeroData.getCharacterId() ]);
		}
	}

	/// <summary>
	/// Death updates are ignored for the main hero row.
	/// </summary>
	public void Killed(DataObject.GameCharacter _gc){
		// Needs CasheHeroData to be set, since its id is read before the row check.
		if(_gc.getCharacterId() == CasheHeroData.getCharacterId() && dic_Id != 0)
			this.Setup(dic_Id , _gc);
	}

	public DataObject.GameCharacter GetHeroData(){
		return CasheHeroData;
	}
	public int GetCharacterId(){
		// The main row reports 0 whatever its cached data holds.
		if(dic_Id == 0)return 0;
		else return CasheHeroData.getCharacterId();
	}
	//只更新買錢
	public void UpdateCoinsCostLite(DataObject.GameProfile _gp){
		
		// Lighter than dataInput: it only re-evaluates button interactivity and label colour
		// against current coins or diamonds, without touching any text or level.
		DataObject.GameCharacter _gc = this.CasheHeroData;

		// A locked hero's unlock button is child 0 of HeroOffline's redirector, and it is priced
		// at one level.
		if(_gc.getLevel() <= 0){
			GameObject _GO = this.HeroOffline.GetComponent<ChildRedirector>().GetObject(0);
			if(_gp.getUserCoins() < _gc.getCostOfNextLevel()){
				_GO.GetComponent<Button>().interactable = false;
				this.offlineAtkLabel.color = grayLight;
			}else{
				_GO.GetComponent<Button>().interactable = true;
				this.offlineAtkLabel.color = lightYellow;
			}

			return;
		}

		// While reviving, affordability is checked in diamonds against the revive cost for the
		// seconds still remaining.
		if(!isReviving){
			// The step from HLCS selects the price: 1 uses one level, 10 uses ten levels, and 50
			// uses getCostOfNext100Level. Any other step leaves the button as it was.
			if(HLCS.GetAddValue() == 1){
				if(_gp.getUserCoins() < _gc.getCostOfNextLevel()){
					LevelUp_btn.transform.GetComponent<Button>().interactable = false;
					this.onlineAttackLabel.color = grayLight;
				}else{
					this.onlineAttackLabel.color = lightYellow;
					LevelUp_btn.transform.GetComponent<Button>().interactable = true;
				}
			}else if(HLCS.GetAddValue() == 10){
				if(_gp.getUserCoins() < _gc.getCostOfNext10Level()){
					LevelUp_btn.transform.GetComponent<Button>().interactable = false;
					this.onlineAttackLabel.color = grayLight;
				}else{
					LevelUp_btn.transform.GetComponent<Button>().interactable = true;
					this.onlineAttackLabel.color = lightYellow;
				}
			}else if(HLCS.GetAddValue() == 50){
				if(_gp.getUserCoins() < _gc.getCostOfNext100Level()){
					LevelUp_btn.transform.GetComponent<Button>().interactable = false;
					this.onlineAttackLabel.color = grayLight;
				}else{
					LevelUp_btn.transform.GetComponent<Button>().interactable = true;
					this.onlineAttackLabel.color = lightYellow;
				}
			}
		}else{
			if(_gp.getUserDiamond() < FormulaUtils.CalculateReviveCost(reviveTime.TotalSeconds)){
				LevelUp_btn.transform.GetComponent<Button>().interactable = false;
			}else{
				LevelUp_btn.transform.GetComponent<Button>().interactable = true;
			}
		}
	}

	//資料初始化
	private void dataInput(DataObject.GameCharacter _gc , bool updateAbilityOrInit){
		// When updateAbilityOrInit is false, head icons are left as they are, and only values and
		// states are redrawn.
		DataObject.GameProfile _gp = StaticDataManager.getInstance().GetGameProfile();
		if(CasheHeroData.getLevel() > 0 && updateAbilityOrInit){
			if(dic_Id == 0){
				// The main hero's icon is chosen by element type, other heroes by id minus 1, so
				// id 1 uses sprite 0.
				this.headIcon.sprite = sis.GetSprite(_gp.getMainHeroMap()[1].getElementType());
			}else{
				this.headIcon.sprite = sis2.GetSprite(_gc.getCharacterId() - 1);
			}
		}

		//檢查是否開啟
		if(CasheHeroData.getLevel() <= 0){

			// Level 0 or below counts as locked: the offline panel is shown, with its unlock price
			// and affordability, and the method returns early.
			this.HeroOnline.SetActive(false);
			this.HeroOffline.SetActive(true);
			this.levelUpIcon.enabled = true;
			if(updateAbilityOrInit){
				this.headIconOff.sprite = sis2.GetSprite(_gc.getCharacterId() - 1);
			}
			this.offlineAtkLabel.text = "ATK +"+FormatUtils.FormatDPS(_gc.getFinalAttackValue());

			ChildRedirector onlineObjects = this.HeroOffline.GetComponent<ChildRedirector>();
			// Child 1 of the redirector holds the unlock price text, and child 0 is the unlock
			// button.
			onlineObjects.GetObject(1).GetComponent<Text>().text = FormatUtils.FormatCostNoSign(_gc.getCostOfNextLevel());
			if(_gp.getUserCoins() < _gc.getCostOfNextLevel()){
				onlineObjects.GetObject(0).GetComponent<Button>().interactable = false;
				this.offlineAtkLabel.color = grayLight;
			}else{
				onlineObjects.GetObject(0).GetComponent<Button>().interactable = true;
				this.offlineAtkLabel.color = lightYellow;
			}
			// Hides the death display and clears isReviving for the locked row.
			OpenDeadMask(false);

			
			return;
		}

		this.HeroOnline.SetActive(true);
		this.HeroOffline.SetActive(false);
		this.levelUpIcon.enabled = false;

		if(dic_Id == 0){
			// The main row shows the player's display name, and other rows show Hero_Name indexed
			// by character id.
			TI.PutText(0 , StaticDataManager.getInstance().GetGameProfile().getUserDisplayName());
		}else{
			TI.PutText(0 , GameText.getInstance().Hero_Name[CasheHeroData.getCharacterId()]);
		}
		// The cast to int drops any fractional part of the level.
		level_Label.text = "Lv." + ((int)(double)CasheHeroData.getLevel()).ToString();
		// Index 2 gets the price of the currently selected step, while indexes 4 and 5 always get
		// the 10-level and 100-level prices.
		if(HLCS.GetAddValue() == 1){
			TI.PutText(2, FormatUtils.FormatCostNoSign(CasheHeroData.getCostOfNextLevel()));

		}else if(HLCS.GetAddValue() == 10){
			TI.PutText(2, FormatUtils.FormatCostNoSign(CasheHeroData.getCostOfNext10Level()));

		}else if(HLCS.GetAddValue() == 50){
			TI.PutText(2, FormatUtils.FormatCostNoSign(CasheHeroData.getCostOfNext100Level()));

		}
		
		TI.PutText(4, FormatUtils.FormatCostNoSign(CasheHeroData.getCostOfNext10Level()));
		TI.PutText(5, FormatUtils.FormatCostNoSign(CasheHeroData.getCostOfNext100Level()));
		

		// Must run before the isReviving checks below. It sets isReviving through OpenDeadMask and
		// stores reviveTime, which the revive cost calls read.
		TI.PutText(6 , getReviveTime());
		//設定死亡時間

		if(!isReviving){
			//更換額度
			LevelUp_btn.transform.Find("coinIcon").GetComponent<SpriteChooser>().ChangeSprite(0);
			// Main and other heroes use separate FormulaUtils gain formulas for the same 1, 10 and
			// 50 steps.
			if(dic_Id == 0){
				//主角

				if(HLCS.GetAddValue() == 1){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.MainHero_NextLevelAddDPS(_gc) ));
				}else if(HLCS.GetAddValue() == 10){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.MainHero_NextLevelAdd10DPS(_gc) ));
				}else if(HLCS.GetAddValue() == 50){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.MainHero_NextLevelAdd50DPS(_gc) ));
				}
			}else{
				//其他英雄
				

				if(HLCS.GetAddValue() == 1){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.Hero_NextLevelAddDPS(_gc) ));
				}else if(HLCS.GetAddValue() == 10){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.Hero_NextLevelAdd10DPS(_gc) ));
				}else if(HLCS.GetAddValue() == 50){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.Hero_NextLevelAdd50DPS(_gc) ));
				}
			}
		}else{
			//更換額度
			LevelUp_btn.transform.Find("coinIcon").GetComponent<SpriteChooser>().ChangeSprite(1);

			// While reviving, the gain text becomes the revive prompt, and index 2 is overwritten
			// with the diamond cost, truncated to an int.
			TI.PutText(8,GameText.getInstance().HeroDie_reviveNow);

			TI.PutText(2, (int)(double)FormulaUtils.CalculateReviveCost(reviveTime.TotalSeconds));

		}
		// Attack is floored before formatting, so 12.9 shows as 12.
		TI.PutText(10,FormatUtils.FormatDPS( System.Math.Floor( _gc.getFinalAttackValue() ) ) );
		ObscuredInt starLv = FormulaUtils.GetHeroStarLevel(CasheHeroData);
		// A star level above 0 shows its number and activates darkTap, and 0 hides darkTap.
		if(starLv > 0){
			TI.PutText(11 , starLv.ToString());
			darkTap.SetActive(true);

		}else{
			darkTap.SetActive(false);
		}
		//能量
		energyBar.localScale = new Vector3(2.2f * FormulaUtils.GetCurrentRatio(CasheHeroData) ,1,1);

		// Skill map key 100 holds the combo skill; its effect name is SuperTool_Effect at combo
		// type minus 1.
		if(dic_Id == 0){
			TI.PutText(12 , GameText.getInstance().MainHero_ability);
		}else{
			TI.PutText(12 , GameText.getInstance().SuperTool_Effect[CasheHeroData.getSkillMap()[100].getGameComboType()-1]);
		}
		
		// Gold bonus, revive speed-up and mission expense-down are shown as a minus of the
		// absolute value, and other types as a plus. The int cast truncates, so -15.7 becomes
		// "-15%" and 20.9 becomes "+20%".
		double value = CasheHeroData.getSkillMap()[100].getGameComboEffect();
		if(CasheHeroData.getSkillMap()[100].getGameComboType() == GAMECOMBOTYPE.GOLD_BONUS || CasheHeroData.getSkillMap()[100].getGameComboType() == GAMECOMBOTYPE.REVIVE_SPEED_UP || CasheHeroData.getSkillMap()[100].getGameComboType() == GAMECOMBOTYPE.MISSION_EXPENSE_DOWN){
			TI.PutText(13, "-"+((int)Math.Abs(value)) +"%" );
		}else{
			TI.PutText(13 , "+"+((int)value)+"%" );
		}

		//檢查是否可以按按鈕
		if(!isReviving){
			// Unlike UpdateCoinsCostLite, this check only greys the label when the purchase is
			// unaffordable and leaves its colour alone otherwise.
			if(HLCS.GetAddValue() == 1){
				if(_gp.getUserCoins() < _gc.getCostOfNextLevel()){
					LevelUp_btn.transform.GetComponent<Button>().interactable = false;
					this.onlineAttackLabel.color = grayLight;
				}else{
					LevelUp_btn.transform.GetComponent<Button>().interactable = true;
				}
			}else if(HLCS.GetAddValue() == 10){
				if(_gp.getUserCoins() < _gc.getCostOfNext10Level()){
					LevelUp_btn.transform.GetComponent<Button>().interactable = false;
					this.onlineAttackLabel.color = grayLight;
				}else{
					LevelUp_btn.transform.GetComponent<Button>().interactable = true;
				}
			}else if(HLCS.GetAddValue() == 50){
				if(_gp.getUserCoins() < _gc.getCostOfNext100Level()){
					LevelUp_btn.transform.GetComponent<Button>().interactable = false;
					this.onlineAttackLabel.color = grayLight;
				}else{
					LevelUp_btn.transform.GetComponent<Button>().interactable = true;
				}
			}
		}else{
			if(_gp.getUserDiamond() < FormulaUtils.CalculateReviveCost(reviveTime.TotalSeconds)){
				LevelUp_btn.transform.GetComponent<Button>().interactable = false;
			}else{
				LevelUp_btn.transform.GetComponent<Button>().interactable = true;
			}
		}
	}

	//刷新花費
	public void RefreshCost(){
		
		// Redraws only the gain text, the price at index 2 and button interactivity for the
		// current step. The main-hero formulas are chosen by the scroller's dataIndex.
		DataObject.GameProfile _gp = StaticDataManager.getInstance().GetGameProfile();

		if(!isReviving){
			//更換額度
			if(dataIndex == 0){
				//主角
				if(HLCS.GetAddValue() == 1){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.MainHero_NextLevelAddDPS(CasheHeroData) ));
				}else if(HLCS.GetAddValue() == 10){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.MainHero_NextLevelAdd10DPS(CasheHeroData) ));
				}else if(HLCS.GetAddValue() == 50){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.MainHero_NextLevelAdd50DPS(CasheHeroData) ));
				}
			}else{
				//其他英雄
				if(HLCS.GetAddValue() == 1){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.Hero_NextLevelAddDPS(CasheHeroData) ));
				}else if(HLCS.GetAddValue() == 10){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.Hero_NextLevelAdd10DPS(CasheHeroData) ));
				}else if(HLCS.GetAddValue() == 50){
					TI.PutText(8, "Atk +" + FormatUtils.FormatCostNoSign( FormulaUtils.Hero_NextLevelAdd50DPS(CasheHeroData) ));
				}
			}


			if(HLCS.GetAddValue() == 1){
				TI.PutText(2, FormatUtils.FormatCostNoSign(CasheHeroData.getCostOfNextLevel () ));

			}else if(HLCS.GetAddValue() == 10){
				TI.PutText(2, FormatUtils.FormatCostNoSign(CasheHeroData.getCostOfNext10Level() ));

			}else if(HLCS.GetAddValue() == 50){
				TI.PutText(2, FormatUtils.FormatCostNoSign(CasheHeroData.getCostOfNext100Level() ));

			}

			//檢查是否可以按按鈕
			if(HLCS.GetAddValue() == 1){
				if(_gp.getUserCoins() < CasheHeroData.getCostOfNextLevel ()){
					LevelUp_btn.transform.GetComponent<Button>().interactable = false;
				}else{
					LevelUp_btn.transform.GetComponent<Button>().interactable = true;
				}
			}else if(HLCS.GetAddValue() == 10){
				if(_gp.getUserCoins() < CasheHeroData.getCostOfNext10Level()){
					LevelUp_btn.transform.GetComponent<Button>().interactable = false;
				}else{
					LevelUp_btn.transform.GetComponent<Button>().interactable = true;
				}
			}else if(HLCS.GetAddValue() == 50){
				if(_gp.getUserCoins() < CasheHeroData.getCostOfNext100Level ()){
					LevelUp_btn.transform.GetComponent<Button>().interactable = false;
				}else{
					LevelUp_btn.transform.GetComponent<Button>().interactable = true;
				}
			}
		}else{
			if(_gp.getUserDiamond() < FormulaUtils.CalculateReviveCost(reviveTime.TotalSeconds)){
				LevelUp_btn.transform.GetComponent<Button>().interactable = false;
			}else{
				LevelUp_btn.transform.GetComponent<Button>().interactable = true;
			}
		}
	}

	/// <summary>
	/// Set once the repeating long-press purchase has begun, so releasing the press does not also
	/// buy a single level.
	/// </summary>
	private bool longPressed = false;
	public void OnLongPressed(string command)
	{
		// "down" schedules repeating purchases after 1.5 s. On "up", a release before that cancels
		// them and buys exactly one level, whatever step HLCS holds.
		if (command == "down")
		{
			longPressed = false;
			Invoke("longLevelUp", 1.5f);
		}
		else if (command == "up")
		{
			CancelInvoke("longLevelUp");
			if(longPressed == false){
				upLevel(1);
			}
		}
	}

	/// <summary>
	/// Shows LevelUpX at the origin and hides it 3.5 s later by moving it to x = 1000. Calling it
	/// again restarts that delay.
	/// </summary>
	private void openUpLevelX(){
		longPressed = true;
		LevelUpX.localPosition = new Vector3(0,0,0);
		CancelInvoke("closeUpLevelX");
		Invoke("closeUpLevelX" , 3.5f);
	}
	private void closeUpLevelX(){
		LevelUpX.localPosition = new Vector3(1000,0,0);
	}

	/// <summary>
	/// Reschedules itself every 0.15 s until the press is released. Holding for 3 s gives one
	/// purchase at 1.5 s and about ten more after it, and each unaffordable attempt shows the
	/// not-enough-coins notice.
	/// </summary>
	private void longLevelUp(){

		longPressed = true;

		upLevel(1);


		Invoke("longLevelUp" , 0.15f);
	}
	/// <summary>
	/// Sets currentFlashing to 1.3, which Update decays to 1.2 in four frames. It starts the icon
	/// at half alpha, and the same per-frame decay fades it.
	/// </summary>
	void LevelUpEffect(){
		level_Label.rectTransform.localScale = new Vector3(1,1,1);
		LevelUp_btn.rectTransform.localScale = new Vector3(1.2f,1.2f,1);
		levelUpIcon.color = new Color(1 , 1 , 1 , 0.5f);
		currentFlashing = 1.3f;

		SoundFXManager.GetInstance().PlayCollectItemOrMenu();
	}
	/// <summary>
	/// The main row reports under id 0, and other rows under their character id, along with the
	/// amount just gained and the new level.
	/// </summary>
	void LevelUpToMission(ObscuredDouble levelUp){
		if(dic_Id == 0){
			MissionBoard.GetInstance().OnLevelUp(0, levelUp, CasheHeroData.getLevel());
		}else{
			MissionBoard.GetInstance().OnLevelUp(CasheHeroData.getCharacterId(), levelUp, CasheHeroData.getLevel());

		}
	}
	
	//含有新手教學的減
	public void upLevel_pre(){
		// Button click: a normal row buys the HLCS step, and a dead row attempts a diamond revive.
		if(!isReviving){
			upLevel(HLCS.GetAddValue());
		}else{
			ReviveNow();
		}
	}
	/// <summary>
	/// A disabled Unity Button raises no click, so this press-down handler is what shows the
	/// not-enough-coins or not-enough-diamonds notice.
	/// </summary>
	public void upLevel_down(){
		firstFrame = true;
		if(!LevelUp_btn.GetComponent<Button>().interactable){
			if(!isReviving){
				PlayNotEnoughCoin();
			}else{
				//須要鑽石
				PlayNotEnoughDiamond();
			}
		}
	}
	//升級
	public void upLevel(int _i){

		//檢查花費
		DataObject.GameProfile _gp = StaticDataManager.getInstance().GetGameProfile();
		// Set when a purchase starts from level 0; after the method ends, it triggers a rebuild of
		// the whole list.
		bool isNewUnLockAbility = false;
		bool isLevelChanged = false;

		//先判斷花盡 再開始算有多高的等級
		ObscuredInt originalStarLV = FormulaUtils.GetHeroStarLevel(CasheHeroData);
		// Accepted steps are 1, 10, 50 and -1 (buy as many as affordable), and any other value
		// does nothing.
		if(_i == 1){
			if(_gp.getUserCoins() >= CasheHeroData.getCostOfNextLevel()){
				// The new balance is computed before setLevel, so it uses the price of the level
				// being bought.
				ObscuredDouble userCost = (ObscuredDouble)(_gp.getUserCoins() - CasheHeroData.getCostOfNextLevel()  );
				if(CasheHeroData.getLevel() == 0)isNewUnLockAbility = true;
				isLevelChanged = true;

				// Unlocking from 0 to 1 notifies the mission board and, for non-main rows, plays
				// the unlock notice, but it is not reported through LevelUpToMission.
				if(CasheHeroData.getLevel() == 0){
					CasheHeroData.setLevel(1);
					//解鎖新英雄
					MissionBoard.GetInstance().RefreshCurrentProgressText();
					if(dic_Id != 0){
						SideNotification.GetInstance().PlayUnlockNewHero();
					}
				}else{
					CasheHeroData.setLevel(CasheHeroData.getLevel() + 1);
					LevelUpToMission(1);
				}
				StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterTimesUpgrade , 1);
				StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterUgrade , 1);
				StaticDataManager.AddDailyMissionValue(MissionKey.UPGRADE_CHARACTER , 1);

				StaticDataManager.getInstance().UpdateCoinsValue(userCost);
			}else{
				PlayNotEnoughCoin();
			}
		}else if(_i == 10){
			// If the whole batch is affordable, it is charged at once with a single batch price.
			// Per-level costs are recomputed only afterwards, in the isLevelChanged block.
			if(_gp.getUserCoins() >= CasheHeroData.getCostOfNext10Level()){
				ObscuredDouble userCost = (ObscuredDouble)(_gp.getUserCoins() - CasheHeroData.getCostOfNext10Level());
				if(CasheHeroData.getLevel() == 0)isNewUnLockAbility = true;

				isLevelChanged = true;
				CasheHeroData.setLevel(CasheHeroData.getLevel() + 10);
				
				StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterTimesUpgrade , 10);
				StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterUgrade , 10);
				StaticDataManager.AddDailyMissionValue(MissionKey.UPGRADE_CHARACTER , 10);

				StaticDataManager.getInstance().UpdateCoinsValue(userCost);
				LevelUpToMission(10);
			}else{
				// The full batch is unaffordable, so levels are bought one at a time at each
				// level's own price. What was spent is taken once the loop ends. For example, with
				// 100 coins and level costs 30, 40, 50, two levels are bought, sumCost is 70 and 30
				// coins remain.
				ObscuredDouble sumCost = 0;
				ObscuredDouble realCost = 0;
				for(int i = 0;i < _i;i ++ ){

					if(_gp.getUserCoins() >= sumCost + CasheHeroData.getCostOfNextLevel()){

						sumCost += CasheHeroData.getCostOfNextLevel();
						if(CasheHeroData.getLevel() == 0)isNewUnLockAbility = true;
						isLevelChanged = true;
						CasheHeroData.setLevel(CasheHeroData.getLevel() + 1);
						// Costs are recomputed after every level, so the next iteration reads the
						// new level's price rather than the first one again.
						if(dic_Id == 0)FormulaUtils.RefreshMainHero(_gp); else FormulaUtils.RefreshHeroCost(CasheHeroData);
						StaticDataManager.AddDailyMissionValue(MissionKey.UPGRADE_CHARACTER , 1);

						realCost ++;
					}else{
						break;
					}
				}
				StaticDataManager.getInstance().UpdateCoinsValue(_gp.getUserCoins() - sumCost);
				StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterTimesUpgrade , realCost);
				StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterUgrade , realCost);
				LevelUpToMission(realCost);
			}
		}else if(_i == 50){
			// The 50 step is priced with getCostOfNext100Level and adds 50 levels.
			if(_gp.getUserCoins() >= CasheHeroData.getCostOfNext100Level()){
				ObscuredDouble userCost = (ObscuredDouble)(_gp.getUserCoins() - CasheHeroData.getCostOfNext100Level());
				if(CasheHeroData.getLevel() == 0)isNewUnLockAbility = true;

				isLevelChanged = true;
				CasheHeroData.setLevel(CasheHeroData.getLevel() + 50);
				
				StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterTimesUpgrade , 50);
				StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterUgrade , 50);
				StaticDataManager.AddDailyMissionValue(MissionKey.UPGRADE_CHARACTER , 50);

				StaticDataManager.getInstance().UpdateCoinsValue(userCost);
				LevelUpToMission(50);
			}else{
				// Same one-at-a-time fallback as the 10 step, up to 50 levels.
				ObscuredDouble sumCost = 0;
				ObscuredDouble realCost = 0;
				for(int i = 0;i < _i;i ++ ){

					if(_gp.getUserCoins() >= sumCost + CasheHeroData.getCostOfNextLevel()){

						sumCost += CasheHeroData.getCostOfNextLevel();
						if(CasheHeroData.getLevel() == 0)isNewUnLockAbility = true;
						isLevelChanged = true;
						realCost ++;
						CasheHeroData.setLevel(CasheHeroData.getLevel() + 1);
						if(dic_Id == 0)FormulaUtils.RefreshMainHero(_gp); else FormulaUtils.RefreshHeroCost(CasheHeroData);
						StaticDataManager.AddDailyMissionValue(MissionKey.UPGRADE_CHARACTER , 1);

					}else{
						break;
					}
				}
				StaticDataManager.getInstance().UpdateCoinsValue(_gp.getUserCoins() - sumCost);
				StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterTimesUpgrade , realCost);
				StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterUgrade , realCost);
				LevelUpToMission(realCost);
			}
		}else if(_i == -1){
			// Buys single levels until one is unaffordable, capped at 999999 iterations. The
			// balance is written when the loop meets that unaffordable level: with 100 coins and
			// costs 30, 40, 50, it buys two levels and leaves 30.
			ObscuredDouble sumCost = 0;
			ObscuredDouble realCost = 0;
			for(int i = 0;i < 999999;i ++ ){

				if(_gp.getUserCoins() >= sumCost + CasheHeroData.getCostOfNextLevel()){

					sumCost += CasheHeroData.getCostOfNextLevel();
					if(CasheHeroData.getLevel() == 0)isNewUnLockAbility = true;
					isLevelChanged = true;
					CasheHeroData.setLevel(CasheHeroData.getLevel() + 1);
					if(dic_Id == 0)FormulaUtils.RefreshMainHero(_gp); else FormulaUtils.RefreshHeroCost(CasheHeroData);
					StaticDataManager.AddDailyMissionValue(MissionKey.UPGRADE_CHARACTER , 1);

					realCost ++;
				}else{
					ObscuredDouble realUserCost = _gp.getUserCoins() - sumCost;
					StaticDataManager.getInstance().UpdateCoinsValue(realUserCost);
					break;
				}

			}
			StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterTimesUpgrade , realCost);
			StaticDataManager.addUserSettingMapValue(MapBasicSetting.TotalCharacterUgrade , realCost);
			LevelUpToMission(realCost);
		}

		// Runs after any successful purchase: it plays effects, tells HeroHelperManager,
		// recomputes costs, advances the intro and checks for evolution.
		if(isLevelChanged){
			playFx();
			LevelUpEffect();

			//將記錄傳輸給Main Controller
			HeroHelperManager.GetInstance().LevelUpEffect(CasheHeroData.getCharacterId() , CasheHeroData);

			//重新讀取狀態
			if(dic_Id == 0){
				FormulaUtils.RefreshMainHero(StaticDataManager.getInstance().GetGameProfile());
				// The main hero's level-up also re-checks the weapon red dot on the BigUI object.
				GameObject.Find("BigUI").GetComponent<SmallUIScript>().CheckWeaponRedDot();
			}else{
				FormulaUtils.RefreshHeroCost(CasheHeroData);
			}
			
			if(dic_Id == 0){
				IntroManager.GetInstance().OnClickHeroLevelUp(0 , CasheHeroData.getLevel());
			}else{
				IntroManager.GetInstance().OnClickHeroLevelUp(CasheHeroData.getCharacterId() , CasheHeroData.getLevel());
			}

			//是否解鎖超能力
			ObscuredInt newStarLV = FormulaUtils.GetHeroStarLevel(CasheHeroData);
			// A higher star level means evolution. Its side effects are the notice, the model
			// effect, recomputing skill 100 at the new star level, particles, punch tweens, and
			// recomputing all costs, since the new ability can change them.
			if(originalStarLV < newStarLV){
				SideNotification.GetInstance().PlayHeroEvolveSuccess();
				if(dic_Id == 0){
					BattleManager.GetInstance().GetMainHero().ShowEvolveLimit(newStarLV,true);
				}else{
					HeroHelperManager.GetInstance().helperModels[CasheHeroData.getCharacterId()-1].ShowEvolveLimit(newStarLV,true);
				}

				FormulaUtils.CalculateTheAbility(newStarLV , CasheHeroData.getSkillMap()[100]);
				overLimitPE.Stop();
				overLimitPE.Play();
				// Cancels any running tween on that text and resets its scale, so repeated
				// evolutions don't stack punches.
				LeanTween.cancel(this.TI.TextItems[12].gameObject);
				this.TI.TextItems[12].transform.localScale = new Vector3(0.5f,0.5f,0.5f);
				LeanTween.alpha(this.flashingButton.gameObject,0.9f,1.2f).setEase(LeanTweenType.punch).setFrom(0);
				LeanTween.scale(this.TI.TextItems[12] ,new Vector3(0.5f,0.5f,0.5f) , 0.7f).setEase(LeanTweenType.punch);
				DataObject.GameProfile _gp1 = StaticDataManager.getInstance().GetGameProfile();
				FormulaUtils.RefreshAllHeroCost(_gp1 , false);
				FormulaUtils.RefreshMainHero(_gp1);
			}

			// Redraws the row from the profile after all stat updates, so it shows the new level,
			// costs and star level.
			Refresh();

			//更新攻擊力
			BigUIScript.GetInstance().RefreshAttackLabel();


		}

		if(isNewUnLockAbility){
			// Climbs two parents to find the list controller and rebuilds the list, because an
			// unlock changes the set of rows.
			this.gameObject.transform.parent.parent.Find("ObjectListController").GetComponent<HeroListControllerScript>().RedoList();
		}
	}

	private void ReviveNow(){
		DataObject.GameProfile _gp = StaticDataManager.getInstance().GetGameProfile();
		// The price depends on the remaining seconds held in reviveTime, so it falls as the
		// countdown runs.
		ObscuredDouble reviveCost = FormulaUtils.CalculateReviveCost(reviveTime.TotalSeconds);

		if(_gp.getUserDiamond() >= reviveCost){
			
			HeroHelperManager.GetInstance().ReviveHero(CasheHeroData.getCharacterId());
			// Diamonds are deducted after the revive call by adding the negated cost.
			StaticDataManager.getInstance().AddDiamondValue(0 - FormulaUtils.CalculateReviveCost(reviveTime.TotalSeconds));
			//更新並紀錄資料
			playFx();
			SoundFXManager.GetInstance().PlayCashout();
			Refresh();

		}else{
			PlayNotEnoughDiamond();

			//產生call出錢包的UI
			StaticHelper.DispatchAfter(this, delegate {
				// After 0.6 s, opens the diamond shop for the shortfall rounded up: with a cost of
				// 12.3 and 5 owned, it requests 8.
				PopUpBoardScript.CallPopDiamondBox((int)System.Math.Ceiling((double)reviveCost - (double)_gp.getUserDiamond()));
			}, 0.6f);
		}
	}
	void PlayNotEnoughCoin(){
		ShortNoticeWordManager.GetInstance().PlayTextWithPos(Input.mousePosition , GameText.getInstance().Common_Coin_Not_enough);
	}
	void PlayNotEnoughDiamond(){
		ShortNoticeWordManager.GetInstance().PlayTextWithPos(Input.mousePosition , GameText.getInstance().Common_Diamond_Not_enough);
	}
	void PlayNeedToUnlockFirst(){
		Vector2 TargetPos = this.GetComponent<RectTransform>().anchoredPosition;

		// Shows the locked-hero notice through the CanvasMessager object's SelfFadingNotice.
		GameObject.Find("CanvasMessager").GetComponent<SelfFadingNotice>().ShowNotice (GameText.getInstance().Common_NeedToUnlockHeroFirst , 0 ,0, "" , 0,100 , 0 ,1,false);
	}
	Vector3 lastPos;
	//触碰刷新加速度
	public void OnDrag(){
		// The first call records a baseline and pulls an overscrolled position back into 0.01 to
		// 0.99. Later calls turn pointer movement into ScrollRect velocity.
		if(firstFrame){
			firstFrame = false;
			lastPos = Input.mousePosition;
			if(ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition >1)
				ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0.99f;
			else if(ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition <0)
				ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0.01f;
		}else{
			Vector3 _pos = Input.mousePosition;
			
			// Movement is scaled to a 750-unit screen height and then multiplied by 25. On a 1500
			// px screen, a 10 px move gives 5, which is a velocity of 125.
			float getLimit = (_pos.y - lastPos.y)/Screen.height*750;
			ObjectList.GetComponent<ScrollRect>().velocity = new Vector2(0 , getLimit*25);
			lastPos = Input.mousePosition;
		}
	}
	//打開頭像資訊
	//按頭像 物件
	public void OpenHeroStatus(){
		// Locked heroes only show the unlock notice. The main row opens the weapon board, and
		// other rows open the hero status panel.
		if(CasheHeroData.getLevel() <= 0){
			PlayNeedToUnlockFirst();
			return;
		}
		if(dic_Id == 0){
			
			GameObject.Find("BigUI").GetComponent<BigUIScript>().UiCenter ("WeaponBoard");
		}else{
			HeroInfo.GetComponent<HeroStatusScript>().Setup(CasheHeroData , this);
			SoundFXManager.GetInstance().PlaySwitchMenu();
		}
	}
	/// <summary>
	/// Remaining revive time. getReviveTime sets it, ReviveTimer decrements it, and revive costs
	/// are computed from its seconds.
	/// </summary>
	System.TimeSpan reviveTime;

	//獲取回復的時間 如果超過時間則更新為最大值
	private System.TimeSpan getReviveTime(){

		System.TimeSpan _ts = new System.TimeSpan(0,0,0);
		
		// The hero's HP field holds the revive deadline as an OLE Automation date, which
		// FromOADate converts to a DateTime.
		ObscuredDouble _time = (ObscuredDouble)CasheHeroData.getHp();//今天是多少日 用double表示

		DateTime _DateTime = System.DateTime.FromOADate(_time);
		DateTime _timeNow = UnbiasedTime.Instance.Now();

		// Any pending tick is cancelled first, so only one ReviveTimer chain runs for this cell.
		CancelInvoke("ReviveTimer");
		
		// A deadline still in the future shows the mask and starts the 1 s countdown; otherwise
		// the span stays zero and the mask is hidden.
		if(_timeNow.CompareTo(_DateTime) < 0){	//如果現在時間還低於 結算時間 則顯示
			
			_ts = _DateTime.Subtract(_timeNow);
			reviveTime = _ts;
			
			OpenDeadMask(true);

			
			CancelInvoke("ReviveTimer");
			Invoke("ReviveTimer" , 1);
		}else{
			OpenDeadMask(false);
			//恢復
			
		}
		if(CasheHeroData.getHp() == 0){
			//不用death tiem
			OpenDeadMask(false);
				
		}
		
		// Leaves reviveTime at zero when the hero is alive, so revive cost calls get 0 seconds.
		reviveTime = _ts;

		setTimeBar(reviveTime.TotalSeconds);



		
		return _ts;
	}
	private void ReviveTimer(){
		
		// Each tick removes one second and reschedules itself, so the display counts down from the
		// value getReviveTime computed.
		System.TimeSpan _ts = new System.TimeSpan(0,0,1);
		reviveTime = reviveTime.Subtract(_ts);
		
		TI.PutText(6 , reviveTime);
		
		setTimeBar(reviveTime.TotalSeconds);

		Invoke("ReviveTimer" , 1);
		
		// At zero or below it hides the mask, cancels the tick it just scheduled, revives the hero
		// and saves the game.
		if(reviveTime.TotalSeconds <= 0){
			OpenDeadMask(false);
			CancelInvoke("ReviveTimer");
			HeroHelperManager.GetInstance().ReviveHero(CasheHeroData.getCharacterId());
			SaveDataManager.SaveGame_Now();
		}

		//每分鐘計算鑽石
		if(((int)reviveTime.TotalSeconds)%60 == 0){
			TI.PutText(2, (int)(double)FormulaUtils.CalculateReviveCost(reviveTime.TotalSeconds));
		}
	}
	
	public void OnApplicationFocus(bool focusStatus){
	}
	
	bool isReviving = false;
	/// <summary>
	/// isReviving is the switch that sends buttons, prices and clicks to the diamond-revive path.
	/// Showing the mask reveals index 6 and hides indexes 10 and 7; hiding it reverses this and
	/// empties the time bar.
	/// </summary>
	void OpenDeadMask(bool _b){
		if(_b){
			//開啟死亡相關顯示
			TI.SetEnable(6 , true);
			TI.SetEnable(10 , false);
			TI.SetEnable(7 , false);
			this.levelUpIcon.gameObject.SetActive(false);
			DeadMask.SetActive(true);

			isReviving = true;
		}else{
			//關閉死亡和重生
			TI.SetEnable(6 , false);
			TI.SetEnable(10 , true);
			TI.SetEnable(7 , true);
			this.levelUpIcon.gameObject.SetActive(true);
			DeadMask.SetActive(false);
			isReviving = false;
			setTimeBar(0);
		}
	}
	void setTimeBar(double second){
		// The full duration is the hero's fixed death time divided by the revive-time effect, and
		// ids outside 1 to 6 use 15 minutes. With a 1800 s death time and an effect of 2, 450 s
		// remaining fills the bar halfway.
		double totalSec = 1800;//半小時
		switch(CasheHeroData.getCharacterId()){
			case 1:
			totalSec = (double)FormulaUtils.Fixed_DeadTime_Archer/(double)FormulaUtils.GetHeroReviveTimeEffect();
			break;
			case 2:
			totalSec = (double)FormulaUtils.Fixed_DeadTime_Wizard/(double)FormulaUtils.GetHeroReviveTimeEffect();
			break;
			case 3:
			totalSec = (double)FormulaUtils.Fixed_DeadTime_AxeFighter/(double)FormulaUtils.GetHeroReviveTimeEffect();
			break;
			case 4:
			totalSec = (double)FormulaUtils.Fixed_DeadTime_Ninja/(double)FormulaUtils.GetHeroReviveTimeEffect();
			break;
			case 5:
			totalSec = (double)FormulaUtils.Fixed_DeadTime_Hunter/(double)FormulaUtils.GetHeroReviveTimeEffect();
			break;
			case 6:
			totalSec = (double)FormulaUtils.Fixed_DeadTime_Devil/(double)FormulaUtils.GetHeroReviveTimeEffect();
			break;
			default:
			totalSec = 15 * 60;
			break;
		}
		// Image.fillAmount is clamped to 0 to 1, so a span longer than the full duration shows a
		// full bar.
		ReviveTimeBar.fillAmount = (float)(second/totalSec);
	}
	/// <summary>
	/// Above 1.2 while a level-up flash is running; Update stops changing anything once it reaches
	/// 1.2.
	/// </summary>
	private float currentFlashing;

	//動畫
	void Update(){
		// Steps 1.3 down to 1.2 by 0.03 per frame, so the button scales 1.27, 1.24, 1.21 and then
		// 1.2. The level label follows at 0.2 less, and the icon alpha drops 0.08 per frame until
		// it is forced to 0.
		if(currentFlashing > 1.2f){
			currentFlashing -= 0.03f;
			if(currentFlashing  <= 1.2f){
				currentFlashing = 1.2f;
				this.levelUpIcon.color = new Color (1 , 1 , 1 , 0);
			}else{
				float alpha = Mathf.Max(0 , this.levelUpIcon.color.a - 0.08f);
				this.levelUpIcon.color = new Color (1 , 1 , 1 , alpha);
			}
			LevelUp_btn.rectTransform.localScale = new Vector3(currentFlashing,currentFlashing,1);
			level_Label.rectTransform.localScale = new Vector3(currentFlashing - 0.2f,currentFlashing - 0.2f,1);
		}
	}
	void playFx(){

		// Plays the particle systems on children 3 and 4 of AnimateFx's redirector.
		GameObject _go = AnimateFx.GetComponent<ChildRedirector>().GetObject(3);
		_go.GetComponent<ParticleSystem>().Play();
		GameObject _go1 = AnimateFx.GetComponent<ChildRedirector>().GetObject(4);
		_go1.GetComponent<ParticleSystem>().Play();
	}
	void SetColor(float alpha){
		// Sets the alpha of the image on child 2 of AnimateFx's redirector.
		GameObject _go = AnimateFx.GetComponent<ChildRedirector>().GetObject(2);
		_go.GetComponent<Image>().color = new Color(1,1,1,alpha);
	}

	public void SpendDiamondToRevive(){
	}
}

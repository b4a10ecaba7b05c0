/*
 * Drives a hero detail panel whose text slots are filled by index through TI. Setup caches the
 * character and its list entry, renders everything through dataInput, and subscribes to
 * hero-change and coin events; those callbacks re-run dataInput or the lighter coinUpdateInput.
 * Both paths end in skillDataInput for the three skills. StableEqUpLv and StableSkillUpLv check
 * cost and hero level, raise a level in the stored profile, push the profile and the reduced coins
 * to StaticDataManager, flash an effect and call Setup again. ExitPage slides the panel offscreen
 * and clears IsShow, which stops coin refreshes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using AssemblyCSharp;

public class HeroStatusScript : MonoBehaviour {

	public Image HeadIcon;
	public GameObject SkillGroup;
	public TextInputter TI;
	public GameObject SuprtClose;
	public Image button_level10;
	public Image button_level50;
	public Image button_levelAll;
	public SpriteChooser bowLogo;
	public SpriteChooser shieldLogo;
	public SpriteChooser jewelLogo;
	public MiniSkillController _MSC;
	public SpriteChooser Career;

	public GameObject BowFx;
	public GameObject ShieldFx;
	public GameObject JewelFx;
	/// <summary>
	/// Indices 0 to 2 are the lock masks of equipment slots 1 to 3. Indices 3 to 5 are the upgrade
	/// buttons of those same slots.
	/// </summary>
	public GameObject[] EqDisable;
	/// <summary>
	/// Lock masks of the three skill rows. Index n pairs with SkillLvBtn[n], with the skill map key
	/// n+2 and with stable skill table n+1.
	/// </summary>
	public GameObject[] SkillDisable;
	public GameObject[] SkillFx;
	public Button[] SkillLvBtn;

	/// <summary>
	/// List entry that LevelUp forwards hero level purchases to. It is set by Setup and passed back
	/// into Setup after each upgrade.
	/// </summary>
	private HeroListObjectScript lvRecall;

	/// <summary>
	/// Filled by init with keys 1 to 8. The ContainsKey guard keeps a second init call from
	/// creating duplicates.
	/// </summary>
	public Dictionary <int,GameObject> SkillCap = new Dictionary<int, GameObject>();
	public GameObject SkillCap_pf;

	public smallIconSprite sis;
	public smallIconSprite heroSkill_sis;

	/// <summary>
	/// Character currently shown. Setup sets it, and the event callbacks and upgrade methods read
	/// it when they run, not when they were registered.
	/// </summary>
	private GameCharacter CasheCharacter;
	/// <summary>
	/// Gate for coinUpdateInput. Setup sets it, while ExitPage and StopShow clear it, so coin
	/// events arriving while the panel is hidden are ignored.
	/// </summary>
	private bool IsShow;

	void Awake () {

	}

	void Start (){


	}
	
	/// <summary>
	/// Disabling the object goes through ExitPage so that IsShow is cleared and the panel is parked
	/// offscreen.
	/// </summary>
	void OnDisable() {
				ExitPage ();
	}

	/// <summary>
	/// Lays caps out in two columns: odd i goes to x=-482 and even i to x=-159. Integer division
	/// pairs them into rows 84 units apart. For example, i=1 and i=2 share y=88, i=3 gets
	/// y=(2/2)*-84+88=4, and i=8 gets (7/2=3)*-84+88=-164.
	/// </summary>
	void init() {

		for(int i = 1; i <= 8; i++) {
			if(!SkillCap.ContainsKey(i)) {

				GameObject newSkillCap = (GameObject)Instantiate(SkillCap_pf);
				// The parent is assigned before the position is set, so the coordinates below are
				// local to SkillGroup.
				newSkillCap.transform.parent = SkillGroup.transform;

				float posx = -482;
				if(i%2==0) posx = -159;
				float posy = ((i-1)/2 *-84)+88;

				newSkillCap.GetComponent<RectTransform>().localPosition = new Vector3(posx,posy,0f);
				newSkillCap.GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);

				SkillCap.Add(i, newSkillCap);

			}
		}
	}

	/// <summary>
	/// The character must be cached before dataInput and before the callbacks are registered. The
	/// lambdas read CasheCharacter at call time, so after an upgrade calls Setup with a fresh
	/// character they render that one.
	/// </summary>
	public void Setup(GameCharacter _gc , HeroListObjectScript _hloc){

		IsShow = true;
			CasheCharacter = _gc;
			lvRecall = _hloc;

		dataInput(CasheCharacter,true);

		// Bringing both rects to the origin is the "show" step. ExitPage is the inverse, moving
		// them to x=3000.
		SuprtClose.GetComponent<RectTransform>().anchoredPosition = new Vector3(0,0,0);
		gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(0,0,0);

		StaticDataManager.getInstance ().SubscribeHeroChange ( ()=> {
						dataInput(CasheCharacter,true);
		});

		StaticDataManager.getInstance ().SubscribeUpdateCoins ( ()=> {
						coinUpdateInput(); 
		});

		StaticDataManager.getInstance ().SubscribeAutoGenCoins ( ()=> {
						coinUpdateInput(); 
		});

	}

	/// <summary>
	/// Refreshes only button and lock states, without rewriting labels. Equipment slots are touched
	/// only when a next-level entry exists, so a maxed slot keeps whatever state dataInput gave it.
	/// </summary>
	private void coinUpdateInput() {

		if (!IsShow) {
			return ;
		}

					

					// Re-read on every event, so the comparisons below see the coin total after
					// the change that raised the event.
					GameProfile _gp = StaticDataManager.getInstance().GetGameProfile();		//取出玩家目前資訊
					
					if (_gp.getUserCoins() < CasheCharacter.getCostOfNext10Level())		//花費金錢是否大於玩家目前金錢
					{
						
						// Greying the image and disabling the Button component are done together,
						// so the look and the behaviour stay in sync.
						button_level10.color = new Color(0.3f,0.3f,0.3f);		//不滿足條件的話，要升級的button變為灰色
						button_level10.GetComponent<Button>().enabled = false;
						
					}else{
						
						button_level10.color = new Color(1,1,1);
						button_level10.GetComponent<Button>().enabled = true;
						
					}
					
					if (_gp.getUserCoins() < CasheCharacter.getCostOfNext100Level())		//花費金錢是否大於玩家目前金錢
					{
						
						button_level50.color = new Color(0.3f,0.3f,0.3f);		//不滿足條件的話，要升級的button變為灰色
						button_level50.GetComponent<Button>().enabled = false;
						
					}else{
						
						button_level50.color = new Color(1,1,1);
						button_level50.GetComponent<Button>().enabled = true;
						
					}
					
					
					if(_gp.getUserCoins() < CasheCharacter.getCostOfNextLevel() ){
						
						button_levelAll.color = new Color(0.3f,0.3f,0.3f);		//不滿足條件的話，要升級的button變為灰色
						button_levelAll.GetComponent<Button>().enabled = false;
						
					}else{
						
						button_levelAll.color = new Color(1,1,1);
						button_levelAll.GetComponent<Button>().enabled = true;
						
					}
					
					GameCharacter gc = CasheCharacter;
					// The stable table is keyed first by character id, then by equipment level. A
					// missing character id makes this indexer throw. Unlike dataInput, this method
					// has no try/catch around it.
					Dictionary<int,GameWeapon> _Stableq = HeroStableEqDataBase.getInstance().getStableEqMap()[gc.getCharacterId()];
					
					TI.PutText(9, gc.getWeaponMap()[1].getGameWeaponLevel().ToString());		//武器裝備1目前等級
					
					// The level is truncated through double to int before adding 1. A slot at
					// level 4 looks up entry 5.
					if(_Stableq.ContainsKey((int)(double)gc.getWeaponMap()[1].getGameWeaponLevel()+1)){			//是否還有下個等級傷裝備存在
						
						GameWeapon gw = _Stableq[(int)(double)gc.getWeaponMap()[1].getGameWeaponLevel()+1];
						
						// The same truncated getGameWeaponNextLevelAddValueE1 value feeds the cost
						// formula, which is then multiplied by 5, and also serves as the
						// hero-level gate below. Slot 2 uses getGameWeaponNextLevelUpCost for both
						// roles, and slot 3 uses getGameWeaponNextLevelAddValueE2.
						var itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(gc ,(ObscuredDouble)(int)(double)gw.getGameWeaponNextLevelAddValueE1())*5; //計算裝備升級所需金額
						
						if(gc.getLevel() >= gw.getGameWeaponNextLevelAddValueE1()){				//判斷等級是否符合裝備升級所需要的人物等級
							
							EqDisable[0].SetActive(false);
							
							if( _gp.getUserCoins() < itemcost ){				//判斷玩家所持有的金錢是否足夠升級裝備，是的話UI開啟，不是的話UI關閉
								
								EqDisable[3].GetComponent<Button>().interactable = false;
								
							}else{
								
								EqDisable[3].GetComponent<Button>().interactable = true;
							}
							
						}else{
							
							// When the hero is under the gate, the mask is shown with the required
							// level in slot 18. The button is left interactable, and StableEqUpLv
							// repeats the level check before spending anything.
							EqDisable[0].SetActive(true);		//等級不符合裝備升級所需要的人物等級，開啟遮罩UI
							TI.PutText(18, "Lv."+gw.getGameWeaponNextLevelAddValueE1());							//開啟遮罩UI顯可升級之人物等級
							EqDisable[3].GetComponent<Button>().interactable = true;
						}
						
					}
					
					TI.PutText(10, gc.getWeaponMap()[2].getGameWeaponLevel().ToString());
					
					if(_Stableq.ContainsKey((int)(double)gc.getWeaponMap()[2].getGameWeaponLevel()+1)){
						
						GameWeapon gw = _Stableq[(int)(double)gc.getWeaponMap()[2].getGameWeaponLevel()+1];
						
						
						var itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(gc ,(ObscuredDouble)(int)(double)gw.getGameWeaponNextLevelUpCost())*5;
						if(gc.getLevel() >= gw.getGameWeaponNextLevelUpCost()){
							EqDisable[1].SetActive(false);
							if(_gp.getUserCoins() < itemcost ){
								
								EqDisable[4].GetComponent<Button>().interactable = false;
								
							}else{
								
								EqDisable[4].GetComponent<Button>().interactable = true;
							}
							
						}else{
							
							EqDisable[1].SetActive(true);
							TI.PutText(19, "Lv."+gw.getGameWeaponNextLevelUpCost());
							EqDisable[4].GetComponent<Button>().interactable = true;
						}
						
					}
					
					TI.PutText(11, gc.getWeaponMap()[3].getGameWeaponLevel().ToString());
					
					if(_Stableq.ContainsKey((int)(double)gc.getWeaponMap()[3].getGameWeaponLevel()+1)){
						
						GameWeapon gw = _Stableq[(int)(double)gc.getWeaponMap()[3].getGameWeaponLevel()+1];
						
						var itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(gc ,(ObscuredDouble)(int)(double)gw.getGameWeaponNextLevelAddValueE2())*5;
						
						if(gc.getLevel() >= gw.getGameWeaponNextLevelAddValueE2()){
							EqDisable[2].SetActive(false);
							if(_gp.getUserCoins() <  itemcost ){
								
								EqDisable[5].GetComponent<Button>().interactable = false;
								
							}else{
								EqDisable[5].GetComponent<Button>().interactable = true;
							}
							
						}else{
							
							EqDisable[2].SetActive(true);
							TI.PutText(20, "Lv."+gw.getGameWeaponNextLevelAddValueE2());
							EqDisable[5].GetComponent<Button>().interactable = true;
							
						}
					}
					
					// Uses id-1 as the zero-based index, the same value dataInput passes as
					// iconNo.
					skillDataInput(gc,gc.getCharacterId()-1);
					
	}

	/// <summary>
	/// The whole body is wrapped in a catch-all that only logs. A missing table entry therefore
	/// leaves the panel partly updated instead of throwing into the event callbacks. With
	/// needUpdateAbility false, only the buttons, prices, skills and logos are refreshed.
	/// </summary>
	void dataInput(GameCharacter _gc,bool needUpdateAbility)
	{

		try{

			GameProfile _gp = StaticDataManager.getInstance().GetGameProfile();		//取出玩家目前資訊
			
			// Zero-based index for sprite pickers and skill rows. The GameText name and career
			// arrays are indexed at iconNo+1.
			int iconNo = _gc.getCharacterId()-1;

			if(needUpdateAbility){

				HeadIcon.sprite = sis.GetSprite(iconNo);
				
				
				TI.PutText (0, GameText.getInstance().Hero_Name[iconNo+1]+"["+GameText.getInstance().Hero_Career_WithColor[iconNo+1]+"]");		//人物01名稱
				
				TI.PutText (1, ((int)(double)_gc.getLevel()).ToString());			//等級階段
				TI.PutText (2, FormatUtils.FormatDPS((double)_gc.getFinalAttackValue()));			//人物01傷害
				
				TI.PutText (6, GameText.getInstance().BtnCommon_AllIn);
				TI.PutText (7, GameText.getInstance().BtnCommon_levelUp);
				
				// Totals the levels of slots 1 to 3 that exist. Levels 3, 5 and 2 show 10. The
				// per-slot code below indexes keys 1 to 3 directly, so a missing key there throws
				// and ends up in the catch.
				int HeroEq = 0;
				
				for(int i = 1;i<=3;i++){	
					
					if(_gc.getWeaponMap().ContainsKey(i)){
						HeroEq +=(int)(double)_gc.getWeaponMap()[i].getGameWeaponLevel();
					}	
				}
				
				TI.PutText (8, HeroEq.ToString());		//武器裝備總等級
				
				
				
				
				
				Dictionary<int,GameWeapon> _Stableq = HeroStableEqDataBase.getInstance().getStableEqMap()[_gc.getCharacterId()];
				
				
				
				TI.PutText(9, _gc.getWeaponMap()[1].getGameWeaponLevel().ToString());		//武器裝備1目前等級
				
				if(_Stableq.ContainsKey((int)(double)_gc.getWeaponMap()[1].getGameWeaponLevel()+1)){			//是否還有下個等級傷裝備存在
					
					
					GameWeapon gw = _Stableq[(int)(double)_gc.getWeaponMap()[1].getGameWeaponLevel()+1];
					
					
					// The effect label for slot 1 is picked at offset 5 plus the next entry's
					// getGameWeaponEffectValue2.
					TI.PutText(21, GameText.getInstance().StableEq_Effect[5+(int)(double)gw.getGameWeaponEffectValue2()]);
					
					// Sums getGameWeaponNextLevelUpCostR1 over table entries from 1 up to one
					// below the next entry's own level. If entries carry their key as their level,
					// a slot at level 3 sums entries 1 to 3. The max-level branch reaches the same
					// entries with <= on the current entry.
					ObscuredDouble count =0f;
					for(int i = 1;i<(double)gw.getGameWeaponLevel();i++){
						
						count+=_Stableq[i].getGameWeaponNextLevelUpCostR1();
					}
					
					
					TI.PutText (24, "+"+count.ToString()+"%");			//武器目前加成
					
					TI.PutText(12, "+"+gw.getGameWeaponNextLevelUpCostR1().ToString()+"%");		//武器下個等級所加成數值
					
					
					// Same cost rule as coinUpdateInput: the formula result at the truncated
					// getGameWeaponNextLevelAddValueE1, times 5. That value also gates the hero
					// level just below.
					ObscuredDouble itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(_gc ,(ObscuredDouble)(int)(double)gw.getGameWeaponNextLevelAddValueE1())*5;	//下個等級所需金錢
					
					TI.PutText(13, FormatUtils.FormatCostNoSign (itemcost) );
					
					if(_gc.getLevel() >= gw.getGameWeaponNextLevelAddValueE1()){				//判斷等級是否符合裝備升級所需要的人物等級
						
						EqDisable[0].SetActive(false);
						
						// Coins strictly below the cost disable the button. Equal coins leave it
						// interactable.
						if( _gp.getUserCoins() < itemcost ){				//判斷玩家所持有的金錢是否足夠升級裝備，是的話UI開啟，不是的話UI關閉
							
							EqDisable[3].GetComponent<Button>().interactable = false;
							
						}else{
							
							EqDisable[3].GetComponent<Button>().interactable = true;
						}
						
					}else{
						
						EqDisable[0].SetActive(true);		//等級不符合裝備升級所需要的人物等級，開啟遮罩UI
						TI.PutText(18, "Lv."+gw.getGameWeaponNextLevelAddValueE1());							//開啟遮罩UI顯可升級之人物等級
						EqDisable[3].GetComponent<Button>().interactable = true;
					}
					
				}else{
					
					// At max level the current level is used as the key. If the table has no entry
					// for it, for example at level 0, the indexer throws and the catch logs it.
					GameWeapon gw = _Stableq[(int)(double)_gc.getWeaponMap()[1].getGameWeaponLevel()];
					
					TI.PutText(21, GameText.getInstance().StableEq_Effect[5+(int)(double)gw.getGameWeaponEffectValue2()]);
					// A maxed slot shows the max-level text in place of the next bonus and "-" in
					// place of a price.
					TI.PutText(12, GameText.getInstance().Weapon_MaxLv);
					TI.PutText(13, "-");
					
					ObscuredDouble count =0f;
					for(int i = 1;i<=(double)gw.getGameWeaponLevel();i++){
						
						count+=_Stableq[i].getGameWeaponNextLevelUpCostR1();
					}
					
					TI.PutText (24, "+"+count.ToString()+"%");			//武器目前加成
				}
				
				TI.PutText(10, _gc.getWeaponMap()[2].getGameWeaponLevel().ToString());
				
				if(_Stableq.ContainsKey((int)(double)_gc.getWeaponMap()[2].getGameWeaponLevel()+1)){
					
					GameWeapon gw = _Stableq[(int)(double)_gc.getWeaponMap()[2].getGameWeaponLevel()+1];
					
					// Slot 2 always uses effect label 9. Its totals sum getGameWeaponEffectValue
					// and are shown with a minus sign.
					TI.PutText(22, GameText.getInstance().StableEq_Effect[9]);
					
					ObscuredDouble count =0f;
					for(int i = 1;i<(double)gw.getGameWeaponLevel();i++){
						
						count+=_Stableq[i].getGameWeaponEffectValue();
					}
					
					TI.PutText (25, "-"+count.ToString()+"%");			//裝備目前減益
					
					TI.PutText(14, "-"+gw.getGameWeaponEffectValue().ToString()+"%");
					
					// Slot 2's cost and hero-level gate both come from
					// getGameWeaponNextLevelUpCost, truncated, with the cost multiplied by 5.
					ObscuredDouble itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(_gc ,(ObscuredDouble)(int)(double)gw.getGameWeaponNextLevelUpCost())*5;
					Debug.Log("_od = "+itemcost);
					TI.PutText(15, FormatUtils.FormatCostNoSign (itemcost) );
					
					if(_gc.getLevel() >= gw.getGameWeaponNextLevelUpCost()){
						EqDisable[1].SetActive(false);
						if( _gp.getUserCoins() < itemcost ){
							
							EqDisable[4].GetComponent<Button>().interactable = false;
							
						}else{
							
							EqDisable[4].GetComponent<Button>().interactable = true;
						}
						
					}else{
						
						EqDisable[1].SetActive(true);
						TI.PutText(19, "Lv."+gw.getGameWeaponNextLevelUpCost());
						EqDisable[4].GetComponent<Button>().interactable = true;
					}
					
				}else{
					
					GameWeapon gw = _Stableq[(int)(double)_gc.getWeaponMap()[2].getGameWeaponLevel()];
					TI.PutText(22, GameText.getInstance().StableEq_Effect[9]);
					TI.PutText(14, GameText.getInstance().Weapon_MaxLv);
					TI.PutText(15, "-");
					ObscuredDouble count =0f;
					for(int i = 1;i<=(double)gw.getGameWeaponLevel();i++){
						
						count+=_Stableq[i].getGameWeaponEffectValue();
					}
					
					TI.PutText (25, "-"+count.ToString()+"%");			//裝備目前減益
				}
				
				
				TI.PutText(11, _gc.getWeaponMap()[3].getGameWeaponLevel().ToString());
				
				if(_Stableq.ContainsKey((int)(double)_gc.getWeaponMap()[3].getGameWeaponLevel()+1)){
					
					GameWeapon gw = _Stableq[(int)(double)_gc.getWeaponMap()[3].getGameWeaponLevel()+1];
					
					// Slot 3 indexes the effect labels by getGameWeaponEffectValue3 directly,
					// without the offset of 5 used for slot 1. Its bonus sums use
					// getGameWeaponNextLevelUpCostR2.
					TI.PutText(23,GameText.getInstance().StableEq_Effect[(int)(double)gw.getGameWeaponEffectValue3()]);
					
					ObscuredDouble count =0f;
					for(int i = 1;i<(double)gw.getGameWeaponLevel();i++){
						
						count+=_Stableq[i].getGameWeaponNextLevelUpCostR2();
					}
					
					
					TI.PutText (26, "+"+count.ToString()+"%");			//武器目前加成
					
					TI.PutText(16, "+"+gw.getGameWeaponNextLevelUpCostR2().ToString()+"%");
					
					// Slot 3's cost and gate come from getGameWeaponNextLevelAddValueE2.
					ObscuredDouble itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(_gc,(ObscuredDouble) (int)(double)gw.getGameWeaponNextLevelAddValueE2())*5;
					
					TI.PutText(17, FormatUtils.FormatCostNoSign (itemcost));
					
					if(_gc.getLevel() >= gw.getGameWeaponNextLevelAddValueE2()){
						
						EqDisable[2].SetActive(false);
						
						if( _gp.getUserCoins() <  itemcost ){
							EqDisable[5].GetComponent<Button>().interactable = false;
							
						}else{
							
							EqDisable[5].GetComponent<Button>().interactable = true;
						}
						
					}else{
						
						EqDisable[2].SetActive(true);
						TI.PutText(20, "Lv."+gw.getGameWeaponNextLevelAddValueE2());
						EqDisable[5].GetComponent<Button>().interactable = true;
						
					}
				}else{
					
					GameWeapon gw = _Stableq[(int)(double)_gc.getWeaponMap()[3].getGameWeaponLevel()];
					
					TI.PutText(23, GameText.getInstance().StableEq_Effect[(int)(double)gw.getGameWeaponEffectValue3()]);
					TI.PutText(16, GameText.getInstance().Weapon_MaxLv);
					TI.PutText(17, "-");
					
					ObscuredDouble count =0f;
					for(int i = 1;i<=(double)gw.getGameWeaponLevel();i++){
						
						count+=_Stableq[i].getGameWeaponNextLevelUpCostR2();
					}
					
					TI.PutText (26, "+"+count.ToString()+"%");			//武器目前加成
				}
				
			}

			// The three level-up buttons are evaluated whether or not needUpdateAbility is set,
			// using the same grey-and-disable rule as coinUpdateInput.
			if ((double)_gp.getUserCoins() < (double)_gc.getCostOfNext10Level())		//花費金錢是否大於玩家目前金錢
			{
				button_level10.color = new Color(0.3f,0.3f,0.3f);		//不滿足條件的話，要升級的button變為灰色
				button_level10.GetComponent<Button>().enabled = false;
				
			}else{
				button_level10.color = new Color(1,1,1);
				button_level10.GetComponent<Button>().enabled = true;
			}
			
			if (_gp.getUserCoins() < _gc.getCostOfNext100Level())		//花費金錢是否大於玩家目前金錢
			{
				button_level50.color = new Color(0.3f,0.3f,0.3f);		//不滿足條件的話，要升級的button變為灰色
				button_level50.GetComponent<Button>().enabled = false;
				
			}else{
				button_level50.color  = new Color(1,1,1);
				button_level50.GetComponent<Button>().enabled = true;
			}

			// The third button is gated by getCostOfNextLevel. Only the 10 and 100 prices get text
			// slots below.
			if(_gp.getUserCoins() < _gc.getCostOfNextLevel() ){
				button_levelAll.color = new Color(0.3f,0.3f,0.3f);		//不滿足條件的話，要升級的button變為灰色
				button_levelAll.GetComponent<Button>().enabled = false;

			}else{
				button_levelAll.color = new Color(1,1,1);
				button_levelAll.GetComponent<Button>().enabled = true;

			}


			TI.PutText (4, FormatUtils.FormatCostNoSign (_gc.getCostOfNext10Level()));							//升級10等價格
			
			TI.PutText (5, FormatUtils.FormatCostNoSign (_gc.getCostOfNext100Level()));							//升級100等價格

			skillDataInput(_gc,iconNo);

			// The three logos use the zero-based character index, while the career sprite is
			// chosen by job class type.
			bowLogo.ChangeSprite(_gc.getCharacterId()-1);
			shieldLogo.ChangeSprite(_gc.getCharacterId()-1);
			jewelLogo.ChangeSprite(_gc.getCharacterId()-1);

			Career.ChangeSprite(_gc.getJobClassType());
		}
		catch (Exception ex) {
			UnityEngine.Debug.LogError(ex.ToString());
		}
		
	}

	/// <summary>
	/// Hides the panel by moving it 3000 units right rather than deactivating it. Clearing IsShow
	/// stops coin events from updating it in the meantime.
	/// </summary>
	public void ExitPage(){
		IsShow = false;
		
		gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector3(3000,0,0);
		SuprtClose.GetComponent<RectTransform>().anchoredPosition = new Vector3(3000,0,0);
	}

	/// <summary>
	/// Hero level purchases are delegated to the list entry captured in Setup. amount comes from
	/// the calling button.
	/// </summary>
	public void LevelUp(int amount){
	lvRecall.upLevel(amount);
	}
	/// <summary>
	/// Unlike ExitPage, this only clears the flag and leaves the panel where it is.
	/// </summary>
	public void StopShow(){
		IsShow = false;
	}

	/// <summary>
	/// weaponNo is 1, 2 or 3. Each block tests both the next-level key and weaponNo, so at most one
	/// block runs, and a maxed slot does nothing. A purchase needs coins strictly greater than the
	/// cost and a hero level at or above the gate.
	/// </summary>
	public void StableEqUpLv(int weaponNo){
		
		GameProfile _gp = StaticDataManager.getInstance().GetGameProfile();
		
		GameCharacter _gc = CasheCharacter;
		Dictionary<int,GameWeapon> _Stableq = HeroStableEqDataBase.getInstance().getStableEqMap()[_gc.getCharacterId()];
		
		if (_Stableq.ContainsKey ((int)(double)_gc.getWeaponMap () [1].getGameWeaponLevel () + 1) && weaponNo == 1) {
			
			GameWeapon gw = _Stableq [(int)(double)_gc.getWeaponMap () [1].getGameWeaponLevel () + 1];
			
			ObscuredDouble itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(_gc, (ObscuredDouble)(int)(double)gw.getGameWeaponNextLevelAddValueE1())*5;
			
			if (_gp.getUserCoins () > itemcost && _gc.getLevel () >= gw.getGameWeaponNextLevelAddValueE1 ()) {
				
				playFx (BowFx);

				// The level is read from and written to the hero object held in the profile. The
				// profile is saved first and the coins second. For example, level 4, cost 1000 and
				// 1500 coins give level 5 and 500 coins.
				ObscuredInt _nextLv = (int)(double)_gp.getUserHeroMap()[_gc.getCharacterId()].getWeaponMap()[weaponNo].getGameWeaponLevel();
				_gp.getUserHeroMap()[_gc.getCharacterId()].getWeaponMap()[weaponNo].setGameWeaponLevel((ObscuredDouble)(int)(_nextLv+1));
				StaticDataManager.getInstance().UpdateGameProfile(_gp);
				StaticDataManager.getInstance().UpdateCoinsValue(_gp.getUserCoins() - itemcost);
				
				// Calling Setup with the profile's hero replaces CasheCharacter and re-renders
				// every label.
				this.Setup(_gp.getUserHeroMap()[_gc.getCharacterId()],lvRecall);
			}
			
		} 
		
		if(_Stableq.ContainsKey((int)(double)_gc.getWeaponMap()[2].getGameWeaponLevel()+1) && weaponNo == 2){
			
			GameWeapon gw = _Stableq[(int)(double)_gc.getWeaponMap()[2].getGameWeaponLevel()+1];
			
			ObscuredDouble itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(_gc ,(ObscuredDouble)(int)(double)gw.getGameWeaponNextLevelUpCost())*5;
			
			if(_gp.getUserCoins() > itemcost && _gc.getLevel() >= 
			   gw.getGameWeaponNextLevelUpCost()){
				
				playFx (ShieldFx);

				ObscuredInt _nextLv = (int)(double)_gp.getUserHeroMap()[_gc.getCharacterId()].getWeaponMap()[weaponNo].getGameWeaponLevel();
				_gp.getUserHeroMap()[_gc.getCharacterId()].getWeaponMap()[weaponNo].setGameWeaponLevel((ObscuredDouble)(int)(_nextLv+1));
				StaticDataManager.getInstance().UpdateGameProfile(_gp);
				StaticDataManager.getInstance().UpdateCoinsValue(_gp.getUserCoins() - itemcost);
				
				this.Setup(_gp.getUserHeroMap()[_gc.getCharacterId()],lvRecall);
			}
		}
		
		if(_Stableq.ContainsKey((int)(double)_gc.getWeaponMap()[3].getGameWeaponLevel()+1) && weaponNo == 3){
			
			GameWeapon gw = _Stableq[(int)(double)_gc.getWeaponMap()[3].getGameWeaponLevel()+1];
			
			ObscuredDouble itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(_gc ,(ObscuredDouble)(int)(double)gw.getGameWeaponNextLevelAddValueE2())*5;
			
			if(_gp.getUserCoins() >  itemcost && _gc.getLevel() >= 
			   gw.getGameWeaponNextLevelAddValueE2()){
				
				playFx (JewelFx);

				ObscuredInt _nextLv = (int)(double)_gp.getUserHeroMap()[_gc.getCharacterId()].getWeaponMap()[weaponNo].getGameWeaponLevel();
				_gp.getUserHeroMap()[_gc.getCharacterId()].getWeaponMap()[weaponNo].setGameWeaponLevel((ObscuredDouble)(int)(_nextLv+1));
				StaticDataManager.getInstance().UpdateGameProfile(_gp);
				StaticDataManager.getInstance().UpdateCoinsValue(_gp.getUserCoins() - itemcost);
		
				this.Setup(_gp.getUserHeroMap()[_gc.getCharacterId()],lvRecall);
			}
		}	
		
	}
	
	/// <summary>
	/// Handles three skills in turn: skill map keys 2, 3 and 4 use stable skill tables 1, 2 and 3,
	/// and UI rows 0, 1 and 2. For each, _gcb is the entry shown as current and _gcb2 the next
	/// entry, which supplies the price and level gate.
	/// </summary>
	private void skillDataInput(GameCharacter _gc,int t_id)
	{
		GameProfile _gp = StaticDataManager.getInstance().GetGameProfile();

		ObscuredInt nwlv = (int)(double)_gc.getSkillMap()[2].getGameComboLevel();
		
		GameCombo _gcb  =new GameCombo();
		GameCombo _gcb2 =new GameCombo();
		
		// Level 2 reads entries 2 and 3. Level 0 uses entry 1 for both, and level 6 uses entry 6
		// for both. Any other level keeps the blank GameCombo objects created above.
		if(nwlv >0 && nwlv<6 ){
			
			_gcb  = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][1][(int)(double)_gc.getSkillMap()[2].getGameComboLevel()];
			_gcb2 = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][1][(int)(double)_gc.getSkillMap()[2].getGameComboLevel()+1];
			
		}else if(nwlv == 0){
			
			_gcb  = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][1][(int)(double)_gc.getSkillMap()[2].getGameComboLevel()+1];
			_gcb2 = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][1][(int)(double)_gc.getSkillMap()[2].getGameComboLevel()+1];
			
		}else if(nwlv == 6){
			
			_gcb  = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][1][(int)(double)_gc.getSkillMap()[2].getGameComboLevel()];
			_gcb2 = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][1][(int)(double)_gc.getSkillMap()[2].getGameComboLevel()];
		}
		
		// Skill names and icons are laid out three per hero, so hero index t_id uses t_id*3 up to
		// t_id*3+2.
		TI.PutText(27, GameText.getInstance().HeroSkill_Name[t_id*3]);
		// The shown effect is the current level times _gcb's per-level getGameComboEffect, so
		// level 0 shows zero.
		TI.PutText(28, GameText.getInstance().GetSkillEffectDesc((int)(double)_gcb.getGameBaseComboEffect(),((int)(double)_gc.getSkillMap()[2].getGameComboLevel() * (double)_gcb.getGameComboEffect())));
		
		ObscuredDouble itemcost = 0f;
		if(nwlv <6){
			
			// Price is the formula at the next entry's getGameBaseComboEffectTime, truncated,
			// times that entry's getGameComboEffectTime. The same getGameBaseComboEffectTime is
			// the hero-level gate below and is shown after "Lv". At level 6, itemcost stays 0 and
			// the max-level text is shown.
			itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(_gc,(int)(double)_gcb2.getGameBaseComboEffectTime())*(double)_gcb2.getGameComboEffectTime();
			TI.PutText(29, FormatUtils.FormatCostNoSign (itemcost));
			
		}else{
			
			TI.PutText(29, GameText.getInstance().Weapon_MaxLv);
		}
		
		
		TI.PutText(30, "Lv"+(int)(double)_gcb2.getGameBaseComboEffectTime());
		
		// A maxed skill hides the lock mask, but the nwlv<6 test still disables its button. Here
		// coins equal to the price are enough to enable the button.
		if(_gc.getLevel() >= _gcb2.getGameBaseComboEffectTime() || nwlv == 6){ 
			SkillDisable[0].SetActive(false);
			
			if(_gp.getUserCoins() >= itemcost && nwlv<6){
				SkillLvBtn[0].interactable = true;
			}else{
				SkillLvBtn[0].interactable = false;
			}
		}else{
			SkillDisable[0].SetActive(true);
			SkillLvBtn[0].interactable = false;
		}
		
		if(nwlv < 6){
			// The percentage shown is _gcb's effect, so at level 0 it comes from entry 1.
			TI.PutText(39, _gcb.getGameComboEffect()+"%");
		}else{
			
			TI.PutText(39,  "-");
		}
		
		// The icon is reached by the child path HeadIcon/mask/headIcon under the button's parent.
		// Renaming any of those children makes Find return null and this line throw.
		SkillLvBtn[0].transform.parent.Find("HeadIcon").Find("mask").Find("headIcon").GetComponent<Image>().sprite = heroSkill_sis.GetSprite(t_id*3);
		
		// nwlv and itemcost are reused for the second skill. Every branch below reassigns them
		// before use.
		nwlv = (int)(double)_gc.getSkillMap()[3].getGameComboLevel();
		
		if(nwlv >0 && nwlv<6 ){
			
			_gcb  = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][2][(int)(double)_gc.getSkillMap()[3].getGameComboLevel()];
			_gcb2 = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][2][(int)(double)_gc.getSkillMap()[3].getGameComboLevel()+1];
			
		}else if(nwlv == 0){
			
			_gcb  = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][2][(int)(double)_gc.getSkillMap()[3].getGameComboLevel()+1];
			_gcb2 = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][2][(int)(double)_gc.getSkillMap()[3].getGameComboLevel()+1];
			
		}else if(nwlv == 6){
			
			_gcb  = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][2][(int)(double)_gc.getSkillMap()[3].getGameComboLevel()];
			_gcb2 = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][2][(int)(double)_gc.getSkillMap()[3].getGameComboLevel()];
		}
		
		TI.PutText(31, GameText.getInstance().HeroSkill_Name[t_id*3+1]);
		TI.PutText(32, GameText.getInstance().GetSkillEffectDesc((int)(double)_gcb.getGameBaseComboEffect(),((int)(double)_gc.getSkillMap()[3].getGameComboLevel() * (double)_gcb.getGameComboEffect())));
		
		if(nwlv <6){
			
			itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(_gc,(int)(double)_gcb2.getGameBaseComboEffectTime())*(double)_gcb2.getGameComboEffectTime();
			TI.PutText(33, FormatUtils.FormatCostNoSign (itemcost));
			
		}else{
			
			TI.PutText(33, GameText.getInstance().Weapon_MaxLv);
		}
		
		
		TI.PutText(34, "Lv"+(int)(double)_gcb2.getGameBaseComboEffectTime());
		
		if(_gc.getLevel() >= _gcb2.getGameBaseComboEffectTime()  || nwlv == 6){ 
			SkillDisable[1].SetActive(false);
			
			if(_gp.getUserCoins() >= itemcost && nwlv<6){
				SkillLvBtn[1].interactable = true;
			}else{
				SkillLvBtn[1].interactable = false;
			}
		}else{
			SkillDisable[1].SetActive(true);
			SkillLvBtn[1].interactable = false;
		}
		
		if(nwlv < 6){
			TI.PutText(40, _gcb.getGameComboEffect()+"%");
		}else{
			
			TI.PutText(40,  "-");
		}
		SkillLvBtn[1].transform.parent.Find("HeadIcon").Find("mask").Find("headIcon").GetComponent<Image>().sprite = heroSkill_sis.GetSprite(t_id*3+1);
		
		nwlv = (int)(double)_gc.getSkillMap()[4].getGameComboLevel();
		
		if(nwlv >0 && nwlv<6 ){
			
			_gcb  = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][3][(int)(double)_gc.getSkillMap()[4].getGameComboLevel()];
			_gcb2 = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][3][(int)(double)_gc.getSkillMap()[4].getGameComboLevel()+1];
			
		}else if(nwlv == 0){
			
			_gcb  = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][3][(int)(double)_gc.getSkillMap()[4].getGameComboLevel()+1];
			_gcb2 = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][3][(int)(double)_gc.getSkillMap()[4].getGameComboLevel()+1];
			
		}else if(nwlv == 6){
			
			_gcb  = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][3][(int)(double)_gc.getSkillMap()[4].getGameComboLevel()];
			_gcb2 = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][3][(int)(double)_gc.getSkillMap()[4].getGameComboLevel()];
		}
		
		TI.PutText(35, GameText.getInstance().HeroSkill_Name[t_id*3+2]);
		TI.PutText(36, GameText.getInstance().GetSkillEffectDesc((int)(double)_gcb.getGameBaseComboEffect(),((int)(double)_gc.getSkillMap()[4].getGameComboLevel() * (double)_gcb.getGameComboEffect())));
		
		if(nwlv <6){
			
			itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(_gc,(int)(double)_gcb2.getGameBaseComboEffectTime())*(double)_gcb2.getGameComboEffectTime();
			TI.PutText(37, FormatUtils.FormatCostNoSign (itemcost));
			
		}else{
			
			TI.PutText(37, GameText.getInstance().Weapon_MaxLv);
		}
		
		TI.PutText(38, "Lv"+(int)(double)_gcb2.getGameBaseComboEffectTime());
		
		if(_gc.getLevel() >= _gcb2.getGameBaseComboEffectTime()  || nwlv == 6){ 
			SkillDisable[2].SetActive(false);
			
			if(_gp.getUserCoins() >= itemcost && nwlv<6){
				SkillLvBtn[2].interactable = true;
			}else{
				SkillLvBtn[2].interactable = false;
			}
		}else{
			SkillDisable[2].SetActive(true);
			SkillLvBtn[2].interactable = false;
		}
		
		if(nwlv < 6){
			TI.PutText(41, _gcb.getGameComboEffect()+"%");
		}else{
			
			TI.PutText(41,  "-");
		}
		SkillLvBtn[2].transform.parent.Find("HeadIcon").Find("mask").Find("headIcon").GetComponent<Image>().sprite = heroSkill_sis.GetSprite(t_id*3+2);
	}
	
	/// <summary>
	/// skillNo is 1, 2 or 3. It selects stable table skillNo, skill map key skillNo+1 and
	/// SkillFx[skillNo-1]. With no entry for the next level, the call does nothing.
	/// </summary>
	public void StableSkillUpLv(int skillNo){
		
		GameProfile _gp = StaticDataManager.getInstance().GetGameProfile();
		
		GameCharacter _gc = CasheCharacter;
		Dictionary<int,GameCombo> _Stablegc = HeroStableEqDataBase.getInstance().getStableSkillMap()[_gc.getCharacterId()][skillNo];
		
		if(_Stablegc.ContainsKey((int)(double)_gc.getSkillMap()[skillNo+1].getGameComboLevel()+1)){
			
			GameCombo gc = _Stablegc[(int)(double)_gc.getSkillMap()[skillNo+1].getGameComboLevel()+1];
			
			//計算價錢
			ObscuredDouble itemcost = FormulaUtils.Hero_NextLevelUpCostByLevel(_gc ,(int)(double)gc.getGameBaseComboEffectTime())*(double)gc.getGameComboEffectTime();
			
			// Like equipment, a purchase requires coins strictly greater than the price plus the
			// hero-level gate. The price formula matches the one skillDataInput shows.
			if(_gp.getUserCoins() >  itemcost && _gc.getLevel() >= 
			   gc.getGameBaseComboEffectTime()){
				
				playFx2 (SkillFx[skillNo-1]);
				
				// The level is incremented on the profile's hero, the profile is saved before the
				// coins, and Setup then re-renders from that hero.
				ObscuredInt _nextLv = (int)(double)_gp.getUserHeroMap()[_gc.getCharacterId()].getSkillMap()[skillNo+1].getGameComboLevel();
				_gp.getUserHeroMap()[_gc.getCharacterId()].getSkillMap()[skillNo+1].setGameComboLevel((ObscuredDouble)(int)(_nextLv+1));
				StaticDataManager.getInstance().UpdateGameProfile(_gp);
				StaticDataManager.getInstance().UpdateCoinsValue(_gp.getUserCoins() - itemcost);
				
				this.Setup(_gp.getUserHeroMap()[_gc.getCharacterId()] ,lvRecall);
			}
		}	
	}

	/// <summary>
	/// Turns on child 1 of the effect object and restarts its Animation. Any clip already playing
	/// is stopped before Play is called again.
	/// </summary>
	private void playFx2(GameObject AnimateFx){

		GameObject tempFx = AnimateFx.GetComponent<ChildRedirector>().GetObject (1);
		tempFx.SetActive (true);
		
		if(tempFx.GetComponent<Animation>().isPlaying){
			tempFx.GetComponent<Animation>().Stop();
		}
		
		tempFx.GetComponent<Animation> ().Play ();
	}

	/// <summary>
	/// Flashes the white mask held as child 2 of the chosen effect. All flashes tween on this
	/// panel's gameObject, so the cancel also stops any flash still running on another slot.
	/// </summary>
	private void playFx(GameObject AnimateFx){

		GameObject whiteMask = AnimateFx.GetComponent<ChildRedirector>().GetObject (2);
		whiteMask.SetActive (true);
		
		LeanTween.cancel(this.gameObject);

		if(AnimateFx == BowFx){
			
			
			
			// The flash fades in from 0 to 1 over 0.1s, then fades back from 1 to 0 over 0.3s
			// after a 0.15s delay. When the fade-out completes, the mask is deactivated.
			LeanTween.value(this.gameObject, SetColor_Bow, 0f, 1f, 0.1f); 
			LeanTween.value(this.gameObject, SetColor_Bow, 1f, 0f, 0.3f) 
				.setDelay(0.15f).setOnComplete(delegate { 
					whiteMask.SetActive (false);
					
				}); 

		}
		
		if(AnimateFx == ShieldFx){
			
			LeanTween.value(this.gameObject, SetColor_Shield, 0f, 1f, 0.1f); 
			LeanTween.value(this.gameObject, SetColor_Shield, 1f, 0f, 0.3f) 
				.setDelay(0.15f).setOnComplete(delegate { 
					
					whiteMask.SetActive (false);
					
				}); 
		}
		
		if(AnimateFx == JewelFx){
			
			LeanTween.value(this.gameObject, SetColor_Jewel, 0f, 1f, 0.1f); 
			LeanTween.value(this.gameObject, SetColor_Jewel, 1f, 0f, 0.3f) 
				.setDelay(0.15f).setOnComplete(delegate { 
					
					whiteMask.SetActive (false);
					
				}); 
		}
		
	}

	/// <summary>
	/// Tween callbacks look the mask up again on every call and set only its alpha, keeping it
	/// white.
	/// </summary>
	void SetColor_Bow(float alpha) { 
		GameObject whiteMask = BowFx.GetComponent<ChildRedirector> ().GetObject (2);
		whiteMask.GetComponent<Image>().color = new Color(1,1,1,alpha); 
		
	} 	
	
	void SetColor_Shield(float alpha) { 
		
		GameObject whiteMask = ShieldFx.GetComponent<ChildRedirector> ().GetObject (2);
		whiteMask.GetComponent<Image>().color = new Color(1,1,1,alpha); 
		
	} 
	
	void SetColor_Jewel(float alpha) { 
		
		GameObject whiteMask = JewelFx.GetComponent<ChildRedirector> ().GetObject (2);
		whiteMask.GetComponent<Image>().color = new Color(1,1,1,alpha); 
		
	} 
}

/*
 * Shows the detail panel for one selected drop-off tool and performs its upgrade. The panel shows
 * the tool's sprite, name and level, current and next-level power and duration, the coin and
 * diamond upgrade costs, and its storage capacity. Setup caches the list index and the tool's
 * UserSetting, then calls SetInfoBoard, which fills text slots 0–4 and ends by calling RefreshCoin
 * for slots 5–8 and the buy button. SetInfoBoard sets isfullLevel, which RefreshCoin and upLevel
 * both read, so it has to run first. upLevel checks both balances and raises the level, then
 * charges the player and refreshes this panel and the list through Setup. It then notifies several
 * other systems, recomputes a lucky-draw total and re-sets up the matching tool. upLevel_down
 * explains to the player why a disabled button does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

#pragma warning disable 0219, 0414
public class DropOffInfo : MonoBehaviour {
	/// <summary>
	/// A stored level of 51 or more counts as full: the next-level cells show "-" and the upgrade
	/// button stays disabled.
	/// </summary>
	private const int MAX_LV = 51;

	public TextInputter info_TI;
	public ChildRedirector info_DR;
	public GameObject AnimateFx;
	public DropOffController dropOffController;
	public SmallUIScript smallUIScipt;
	public GameObject timePart;
	public ToolsUserScript[] toolsUserScript;
	public SpriteChooser bomb_sc;
	public SpriteChooser gun_sc;
	public SpriteChooser money_sc;
	public SpriteChooser drink_sc;
	public SpriteChooser food_sc;
	public SpriteChooser ball_sc;
	
	private bool isCoin=true;
	/// <summary>
	/// RefreshCoin sets coinEnough and diamondEnough, and upLevel_down reads them to pick which
	/// shortage message to show.
	/// </summary>
	private bool coinEnough;
	private bool diamondEnough;
	private bool isfullLevel;
	
	private int dataIndex;
	/// <summary>
	/// Holds the shown tool's record. Its item value, truncated to int, is the current level, and
	/// its item id keys every formula call. After an upgrade it is replaced with the fresh map
	/// entry.
	/// </summary>
	private DataObject.UserSetting CasheSetting;
	
	public void Setup(int id, DataObject.UserSetting _us) {   
		dataIndex = id;
		CasheSetting = _us;

		SetInfoBoard();
	}
	
	// 設定資訊面板
	public void SetInfoBoard() 
	{
		DataObject.GameProfile GP = StaticDataManager.getInstance().GetGameProfile();
		int itemLv = 1;

		// Maps the list index to a sprite set; any index outside 0–5 keeps bomb_sc.
		var sc = bomb_sc;
		switch(dataIndex)
		{
			case 0: sc = bomb_sc; break;
			case 1: sc = gun_sc;  break;
			case 2: sc = ball_sc; break;
			case 3: sc = money_sc; break;
			case 4: sc = drink_sc; break;
			case 5: sc = food_sc; break;
		}
		
		int curEquipLv = (int)CasheSetting.getItemValue();
		int pic = picNo();
		// picNo is the key minus one, so a key of 0 or less would be negative; clamping to 0 falls
		// back to the first sprite.
		if( pic < 0) { pic = 0; }
		info_DR.GetObject(0).GetComponent<Image>().sprite = sc.GetSprite(pic);
		// itemLv is the level whose stats appear in the "next" cells. For example, level 10 gives
		// 11, while level 51 or above stays at the current level.
		if( (int)CasheSetting.getItemValue() >= MAX_LV) {
			isfullLevel = true;
			itemLv = curEquipLv;
		}else {
			isfullLevel = false;
			itemLv = curEquipLv + 1;
		}

		// Name
		if( curEquipLv > 0 )
		{
			info_TI.PutText(0, "Lv." + curEquipLv + " " + GameText.getInstance().DropOff_Name[dataIndex] );
		}
		else
		{
			info_TI.PutText(0, GameText.getInstance().DropOff_Name[dataIndex] );
		}
		// 當前威力
		if( CasheSetting.getItemId() == 702 )
		{
			info_TI.PutText(1, FormatUtils.FormatOneDecimal( FormulaUtils.Tool_GetCurrentPower(CasheSetting.getItemId(), curEquipLv) ) + "%" );
		}
		else
		{
			info_TI.PutText(1, FormatUtils.FormatOneDecimal( FormulaUtils.Tool_GetCurrentPower(CasheSetting.getItemId(), curEquipLv) ));
		}

		// 下一等威力
		if (isfullLevel) {
			info_TI.PutText(2, "-");
		} else {
			if( CasheSetting.getItemId() == 702 )
			{
				info_TI.PutText(2, FormatUtils.FormatOneDecimal(FormulaUtils.Tool_GetCurrentPower(CasheSetting.getItemId(), itemLv )) + "%");
			}
			else
			{
				info_TI.PutText(2, FormatUtils.FormatOneDecimal(FormulaUtils.Tool_GetCurrentPower(CasheSetting.getItemId(), itemLv )));
			}
			
		}

		// 持續時間
		double duration = FormulaUtils.Tool_GetCurrentTime(CasheSetting.getItemId(), curEquipLv);
		// A duration of 0 or less hides the whole time block, so slots 3 and 4 are left untouched.
		if( duration > 0 )
		{
			timePart.SetActive(true);
			info_TI.PutText(3, FormatUtils.FormatOneDecimal(duration) + "s");
			
			if (isfullLevel) {
				info_TI.PutText(4, "-");
			} else {
				info_TI.PutText(4, FormatUtils.FormatOneDecimal(FormulaUtils.Tool_GetCurrentTime(CasheSetting.getItemId(), itemLv)) + "s");
			}
		}
		else
		{
			timePart.SetActive(false);
		}

		// Buy it button
		RefreshCoin();
	}
	
	public void RefreshCoin() 
	{
		int curEquipLv = (int)CasheSetting.getItemValue();
		DataObject.GameProfile GP = StaticDataManager.getInstance().GetGameProfile();
		
		// Both costs are computed at the current level, which makes them the price of reaching the
		// next level.
		ObscuredDouble cost = FormulaUtils.Tool_GetUpgradeCost(CasheSetting.getItemId(), curEquipLv);
		ObscuredDouble diamondcost = FormulaUtils.Tool_GetUpgradeDiamond(CasheSetting.getItemId(), curEquipLv);
		isCoin = true;

		if (!isfullLevel) {
			info_DR.GetObject(3).SetActive(true);
			info_TI.PutText(5,""+ FormatUtils.FormatCostNoSign(cost) );
			// Button Text
			if( curEquipLv > 0 ) {
				info_TI.PutText(6,GameText.getInstance().BtnCommon_upgrade);
			} else {
				info_TI.PutText(6,GameText.getInstance().BtnCommon_Develop);
			}
			info_TI.PutText(7,""+ FormatUtils.FormatCostNoSign(diamondcost) );
			// With no diamond cost, the diamond part (object 4) is hidden and the coin price
			// (object 3) moves right from x 550 to x 600 to fill the gap.
			if( diamondcost <= 0 ) {
				info_DR.GetObject(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(600f, -205.9f);
				info_DR.GetObject(4).SetActive(false);
			}else {
				info_DR.GetObject(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(550f, -205.9f);
				info_DR.GetObject(4).SetActive(true);
			}

			// The button is enabled only when coins and diamonds both cover their costs. When
			// coins fall short, diamondEnough keeps its previous value, which is fine because
			// upLevel_down checks coins first.
			if (GP.getUserCoins() >= cost) {
				coinEnough = true;
				if( GP.getUserDiamond() >= diamondcost) {
					diamondEnough = true;
					info_DR.GetObject(2).GetComponent<Button>().interactable = true;
				} else {
					diamondEnough = false;
					info_DR.GetObject(2).GetComponent<Button>().interactable = false;
				}
			} else {
				coinEnough = false;
				info_DR.GetObject(2).GetComponent<Button>().interactable = false;
			}
		} else {
			info_TI.PutText(5, "-");
			info_TI.PutText(6, GameText.getInstance().Weapon_MaxLv);	// "MAX LEVEL"
			info_DR.GetObject(3).SetActive(false);
			info_DR.GetObject(4).SetActive(false);
			info_DR.GetObject(2).GetComponent<Button>().interactable = false;
		}

		// --- 輸出倉庫容量 ------------------
		int curCap = (int)GP.getUserSettingMap()[CasheSetting.getItemId()+50].getItemValue();
		int maxCap = (int)FormulaUtils.Tool_GetMaxCapacity(CasheSetting.getItemId(), CasheSetting.getItemValue());
		info_TI.PutText(8, curCap.ToString() + "/" + maxCap.ToString() );
	}
	
	private int picNo() {
		// Converts the one-based key from OnScreenBomb into a zero-based sprite index.
		return OnScreenBomb.GetKeyOfItem(CasheSetting.getItemId(), (int)CasheSetting.getItemValue()) - 1;
	}
	
	public void upLevel() {
		DataObject.GameProfile GP = StaticDataManager.getInstance().GetGameProfile();
		// Here the costs are truncated to int, whereas RefreshCoin compares the ObscuredDouble
		// values.
		int cost = (int)FormulaUtils.Tool_GetUpgradeCost(CasheSetting.getItemId(), (int)CasheSetting.getItemValue());
		int diamondcost = (int)FormulaUtils.Tool_GetUpgradeDiamond(CasheSetting.getItemId(), (int)CasheSetting.getItemValue());
		// MAX LEVEL不能再click
		if( isfullLevel )
		{
			return;
		}
		// 不是MAXLEVEL再執行
		if (GP.getUserCoins() >= cost) {
			if(GP.getUserDiamond() >= diamondcost){
				// The level is raised by one before any currency is taken; coins are deducted
				// right after, and diamonds only near the end.
				StaticDataManager.addUserSettingMapValue( CasheSetting.getItemId(), 1 );
				
				StaticDataManager.getInstance().UpdateCoinsValue(GP.getUserCoins() - cost);
				
				dropOffController.RefreshAll();
				
				dropOffController.RefreshBtn(dataIndex);

				playFx();
				// Re-running Setup with the fresh map entry makes CasheSetting hold the new level,
				// and the level-1 check below depends on that.
				Setup(dataIndex, GP.getUserSettingMap()[CasheSetting.getItemId()]);
				// Smallui的
				smallUIScipt.CheckDropOff();
				// 最強道具 到達目標檢查
				MissionBoard.GetInstance().OnUpgradeSpecialTool( CasheSetting.getItemId() );

				// On Upgrade, refresh bag capacity in smallui.
				SmallUIScript.GetInstance().ReCalculateToolCapacity();

				// 如果升級是等級1代表解鎖新道具, 要讓他顯示新通知
				if( (int)CasheSetting.getItemValue() == 1 )
				{
					SmallUIScript.GetInstance().UnlockNewItem( CasheSetting.getItemId() );
				}

				IntroManager.GetInstance().OnUpgradedSuperTool(CasheSetting.getItemId());
				
				// 暫時 作幸運抽獎 無法開啟, 如果全開過不計算以前開過了
				var newIdx = 0;
				var luckyValue=(double)0;
				if( (double)StaticDataManager.getUserSettingMapItem( 701 ).getItemValue() > 0 )
				{
					luckyValue += (double)StaticDataManager.getUserSettingMapItem( 701 ).getItemValue();
					newIdx ++;
				}
				if( (double)StaticDataManager.getUserSettingMapItem( 700 ).getItemValue() > 0 )
				{
					luckyValue += (double)StaticDataManager.getUserSettingMapItem( 700 ).getItemValue();
					newIdx ++;
				}
				if( (double)StaticDataManager.getUserSettingMapItem( 702 ).getItemValue() > 0 )
				{
					luckyValue += (double)StaticDataManager.getUserSettingMapItem( 702 ).getItemValue();
					newIdx ++;
				}
				if( (double)StaticDataManager.getUserSettingMapItem( 705 ).getItemValue() > 0 )
				{
					luckyValue += (double)StaticDataManager.getUserSettingMapItem( 705 ).getItemValue();
					newIdx ++;
				}
				if( (double)StaticDataManager.getUserSettingMapItem( 703 ).getItemValue() > 0 )
				{
					luckyValue += (double)StaticDataManager.getUserSettingMapItem( 703 ).getItemValue();
					newIdx ++;
				}
				if( (double)StaticDataManager.getUserSettingMapItem( 704 ).getItemValue() > 0 )
				{
					luckyValue += (double)StaticDataManager.getUserSettingMapItem( 704 ).getItemValue();
					newIdx ++;
				}
				GP.setUserLuckyDrawIdx( newIdx );
				// setValue
				StaticDataManager.setUserSettingMapValue(117, luckyValue);
				
				// 扣除鑽石數 userDiamond - diamondCost = 要消費的鑽石數
				if(diamondcost > 0 ){
					StaticDataManager.getInstance().UpdateDiamondValue(GP.getUserDiamond() - diamondcost);
				}

				// Toggle the item on if upgrade
				switch( CasheSetting.getItemId() )
				{
				case 700:
					toolsUserScript[0].Setup();
					break;
				case 701:
					toolsUserScript[1].Setup();
					break;
				case 705:
					toolsUserScript[2].Setup();
					break;
				case 702:
					toolsUserScript[3].Setup();
					break;
				case 703:
					toolsUserScript[4].Setup();
					break;
				case 704:
					toolsUserScript[5].Setup();
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Acts only when the upgrade button is disabled and the tool is not at full level. Coins are
	/// checked first, so lacking both currencies shows only the coin message.
	/// </summary>
	public void upLevel_down(){
		if( !info_DR.GetObject(2).GetComponent<Button>().interactable){
			if( isfullLevel )
			{
				return;
			}

			if( !coinEnough )
			{
				ShortNoticeWordManager.GetInstance().PlayTextWithPos(Input.mousePosition, GameText.getInstance().Common_Coin_Not_enough);
			}
			else if( !diamondEnough )
			{
				ShortNoticeWordManager.GetInstance().PlayTextWithPos(Input.mousePosition, GameText.getInstance().Common_Diamond_Not_enough);
			}
		}
	}
	/// <summary>
	/// Plays the unlock sound, pulses the tool icon and text items 1–4 with an elastic ease, and
	/// then fires particle children 3 and 4 of AnimateFx. Each target's running tween is cancelled
	/// before its scale is set, so quick repeated upgrades start from a known scale instead of
	/// stacking.
	/// </summary>
	private void playFx() {
		SoundFXManager.GetInstance().PlayUnlockEquip();
		
		Vector3 targetScale = new Vector3(0.5f, 0.5f, 1.0f);
		LeanTween.cancel(info_DR.GetObject(0));
		info_DR.GetObject(0).transform.localScale = Vector3.one;
		LeanTween.scale(info_DR.GetObject(0), Vector3.one, 0.5f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.cancel(info_TI.TextItems[1]);
		info_TI.TextItems[1].transform.localScale = targetScale;
		LeanTween.scale(info_TI.TextItems[1], targetScale , 0.5f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.cancel(info_TI.TextItems[2]);
		info_TI.TextItems[2].transform.localScale = targetScale;
		LeanTween.scale(info_TI.TextItems[2], targetScale, 0.5f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.cancel(info_TI.TextItems[3]);
		info_TI.TextItems[3].transform.localScale = targetScale;
		LeanTween.scale(info_TI.TextItems[3], targetScale, 0.5f).setEase(LeanTweenType.easeOutElastic);
		LeanTween.cancel(info_TI.TextItems[4]);
		info_TI.TextItems[4].transform.localScale = targetScale;
		LeanTween.scale(info_TI.TextItems[4], targetScale, 0.5f).setEase(LeanTweenType.easeOutElastic);

		GameObject objC = AnimateFx.GetComponent<ChildRedirector>().GetObject(3);
		objC.GetComponent<ParticleSystem>().Play();
		GameObject objD = AnimateFx.GetComponent<ChildRedirector>().GetObject(4);
		objD.GetComponent<ParticleSystem>().Play();
	}
	
	/// <summary>
	/// Sets the alpha of the image on AnimateFx child 2 while keeping its colour white.
	/// </summary>
	private void SetColor(float alpha) {
		GameObject objA = AnimateFx.GetComponent<ChildRedirector>().GetObject(2);
		objA.GetComponent<Image>().color = new Color(1.0f,1.0f,1.0f,alpha);
	}
}

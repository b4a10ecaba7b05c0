/*
 * Shows up to three shop entries from a list of GameWeapon records inside one scroller row, and
 * sells the chosen entry for diamonds. Setup stores the list and calls makeList, which reuses or
 * clones item objects from a template, places them side by side and fills each one through
 * makeItem with a sprite, price, name, description and an optional "free" marker. makeList names
 * each item object with its slot index, and upLevel parses the name of the object it is given back
 * into an index into the same list. That means Setup must run before upLevel. upLevel then
 * branches on the weapon id, either charging diamonds and triggering a game effect or opening the
 * diamond popup with the shortfall.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using EnhancedUI.EnhancedScroller;
using System;
using ES2Types;
using AssemblyCSharp;

/// <summary>
/// Popup shop controller
/// </summary>        
public class PopShopObject: EnhancedScrollerCellView
{
    /// <summary>
    /// Parent that each cloned item object is attached to.
    /// </summary>
    public Transform ListParent;
    /// <summary>
    /// Template cloned for each item slot; makeList activates it while cloning and deactivates it
    /// afterward, so the template itself stays hidden.
    /// </summary>
    public GameObject ItemObject_pf;
    /// <summary>
    /// Pool of cloned item objects, one per slot; it grows up to three and never shrinks, so later
    /// Setup calls reuse the same clones.
    /// </summary>
    List<GameObject> ItemList = new List<GameObject>();
    /// <summary>
    /// List given to Setup; makeItem and upLevel both look entries up in it by slot index.
    /// </summary>
    private List<GameWeapon> casheList;
    private int dataIndex;

    /// <summary>
    /// Keeps the row's anchored x and y but forces z to 0, then stores the new data and rebuilds
    /// the three slots; until this runs casheList is null and upLevel cannot resolve an index.
    /// </summary>
    public void Setup(int i, List<GameWeapon> _gc){
        Vector3 pos = this.gameObject.GetComponent<RectTransform>().anchoredPosition3D;
        this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(pos.x,pos.y,0f);
        Debug.Log(_gc.Count);
        casheList = _gc;
        dataIndex = i;
        makeList();
    }

        
    /// <summary>
    /// For slots 0 to 2, it fills a slot when the list has an entry for it and otherwise moves any
    /// existing clone away; entries past the third are never shown, and an empty list hides every
    /// clone already created.
    /// </summary>
    private void makeList(){
        
        // Instantiate copies the active state of its source, so the template is switched on first
        // to make new clones start active.
        ItemObject_pf.SetActive(true);
        // make object
        for (int i=0;i<3;i++){
            if (casheList.Count > i){
                if (ItemList.Count <= i){
                    // A clone is created only the first time a slot is needed; later rebuilds only
                    // refresh its position and contents.
                    GameObject go_temp = GameObject.Instantiate(ItemObject_pf) as GameObject;
                    // Assigning transform.parent keeps the world scale and changes the local
                    // scale, so the local scale is set back to one right after.
                    go_temp.transform.parent = ListParent;
                    go_temp.GetComponent<RectTransform>().localScale = Vector3.one;
                    ItemList.Add(go_temp);
                }
                    
                // The slot index is stored as the object name; upLevel turns this name back into
                // the list index.
                ItemList[i].name = i.ToString();
                // x = i*330 - 330 centres the three slots on the parent: slot 0 at -330, slot 1 at
                // 0, slot 2 at 330.
                ItemList[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(i*330f-330f,0f,0f); 
                
                makeItem(i,ItemList[i]);
            }else
            {
                // Empty slots are moved to x = 2000 instead of being deactivated or destroyed, and
                // a clone is only moved if it already exists.
                if (ItemList.Count > i)
                    ItemList[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(2000f,0f,0f); 
            }

        }
        
        // Hides the template again so only the clones show.
        ItemObject_pf.SetActive(false);
    }

    /// <summary>
    /// The weapon id minus one is the zero-based index into the sprite chooser and the Tool_Name
    /// and Tool_Des arrays, so id 1 uses index 0. Text slot 0 gets the price, 1 the name, 2 the
    /// description and 3 a mission number, and child object 1 is the "free" marker.
    /// </summary>
    private void makeItem(int index, GameObject target){
        DataObject.GameProfile _gameProfile = StaticDataManager.getInstance().GetGameProfile();   
        ChildRedirector cr = target.GetComponent<ChildRedirector>();
        TextInputter ti = target.GetComponent<TextInputter>();
        var find = casheList[index];
        GameObject free = cr.GetObject(1);
        // Child 0 holds the sprite chooser that shows the item icon.
        cr.GetObject(0).GetComponent<SpriteChooser>().ChangeSprite((int)find.getGameWeaponId() - 1);
        // The price shown is effect value 2, the same value upLevel charges for ids 6 to 12.
        ti.PutText(0, find.getGameWeaponEffectValue2());
        ti.PutText(1,GameText.getInstance().Tool_Name[(int)find.getGameWeaponId() - 1]);
        
        // Only one placeholder kind is replaced. If the text contains "<VALUE>", that placeholder
        // is filled with a coin amount computed from the current mission id and any "<VALUE2>" is
        // left untouched. Otherwise "<VALUE2>" becomes the literal "2".
        if (GameText.getInstance().Tool_Des[(int)find.getGameWeaponId() - 1].Contains("<VALUE>")){
            double _num = StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId();
            string temp = AssemblyCSharp.FormatUtils.FormatCostNoSign(AssemblyCSharp.FormulaUtils.GetCoinsValueForPaidBonusBox(_num));
            ti.PutText(2, GameText.getInstance().Tool_Des[(int)find.getGameWeaponId() - 1].Replace("<VALUE>",temp));
        }else if(GameText.getInstance().Tool_Des[(int)find.getGameWeaponId() - 1].Contains("<VALUE2>")){
            
            ti.PutText(2, GameText.getInstance().Tool_Des[(int)find.getGameWeaponId() - 1].Replace("<VALUE2>","2"));
        }else
        {
            ti.PutText(2, GameText.getInstance().Tool_Des[(int)find.getGameWeaponId() - 1]);
        }
            
        // The marker starts hidden, and only ids 6 to 12 can turn it back on.
        free.SetActive(false);
        if ((int)find.getGameWeaponId() >= 6 && (int)find.getGameWeaponId() <= 12) {
            
            // Id 6 always keeps the marker hidden.
            if (find.getGameWeaponId() == 6) {
                free.SetActive (false);
            } else if (find.getGameWeaponId() == 7) {
                // For ids 7 to 11, the marker shows when the current mission id is below a
                // threshold and the named settings item holds a value of 0 or less. Example for id
                // 7: mission 15 with item 701 at 0 shows it, while mission 21 or item 701 at 1
                // hides it.
                ti.PutText(3, "21");
                if (_gameProfile.getUserCurrentMissionId() < 21 && StaticDataManager.getUserSettingMapItem (701).getItemValue () <= 0) {
                    free.SetActive (true);
                } else {
                    free.SetActive (false);
                }
            } else if (find.getGameWeaponId() == 8) {
                ti.PutText(3, "36");
                if (_gameProfile.getUserCurrentMissionId()  < 36 && StaticDataManager.getUserSettingMapItem(705).getItemValue() <= 0) {
                    free.SetActive (true);
                } else {
                    free.SetActive (false);
                }
            } else if (find.getGameWeaponId() == 9) {
                // Here the text written to slot 3 is "120" while the comparison uses 100; the two
                // are separate literals.
                ti.PutText(3, "120");
                if (_gameProfile.getUserCurrentMissionId() < 100 && StaticDataManager.getUserSettingMapItem (702).getItemValue() <= 0) {
                    free.SetActive (true);
                } else {
                    free.SetActive (false);
                }
            } else if (find.getGameWeaponId() == 10) {
                ti.PutText(3, "200");
                if (_gameProfile.getUserCurrentMissionId() < 200 && StaticDataManager.getUserSettingMapItem( 703).getItemValue() <= 0) {
                    free.SetActive (true);
                } else {
                    free.SetActive (false);
                }
            } else if (find.getGameWeaponId() == 11) {
                ti.PutText(3, "250");
                if (_gameProfile.getUserCurrentMissionId() < 250 && StaticDataManager.getUserSettingMapItem( 704).getItemValue() <= 0) {
                    free.SetActive (true);
                } else {
                    free.SetActive (false);
                }
            } else if (find.getGameWeaponId() == 12) {
                ti.PutText(3, "250");
                // Each flag is true when that settings item is 0 or less.
                var temp1 = (StaticDataManager.getUserSettingMapItem(701).getItemValue() <= 0);
                var temp2 = (StaticDataManager.getUserSettingMapItem( 703).getItemValue() <= 0);
                var temp3 = (StaticDataManager.getUserSettingMapItem( 704).getItemValue() <= 0);
                var temp4 = (StaticDataManager.getUserSettingMapItem( 705).getItemValue() <= 0);
                var temp5 = (StaticDataManager.getUserSettingMapItem( 702).getItemValue() <= 0);
                // Id 12 shows the marker below mission 250 if any one of the five settings items
                // 701 to 705 is still at 0 or less.
                if (_gameProfile.getUserCurrentMissionId() < 250 && (temp1 || temp2 || temp3 || temp5 || temp4)) {
                    free.SetActive (true);
                }else
                    free.SetActive (false);
            }
        }
        
    }
	/// <summary>
	/// Resolves the entry from the object's name and branches on its weapon id. Most paid branches
	/// compare the diamond balance with a cost, store the reduced balance through
	/// UpdateDiamondValue and run an effect. When diamonds are short, they open the diamond popup
	/// with the missing amount, for example a cost of 100 with 70 diamonds calls
	/// CallPopDiamondBox(30). An id matching no branch only plays the click sound.
	/// </summary>
	public void upLevel(GameObject button) 
	{
		DataObject.GameProfile _gameProfile = StaticDataManager.getInstance().GetGameProfile();   
		bool doSave = false;
        // Convert.ToInt32 throws a FormatException if the name is not numeric, so the name set in
        // makeList must be kept.
        var gw = casheList[System.Convert.ToInt32(button.name)];
        if (gw.getGameWeaponId() == 1)
        {
            // Id 1 costs 100 diamonds, spawns a coin box and closes the shop popup.
            if (StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= 100)
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - 100);
                BigUIScript.GetInstance().UiCenter("None");
                Camera.main.GetComponent<BattleManager>().TriggerBoxComeOutWithCoins(); 
                playFx();
                SoundFXManager.GetInstance().PlayCashout();
                PopUpBoardScript.KillPopShop (); 
            }else
            {
                PopUpBoardScript.CallPopDiamondBox(100 - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 2)
        {
            // Id 2 costs 50 diamonds and kills the current enemy at once.
            if (StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= 50)
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - 50);
                BigUIScript.GetInstance().UiCenter("None");
                Camera.main.GetComponent<BattleManager>().KillCurrentEnemyNow(); 
                playFx();
                SoundFXManager.GetInstance().PlayCashout();

                PopUpBoardScript.KillPopShop (); 
            }else
            {
                PopUpBoardScript.CallPopDiamondBox(50 - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 3)
        {
            // Id 3 is given without charge when the current mission is of the launchRichCoin type,
            // equals IntroManager.minMissionShopTab and the user's special value is below 2. The
            // mission board and intro manager are told about the purchase, and the shop data is
            // refreshed.
            if ((int)MissionBoard.GetInstance().GetCurrentMissionType() == (int)MissionBoard.eMissionType.launchRichCoin && 
                StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId() == IntroManager.minMissionShopTab &&
                StaticDataManager.getInstance().GetGameProfile().getUserSpecial() < 2)
            {
                MissionBoard.GetInstance().OnPurchaseRichCoin (false);

                IntroManager.GetInstance().OnClickPurchaseRichCoin();
                BigUIScript.GetInstance().UiCenter("None");
                Camera.main.GetComponent<BattleManager>().TriggerAutoTap(5); 
                ShopControllerScript.GetInstance().RefreshData();
                SoundFXManager.GetInstance().PlayCashout();
                PopUpBoardScript.KillPopShop (); 
            }else if (StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= 30)
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - 30);
                BigUIScript.GetInstance().UiCenter("None");
                Camera.main.GetComponent<BattleManager>().TriggerAutoTap(5); 
                playFx();
                SoundFXManager.GetInstance().PlayCashout();
				BattleManager.GetInstance().GetMainHero().TriggerComboEffect();
				PopUpBoardScript.KillPopShop (); 

            }else
            {
                PopUpBoardScript.CallPopDiamondBox(30 - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 4)
        {
            if (StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= 40)
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - 40);
                BigUIScript.GetInstance().UiCenter("None");
                Camera.main.GetComponent<BattleManager>().TriggerAutoTap(8); 
				playFx();
				SoundFXManager.GetInstance().PlayCashout();
				BattleManager.GetInstance().GetMainHero().TriggerComboEffect();
				PopUpBoardScript.KillPopShop (); 

				  
            }else
            {
                PopUpBoardScript.CallPopDiamondBox(40 - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 5)
        {
            if (StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= 60)
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - 60);
                BigUIScript.GetInstance().UiCenter("None");
                Camera.main.GetComponent<BattleManager>().TriggerAutoTap(15); 
				playFx();
				SoundFXManager.GetInstance().PlayCashout();
				BattleManager.GetInstance().GetMainHero().TriggerComboEffect();
				PopUpBoardScript.KillPopShop (); 

            }else
            {
                PopUpBoardScript.CallPopDiamondBox(60 - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 6)
        {
            // Ids 6 to 11 charge effect value 2 and add 2 to one settings entry each: 6 to 750, 7
            // to 751, 8 to 755, 9 to 752, 10 to 753 and 11 to 754. These branches leave the shop
            // popup open.
            if(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= gw.getGameWeaponEffectValue2())
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - gw.getGameWeaponEffectValue2());
                // The profile is written back and saved at once, so the added count survives even
                // if the game closes straight after.
                _gameProfile.getUserSettingMap()[750].setItemValue(_gameProfile.getUserSettingMap()[750].getItemValue() + 2);
                StaticDataManager.getInstance().UpdateGameProfile(_gameProfile);
                SaveDataManager.SaveGame_Now();
                // Tells the matching ToolsUser child to refresh. Child index 0 to 5 follows weapon
                // ids 6 to 11 in order.
                GameObject.Find("ToolsUser").GetComponent<ChildRedirector>().GetObject(0).GetComponent<ToolsUserScript>().GetNew(0);  
                playFx();
				SoundFXManager.GetInstance().PlayCashout();

            }else
            {
                // Both values are cast to int before subtracting, so the shortfall given to the
                // popup is a whole number.
                PopUpBoardScript.CallPopDiamondBox((int)gw.getGameWeaponEffectValue2() - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 7)
        {
            if(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= gw.getGameWeaponEffectValue2())
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - gw.getGameWeaponEffectValue2());
                _gameProfile.getUserSettingMap()[751].setItemValue(_gameProfile.getUserSettingMap()[751].getItemValue() + 2);
                StaticDataManager.getInstance().UpdateGameProfile(_gameProfile);
                SaveDataManager.SaveGame_Now();
                GameObject.Find("ToolsUser").GetComponent<ChildRedirector>().GetObject(1).GetComponent<ToolsUserScript>().GetNew(0);  
                playFx();
				SoundFXManager.GetInstance().PlayCashout();

            }else
            {
                PopUpBoardScript.CallPopDiamondBox((int)gw.getGameWeaponEffectValue2() - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 8)
        {
            if(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= gw.getGameWeaponEffectValue2())
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - gw.getGameWeaponEffectValue2());
                _gameProfile.getUserSettingMap()[755].setItemValue(_gameProfile.getUserSettingMap()[755].getItemValue() + 2);
                StaticDataManager.getInstance().UpdateGameProfile(_gameProfile);
                SaveDataManager.SaveGame_Now();
                GameObject.Find("ToolsUser").GetComponent<ChildRedirector>().GetObject(2).GetComponent<ToolsUserScript>().GetNew(0);  
                playFx();
				SoundFXManager.GetInstance().PlayCashout();

            }else
            {
                PopUpBoardScript.CallPopDiamondBox((int)gw.getGameWeaponEffectValue2() - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 9)
        {
            if(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= gw.getGameWeaponEffectValue2())
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - gw.getGameWeaponEffectValue2());
                _gameProfile.getUserSettingMap()[752].setItemValue(_gameProfile.getUserSettingMap()[752].getItemValue() + 2);
				StaticDataManager.getInstance().UpdateGameProfile(_gameProfile);
                SaveDataManager.SaveGame_Now();
                GameObject.Find("ToolsUser").GetComponent<ChildRedirector>().GetObject(3).GetComponent<ToolsUserScript>().GetNew(0);  
                playFx();
				SoundFXManager.GetInstance().PlayCashout();

            }else
            {
                PopUpBoardScript.CallPopDiamondBox((int)gw.getGameWeaponEffectValue2() - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 10)
        {
            if(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= gw.getGameWeaponEffectValue2())
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - gw.getGameWeaponEffectValue2());
                _gameProfile.getUserSettingMap()[753].setItemValue(_gameProfile.getUserSettingMap()[753].getItemValue() + 2);
				StaticDataManager.getInstance().UpdateGameProfile(_gameProfile);
                SaveDataManager.SaveGame_Now();
                GameObject.Find("ToolsUser").GetComponent<ChildRedirector>().GetObject(4).GetComponent<ToolsUserScript>().GetNew(0);  
                playFx();
				SoundFXManager.GetInstance().PlayCashout();

            }else
            {
                PopUpBoardScript.CallPopDiamondBox((int)gw.getGameWeaponEffectValue2() - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 11)
        {
            if(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= gw.getGameWeaponEffectValue2())
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - gw.getGameWeaponEffectValue2());
                _gameProfile.getUserSettingMap()[754].setItemValue(_gameProfile.getUserSettingMap()[754].getItemValue() + 2);
                StaticDataManager.getInstance().UpdateGameProfile(_gameProfile);
                SaveDataManager.SaveGame_Now();
                GameObject.Find("ToolsUser").GetComponent<ChildRedirector>().GetObject(5).GetComponent<ToolsUserScript>().GetNew(0);  
                playFx();
				SoundFXManager.GetInstance().PlayCashout();

            }else
            {
                PopUpBoardScript.CallPopDiamondBox((int)gw.getGameWeaponEffectValue2() - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }
        else if (gw.getGameWeaponId() == 12)
        {
            if(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= gw.getGameWeaponEffectValue2())
            {
                StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - gw.getGameWeaponEffectValue2());
                // Id 12 adds 2 to all six entries used by ids 6 to 11, giving the same result as
                // buying each of them once, but for a single price.
                _gameProfile.getUserSettingMap()[750].setItemValue(_gameProfile.getUserSettingMap()[750].getItemValue() + 2);
                _gameProfile.getUserSettingMap()[751].setItemValue(_gameProfile.getUserSettingMap()[751].getItemValue() + 2);
                _gameProfile.getUserSettingMap()[753].setItemValue(_gameProfile.getUserSettingMap()[753].getItemValue() + 2);
                _gameProfile.getUserSettingMap()[752].setItemValue(_gameProfile.getUserSettingMap()[752].getItemValue() + 2);
                _gameProfile.getUserSettingMap()[755].setItemValue(_gameProfile.getUserSettingMap()[755].getItemValue() + 2);
                _gameProfile.getUserSettingMap()[754].setItemValue(_gameProfile.getUserSettingMap()[754].getItemValue() + 2);
                StaticDataManager.getInstance().UpdateGameProfile(_gameProfile);
                SaveDataManager.SaveGame_Now();
				ChildRedirector cr = GameObject.Find("ToolsUser").GetComponent<ChildRedirector>();
				// Refreshes all six ToolsUser children, indices 0 to 5, since every count changed.
				for (int i=0;i<6;i++) 
					cr.GetObject(i).GetComponent<ToolsUserScript>().GetNew(0);  
                playFx();
                SoundFXManager.GetInstance().PlayCashout();

            }else
            {
                PopUpBoardScript.CallPopDiamondBox((int)gw.getGameWeaponEffectValue2() - (int)StaticDataManager.getInstance().GetGameProfile().getUserDiamond());
            }
        }else if (gw.getGameWeaponId() == 13) 
		{
			// Id 13 only asks for confirmation when the balance is at least 150; below that
			// nothing opens and only the click sound plays.
			if(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() >= 150)
			{
				// Everything in this callback runs only when the yes choice is picked. The balance
				// is read again at that time for the 150 deduction.
				PopUpBoardScript.CallYesNoBox(string.Empty, GameText.getInstance().langMap [4050037], () => {PopUpBoardScript.KillNoticeBox();
					DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
					// Switches hero entry 1 between element types 0 and 1; any value other than 0
					// becomes 0.
					if (profile.getMainHeroMap()[1].getElementType() == 0) {
						profile.getMainHeroMap()[1].setElementType(1);
					} else {
						profile.getMainHeroMap()[1].setElementType(0);
					}
					StaticDataManager.getInstance().UpdateDiamondValue(StaticDataManager.getInstance().GetGameProfile().getUserDiamond() - 150);
					// Saves before the follow-up box, so the switch and the deduction are stored
					// whichever choice the player makes next.
					SaveDataManager.SaveGame_Now();
					// After a 0.2 second delay, a two-choice box opens. One choice quits the
					// application and the other just closes the box.
					StaticHelper.DispatchAfter(this, delegate {
						PopUpBoardScript.CallTwoWordBox(string.Empty, GameText.getInstance().langMap [4050034], () => {
							Application.Quit();	
						}, GameText.getInstance().langMap [4050035], () => {PopUpBoardScript.KillNoticeBox();
						}, GameText.getInstance().langMap [4050036]);	
					}, 0.2f);}, () => {PopUpBoardScript.KillNoticeBox();
				});
			}
		}
        // Runs after every branch, including those that closed the shop or opened another popup.
        SoundFXManager.GetInstance().PlayMenuClick();
	}
    /// <summary>
    /// The body is empty, so every playFx call in upLevel has no effect.
    /// </summary>
    private void playFx(){
       
    }
}

/*
 * Drives one reusable cell of a scrolling shop list that shows either a tool entry or a character
 * entry and acts on its buy button. A caller picks one of the two Setup overloads. That overload
 * clears the other cached entry, records objectType (1 for tools, 2 for characters) and fills the
 * labels through dataInput. Later, upLevel branches on the same objectType and cached entry either
 * to spend diamonds or to hand off to an in-app purchase manager. Prices, lock masks and the
 * free-first-time offer are all read from the game profile that StaticDataManager holds, and
 * RefreshData re-runs the tool fill against it. OnDrag and upLevel_down pass finger drags on the
 * cell through to the parent ScrollRect as velocity.
 */
using UnityEngine;
using DataObject;
using AssemblyCSharp;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// The scroller reuses cell instances, so each dataInput sets every label, mask and button state
/// itself rather than relying on what a previous entry left behind.
/// </summary>
public class ShopObjectScript : EnhancedScrollerCellView {

	public Image SkillIcon;
	/// <summary>
	/// Label slots are addressed by index: 0 holds the name, 2 the price, 4 the description, 6 the
	/// offer or recovery text, 7 a bonus percent and 8 the mission number shown with the lock mask.
	/// Slots 1, 3 and 5 are cleared.
	/// </summary>
	public TextInputter TI;
	public GameObject Diamond;
	public GameObject levelUp_btn;
	public GameObject controller;
	public GameObject AnimateFx;
	public GameObject DiscountLabel;
	public GameObject DarkMask;
	public smallIconSprite sis;

	/// <summary>
	/// After a Setup call only one of these two caches is non-null, and upLevel dereferences the
	/// one that matches objectType.
	/// </summary>
	GameWeapon casheGameWeapon;
	GameCharacter casheGameCharacter;
	/// <summary>
	/// Assigned only through SetInAppManager and used only for the character-8 recovery tap. Other
	/// character purchases go through the InAppPurchaseManager component on controller instead.
	/// </summary>
	InAppPurchaseManager inAppManager;

	/// <summary>
	/// Row index in the list. It is used as the sprite index for character cells only.
	/// </summary>
	int dataIndex;
	/// <summary>
	/// 1 means tool and 2 means character. It stays 0 until the first Setup call, and while it is 0
	/// upLevel does nothing.
	/// </summary>
	int objectType;
	/// <summary>
	/// True until the first OnDrag after a press. upLevel_down sets it back so that the next
	/// gesture starts again.
	/// </summary>
	bool firstFrame = true;

	public GameObject ObjectList;
	/// <summary>
	/// Mouse position seen by the previous OnDrag call, used to compute the per-call vertical
	/// delta.
	/// </summary>
	Vector3 lastPos;


	RectTransform Container_T;

	void Start(){
		// Requires ObjectList to have a direct child named Container with a RectTransform.
		// Otherwise Find returns null and the GetComponent call throws.
		Container_T = ObjectList.transform.Find("Container").GetComponent<RectTransform>();
	}

	#region data

	/// <summary>
	/// Clears the character cache, so RefreshData and upLevel see only this weapon.
	/// </summary>
	public void Setup(int i, GameWeapon _gw){
		casheGameCharacter = null;
		objectType = 1;
		dataIndex = i;
		casheGameWeapon = _gw;
		dataInput(_gw);
	}

	/// <summary>
	/// With casheGameWeapon nulled, a later RefreshData on this cell does nothing.
	/// </summary>
	public void Setup(int i, GameCharacter _gc){
		casheGameWeapon = null;
		objectType = 2;
		casheGameCharacter = _gc;
        dataIndex = i;
        dataInput(_gc);
	}

	/// <summary>
	/// Must be called before upLevel handles character id 8, because that branch calls through this
	/// field.
	/// </summary>
	public void SetInAppManager(InAppPurchaseManager set){
        inAppManager = set;
    }

    /// <summary>
    /// Tool ids are 1-based while the name, description and sprite tables are 0-based, hence the
    /// repeated "- 1". For example, tool 3 reads Tool_Name[2] and sprite 2.
    /// </summary>
    void dataInput(GameWeapon _gw){
		GameProfile gp = StaticDataManager.getInstance ().GetGameProfile();

		// Keeps x and y but resets the local z offset to 0.
		Vector3 tmpObj5vec3Pos = gameObject.GetComponent<RectTransform> ().anchoredPosition3D;
		gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3(tmpObj5vec3Pos.x, tmpObj5vec3Pos.y, 0);

		SkillIcon.sprite = sis.GetSprite(_gw.getGameWeaponId() - 1);
		TI.PutText (0, GameText.getInstance ().Tool_Name [(int)_gw.getGameWeaponId() - 1]);
		TI.PutText (1, string.Empty);
		TI.PutText (6, string.Empty);
		TI.TextItems [2].SetActive (true);
		Diamond.SetActive (true);

		string tmpValue2 = string.Empty;
		// The price comes from one of two values. If EffectValue is positive it is shown without
		// the diamond icon; otherwise EffectValue2 is shown with it. For example, EffectValue 0
		// and EffectValue2 30 shows "30" next to a diamond.
		if (_gw.getGameWeaponEffectValue () > 0) {
			tmpValue2 = _gw.getGameWeaponEffectValue ().ToString ();
			Diamond.SetActive (false);
		} else {
			tmpValue2 = _gw.getGameWeaponEffectValue2().ToString ();
			Diamond.SetActive (true);
		}

		TI.PutText (2, tmpValue2);
		TI.PutText (3, string.Empty);
		// Placeholders are tried in order. <VALUE> becomes a coin amount from the current mission
		// id, and <VALUE2> becomes the literal "2". A text containing both gets only <VALUE>
		// replaced.
		if (GameText.getInstance().Tool_Des[(int)_gw.getGameWeaponId() - 1].Contains("<VALUE>"))
		{
			double tmpValue = (double)StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId();
			string tmpCoinText = FormatUtils.FormatCostNoSign(FormulaUtils.GetCoinsValueForPaidBonusBox(tmpValue));
			TI.PutText (4, GameText.getInstance().Tool_Des[(int)_gw.getGameWeaponId() - 1].Replace("<VALUE>", tmpCoinText));
		}else if (GameText.getInstance().Tool_Des[(int)_gw.getGameWeaponId() - 1].Contains("<VALUE2>"))
		{
			
			TI.PutText (4, GameText.getInstance().Tool_Des[(int)_gw.getGameWeaponId() - 1].Replace("<VALUE2>", "2"));
		}
		else
		{
			TI.PutText (4, GameText.getInstance().Tool_Des [(int)_gw.getGameWeaponId() - 1]);
		}
		TI.PutText (5, string.Empty);

		// Re-enabled on every fill because a recycled cell may carry a disabled button from
		// elsewhere.
		levelUp_btn.GetComponent<Button> ().interactable = true;

		if (_gw.getGameWeaponEffectValue2 () <= StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond ()) {
			levelUp_btn.GetComponent<SpriteChooser>().ChangeSprite(0);
		} else {
			levelUp_btn.GetComponent<SpriteChooser>().ChangeSprite(0);
		}

		// The "free for first time" offer for tool 3 needs four things at once: the entry is a
		// weapon, it is tool 3, the current mission is the shop tutorial's, and the player is exactly
		// on IntroManager.minMissionShopTab with a special count below 2. The same test appears in
		// upLevel, so the price shown and the price charged always agree. If you change one,
		// change the other.
		if (objectType == 1 && this.casheGameWeapon.getGameWeaponId() == 3
			&& MissionBoard.GetInstance().GetCurrentMissionType() == Constants.MissionType.BOSS
			&& StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId() == IntroManager.minMissionShopTab
			&& StaticDataManager.getInstance().GetGameProfile().getUserSpecial() < 2)
		{
			TI.PutText (6, GameText.getInstance().Mission_FreeForFirstTime);
			TI.TextItems [2].SetActive (false);
			Diamond.SetActive (false);
			levelUp_btn.GetComponent<SpriteChooser>().ChangeSprite(0);
			levelUp_btn.GetComponent<Button> ().interactable = true;
			TI.PutText (2, "0");
		}

		// Only ids 6 to 12 can be masked, and id 6 never is. Ids 7 to 11 are masked while the
		// current mission is below a threshold and one matching setting item is at or below 0. For
		// example, tool 8 at mission 30 with item 705 at 0 is masked, and at mission 36 it is not.
		if (_gw.getGameWeaponId() >= 6 && _gw.getGameWeaponId() <= 12)
		{
			if (_gw.getGameWeaponId () == 6) {
				DarkMask.SetActive (false);
			} else if (_gw.getGameWeaponId () == 7) {
				// Slot 8 gets the mission number text for each locked tool, written even when the
				// mask ends up hidden.
				TI.PutText (8, "21");
				if ((double)gp.getUserCurrentMissionId () < 21 && (double)StaticDataManager.getUserSettingMapItem (701).getItemValue () <= 0) {
					DarkMask.SetActive (true);
				} else {
					DarkMask.SetActive (false);
				}
			} else if (_gw.getGameWeaponId () == 8) {
				TI.PutText (8, "36");
				if ((double)gp.getUserCurrentMissionId () < 36 && (double)StaticDataManager.getUserSettingMapItem (705).getItemValue () <= 0) {
					DarkMask.SetActive (true);
				} else {
					DarkMask.SetActive (false);
				}
			} else if (_gw.getGameWeaponId () == 9) {
				TI.PutText (8, "120");
				if ((double)gp.getUserCurrentMissionId () < 100 && (double)StaticDataManager.getUserSettingMapItem (702).getItemValue () <= 0) {
					DarkMask.SetActive (true);
				} else {
					DarkMask.SetActive (false);
				}
			} else if (_gw.getGameWeaponId () == 10) {
				TI.PutText (8, "200");
				if ((double)gp.getUserCurrentMissionId () < 200 && (double)StaticDataManager.getUserSettingMapItem (703).getItemValue () <= 0) {
					DarkMask.SetActive (true);
				} else {
					DarkMask.SetActive (false);
				}
			} else if (_gw.getGameWeaponId () == 11) {
				TI.PutText (8, "250");
				if ((double)gp.getUserCurrentMissionId () < 250 && (double)StaticDataManager.getUserSettingMapItem (704).getItemValue () <= 0) {
					DarkMask.SetActive (true);
				} else {
					DarkMask.SetActive (false);
				}
			} else if (_gw.getGameWeaponId () == 12) {
				TI.PutText (8, "250");
				// Tool 12 depends on all five items checked by tools 7 to 11. It stays masked
				// below mission 250 while any one of them is at or below 0, so mission 300 always
				// unmasks it.
				bool unlock1 = StaticDataManager.getUserSettingMapItem (701).getItemValue () <= 0;
				bool unlock2 = StaticDataManager.getUserSettingMapItem (703).getItemValue () <= 0;
				bool unlock3 = StaticDataManager.getUserSettingMapItem (704).getItemValue () <= 0;
				bool unlock4 = StaticDataManager.getUserSettingMapItem (705).getItemValue () <= 0;
				bool unlock5 = StaticDataManager.getUserSettingMapItem (702).getItemValue () <= 0;
				if ((double)gp.getUserCurrentMissionId () < 250 && (unlock1 || unlock2 || unlock3 || unlock4 || unlock5))
				{
					DarkMask.SetActive (true);
				}else{
					DarkMask.SetActive (false);
				}
			}
		} else {
			DarkMask.SetActive (false);
		}

		// The discount label is shown only by character cells.
		DiscountLabel.SetActive (false);
	}

    /// <summary>
    /// The character fill uses dataIndex, not the character id, for the sprite. Character id 8 is
    /// laid out as a recovery entry with empty price and description, the Common_Recovery text and
    /// button sprite 2. Every other character shows a US$ price and its attack value as a percent
    /// bonus. For example, attack 20 shows "+20%" in slot 7.
    /// </summary>
    void dataInput(GameCharacter _gc){

		Vector3 tmpObj5vec3Pos = gameObject.GetComponent<RectTransform> ().anchoredPosition3D;
		gameObject.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3(tmpObj5vec3Pos.x, tmpObj5vec3Pos.y, 0);

		SkillIcon.sprite = sis.GetSprite(dataIndex);
		TI.PutText (0, _gc.getCharacterDisplayName());
		TI.PutText (1, string.Empty);
		TI.TextItems [2].SetActive (true);

		if (_gc.getCharacterId () != 8) {
			TI.PutText (2, "US$" + _gc.getBaseCost() );
			TI.PutText (4, GameText.getInstance().Diamond_extraBouns + " " + _gc.getAttack() + "%");
			levelUp_btn.GetComponent<SpriteChooser>().ChangeSprite(0);
			DiscountLabel.SetActive (true);
			TI.PutText (6, string.Empty);
			TI.PutText (7, "+" + _gc.getAttack() + "%");
		} else {
			TI.PutText (2, string.Empty);
			TI.PutText (4, string.Empty);
			TI.PutText (5, string.Empty);
			TI.PutText (6, GameText.getInstance().Common_Recovery);
			levelUp_btn.GetComponent<SpriteChooser>().ChangeSprite(2);
			DiscountLabel.SetActive (false);
		}
		// These resets apply to both layouts because the cell may previously have held a tool with
		// a diamond icon or a lock mask.
		TI.PutText (3, string.Empty);

		levelUp_btn.GetComponent<Button> ().interactable = true;
		Diamond.SetActive (false);
		DarkMask.SetActive (false);
    }

	#endregion

	#region upLevel
	/// <summary>
	/// Tools 1 to 5 charge fixed diamonds (100, 50, 30, 40 and 60) and trigger a battle effect at
	/// once. Tools 6 to 12 charge EffectValue2, add 2 to setting map entries, save, and refresh the
	/// ToolsUser children. Tool 13 asks for confirmation at 150 diamonds. A short balance opens the
	/// diamond box with the shortfall instead. For example, tool 2 with 35 diamonds asks for 15.
	/// </summary>
	public void upLevel(){

		// Fetched once and written back for tools 6 to 12 after their setting map changes.
		GameProfile tmpGameProfile = StaticDataManager.getInstance ().GetGameProfile();
		if (objectType == 1) {
			if (casheGameWeapon.getGameWeaponId() == 1) {
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= 100) {
					// The price is cast to ObscuredDouble so the subtraction stays in the
					// profile's diamond type before UpdateDiamondValue stores it.
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)100);
					BigUIScript.GetInstance().UiCenter("None");
					Camera.main.GetComponent<BattleManager> ().TriggerBoxComeOutWithCoins ();
					this.playFx ();
					SoundFXManager.GetInstance().PlayCashout();
				} else {
					// The balance is truncated to int before the shortfall is computed. For
					// example, 35.7 diamonds gives 100 - 35 = 65.
					PopUpBoardScript.CallPopDiamondBox (100 - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond ());
				}
			} else if (casheGameWeapon.getGameWeaponId() == 2) {
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= 50) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)50);
					BigUIScript.GetInstance().UiCenter("None");
					Camera.main.GetComponent<BattleManager> ().KillCurrentEnemyNow ();
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
				} else {
					PopUpBoardScript.CallPopDiamondBox (50 - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond ());
				}
			} else if (casheGameWeapon.getGameWeaponId() == 3) {
				// This repeats the free-offer test in dataInput. On this path no diamonds are
				// deducted and playFx and the combo effect are not run, and the whole shop is
				// refreshed instead of this cell alone.
				if (MissionBoard.GetInstance().GetCurrentMissionType() == Constants.MissionType.BOSS
					&& StaticDataManager.getInstance().GetGameProfile().getUserCurrentMissionId() == IntroManager.minMissionShopTab
					&& StaticDataManager.getInstance().GetGameProfile().getUserSpecial() < 2) {
					MissionBoard.GetInstance ().OnPurchaseRichCoin(false);
					IntroManager.GetInstance ().OnClickPurchaseRichCoin ();
					BigUIScript.GetInstance().UiCenter("None");
					Camera.main.GetComponent<BattleManager> ().TriggerAutoTap (5);
					ShopControllerScript.GetInstance ().RefreshData ();
					SoundFXManager.GetInstance().PlayCashout();
				} else if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= 30) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)30);
					BigUIScript.GetInstance().UiCenter("None");
					Camera.main.GetComponent<BattleManager> ().TriggerAutoTap (5);
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
					BattleManager.GetInstance().GetMainHero().TriggerComboEffect();
					
				} else {
					PopUpBoardScript.CallPopDiamondBox (30 - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () );
				}
			} else if (casheGameWeapon.getGameWeaponId() == 4) {
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= 40) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)40);
					BigUIScript.GetInstance().UiCenter("None");
					Camera.main.GetComponent<BattleManager> ().TriggerAutoTap (8);
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
					BattleManager.GetInstance().GetMainHero().TriggerComboEffect();
				} else {
					PopUpBoardScript.CallPopDiamondBox (40 - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () );
				}
			} else if (casheGameWeapon.getGameWeaponId() == 5) {
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= 60) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)60);
					BigUIScript.GetInstance().UiCenter("None");
					Camera.main.GetComponent<BattleManager> ().TriggerAutoTap (15);
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
					BattleManager.GetInstance().GetMainHero().TriggerComboEffect();
				} else {
					PopUpBoardScript.CallPopDiamondBox (60 - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () );
				}
			} else if (casheGameWeapon.getGameWeaponId() == 6) {
				// Tools 6 to 12 compare against EffectValue2, the same value dataInput shows as
				// the diamond price when EffectValue is 0.
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= casheGameWeapon.getGameWeaponEffectValue2 ()) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)casheGameWeapon.getGameWeaponEffectValue2 ());
					// The increment goes into the profile and is pushed back through
					// UpdateGameProfile before SaveGame_Now, so the save comes after both the
					// diamond deduction and the new count.
					tmpGameProfile .getUserSettingMap () [750].setItemValue (
						tmpGameProfile .getUserSettingMap () [750].getItemValue () + (ObscuredDouble)2.0);
					StaticDataManager.getInstance ().UpdateGameProfile (tmpGameProfile);

					SaveDataManager.SaveGame_Now ();
					// The ToolsUser child index is the tool id minus 6 (tool 6 is child 0 and tool
					// 11 is child 5). The setting keys are not in that order: tool 8 uses 755
					// while tools 9 to 11 use 752 to 754.
					GameObject.Find ("ToolsUser").GetComponent<ChildRedirector> ().GetObject (0).GetComponent<ToolsUserScript> ().GetNew (0);
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
				} else {
					PopUpBoardScript.CallPopDiamondBox ((int)casheGameWeapon.getGameWeaponEffectValue2 () - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () );
				}
			} else if (casheGameWeapon.getGameWeaponId() == 7) {
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= casheGameWeapon.getGameWeaponEffectValue2 ()) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)casheGameWeapon.getGameWeaponEffectValue2 ());
					tmpGameProfile .getUserSettingMap () [751].setItemValue (
						tmpGameProfile .getUserSettingMap () [751].getItemValue () + (ObscuredDouble)2.0);
					StaticDataManager.getInstance ().UpdateGameProfile (tmpGameProfile);

					SaveDataManager.SaveGame_Now ();
					GameObject.Find ("ToolsUser").GetComponent<ChildRedirector> ().GetObject (1).GetComponent<ToolsUserScript> ().GetNew (0);
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
				} else {
					PopUpBoardScript.CallPopDiamondBox ((int)casheGameWeapon.getGameWeaponEffectValue2 () - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () );
				}
			} else if (casheGameWeapon.getGameWeaponId() == 8) {
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= casheGameWeapon.getGameWeaponEffectValue2 ()) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)casheGameWeapon.getGameWeaponEffectValue2 ());
					// Tool 8 writes key 755, not 752, matching the key its child 2 refresh pairs
					// with.
					tmpGameProfile .getUserSettingMap () [755].setItemValue (
						tmpGameProfile.getUserSettingMap () [755].getItemValue () + (ObscuredDouble)2.0);
					StaticDataManager.getInstance ().UpdateGameProfile (tmpGameProfile);

					SaveDataManager.SaveGame_Now ();
					GameObject.Find ("ToolsUser").GetComponent<ChildRedirector> ().GetObject (2).GetComponent<ToolsUserScript> ().GetNew (0);
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
				} else {
					PopUpBoardScript.CallPopDiamondBox ((int)casheGameWeapon.getGameWeaponEffectValue2 () - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () );
				}
			} else if (casheGameWeapon.getGameWeaponId() == 9) {
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= casheGameWeapon.getGameWeaponEffectValue2 ()) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)casheGameWeapon.getGameWeaponEffectValue2 ());
					tmpGameProfile .getUserSettingMap () [752].setItemValue (
						tmpGameProfile .getUserSettingMap () [752].getItemValue () + (ObscuredDouble)2.0);
					StaticDataManager.getInstance ().UpdateGameProfile (tmpGameProfile);

					SaveDataManager.SaveGame_Now ();
					GameObject.Find ("ToolsUser").GetComponent<ChildRedirector> ().GetObject (3).GetComponent<ToolsUserScript> ().GetNew (0);
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
				} else {
					PopUpBoardScript.CallPopDiamondBox ((int)casheGameWeapon.getGameWeaponEffectValue2 () - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () );
				}
			} else if (casheGameWeapon.getGameWeaponId() == 10) {
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= casheGameWeapon.getGameWeaponEffectValue2 ()) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)casheGameWeapon.getGameWeaponEffectValue2 ());
					tmpGameProfile .getUserSettingMap () [753].setItemValue (
						tmpGameProfile .getUserSettingMap () [753].getItemValue () + (ObscuredDouble)2.0);
					StaticDataManager.getInstance ().UpdateGameProfile (tmpGameProfile);

					SaveDataManager.SaveGame_Now ();
					GameObject.Find ("ToolsUser").GetComponent<ChildRedirector> ().GetObject (4).GetComponent<ToolsUserScript> ().GetNew (0);
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
				} else {
					PopUpBoardScript.CallPopDiamondBox ((int)casheGameWeapon.getGameWeaponEffectValue2 () - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () );
				}
			} else if (casheGameWeapon.getGameWeaponId() == 11) {
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= casheGameWeapon.getGameWeaponEffectValue2 ()) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)casheGameWeapon.getGameWeaponEffectValue2 ());
					tmpGameProfile .getUserSettingMap () [754].setItemValue (
						tmpGameProfile .getUserSettingMap () [754].getItemValue () + (ObscuredDouble)2.0);
					StaticDataManager.getInstance ().UpdateGameProfile (tmpGameProfile);

					SaveDataManager.SaveGame_Now ();
					GameObject.Find ("ToolsUser").GetComponent<ChildRedirector> ().GetObject (5).GetComponent<ToolsUserScript> ().GetNew (0);
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
				} else {
					PopUpBoardScript.CallPopDiamondBox ( (int)casheGameWeapon.getGameWeaponEffectValue2 () - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () );
				}
			} else if (casheGameWeapon.getGameWeaponId() == 12) {
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= casheGameWeapon.getGameWeaponEffectValue2 ()) {
					StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)casheGameWeapon.getGameWeaponEffectValue2 ());
					// Tool 12 adds 2 to all six keys used by tools 6 to 11, in one profile update
					// and one save.
					tmpGameProfile .getUserSettingMap () [750].setItemValue (
						tmpGameProfile .getUserSettingMap () [750].getItemValue () + (ObscuredDouble)2.0);
					tmpGameProfile .getUserSettingMap () [751].setItemValue (
						tmpGameProfile .getUserSettingMap () [751].getItemValue () + (ObscuredDouble)2.0);
					tmpGameProfile .getUserSettingMap () [753].setItemValue (
						tmpGameProfile .getUserSettingMap () [753].getItemValue () + (ObscuredDouble)2.0);
					tmpGameProfile .getUserSettingMap () [752].setItemValue (
						tmpGameProfile .getUserSettingMap () [752].getItemValue () + (ObscuredDouble)2.0);
					tmpGameProfile .getUserSettingMap () [755].setItemValue (
						tmpGameProfile .getUserSettingMap () [755].getItemValue () + (ObscuredDouble)2.0);
					tmpGameProfile .getUserSettingMap () [754].setItemValue (
						tmpGameProfile .getUserSettingMap () [754].getItemValue () + (ObscuredDouble)2.0);
					StaticDataManager.getInstance ().UpdateGameProfile (tmpGameProfile);

					SaveDataManager.SaveGame_Now ();
					ChildRedirector tmpChildCON = GameObject.Find ("ToolsUser").GetComponent<ChildRedirector> ();
					// Six children, indexes 0 to 5, one for each of tools 6 to 11.
					for (int i = 0;i < 6; i++){
						tmpChildCON.GetObject(i).GetComponent<ToolsUserScript> ().GetNew (0);
					}
					playFx ();
					SoundFXManager.GetInstance().PlayCashout();
				} else {
					PopUpBoardScript.CallPopDiamondBox ((int)casheGameWeapon.getGameWeaponEffectValue2 () - (int)StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () );
				}
			} else if (casheGameWeapon.getGameWeaponId() == 13) {
				// Below 150 diamonds this branch opens no popup and changes nothing.
				if (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () >= 150) {
					// Diamonds are deducted only inside the yes callback, from the balance at the
					// moment of confirmation.
					PopUpBoardScript.CallYesNoBox ( string.Empty , GameText.getInstance().langMap[4050037], () => {	
						PopUpBoardScript.KillNoticeBox ();
						GameProfile tmpGP = StaticDataManager.getInstance ().GetGameProfile ();
						// Flips main hero 1's element type between 0 and 1. Any value other than 0
						// becomes 0, so a type of 2 also becomes 0.
						if (tmpGP.getMainHeroMap()[1].getElementType() == 0) {
							tmpGP.getMainHeroMap()[1].setElementType(1);
						} else {
							tmpGP.getMainHeroMap()[1].setElementType(0);
						}
						StaticDataManager.getInstance ().UpdateDiamondValue (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond () - (ObscuredDouble)150);
						AssemblyCSharp.SaveDataManager.SaveGame_Now ();

						// The follow-up box appears 0.2 seconds after KillNoticeBox closes the
						// confirmation.
						StaticHelper.DispatchAfter(this, delegate{
							// The first choice quits the application and the second only closes
							// the box.
							PopUpBoardScript.CallTwoWordBox( string.Empty , GameText.getInstance().langMap[4050034], delegate {	
								Application.Quit ();
							}, GameText.getInstance().langMap[4050035], delegate {	
								PopUpBoardScript.KillNoticeBox ();
							}, GameText.getInstance().langMap[4050036] );
						}, 0.2f);
					}, delegate {	
						PopUpBoardScript.KillNoticeBox ();
					});
				}
			}
		} else if (objectType == 2) {
			// Character 8 routes to recovery through inAppManager. Other characters request a
			// purchase with their id, hp, base cost and this cell's world position.
			if (casheGameCharacter.getCharacterId() == 8) {
				inAppManager.RecoverLastItem ();
            }else{
                this.controller.GetComponent<InAppPurchaseManager>().InAppPurchaseRequest(casheGameCharacter.getCharacterId(), casheGameCharacter.getHp(), casheGameCharacter.getBaseCost(), GetComponent<RectTransform>().position);
            }
        }
    }
	#endregion

    #region DragEvents
    /// <summary>
    /// The first call after a press only records the start point. It also pulls an overscrolled
    /// list back inside the range: above 1 becomes 0.99 and below 0 becomes 0.01. Later calls turn
    /// each vertical mouse delta into list velocity.
    /// </summary>
    public void OnDrag()
    {
		if (firstFrame)
        {
			firstFrame = false;
			lastPos = Input.mousePosition;

			if (ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition > 1.0f) {
				ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0.99f;
			} else if (ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition < 0.0f) {
				ObjectList.GetComponent<ScrollRect>().verticalNormalizedPosition = 0.01f;
			}
        }
        else
        {
			// The pixel delta is scaled to a 750-unit screen height and then multiplied by 25. For
			// example, a 30 px move on a 1500 px screen gives 15 and a velocity of 375.
			float minusY = (Input.mousePosition.y - lastPos.y) / Screen.height * 750f;
			ObjectList.GetComponent<ScrollRect>().velocity = new Vector2(0, minusY*25);
            lastPos = Input.mousePosition;
        }
    }

    /// <summary>
    /// Without this reset, the first OnDrag of the next gesture would measure from the last
    /// position of the previous one and make the list jump.
    /// </summary>
    public void upLevel_down(){
        firstFrame = true;
    }
	#endregion


	/// <summary>
	/// Only tool cells are refilled here. A character cell keeps its labels.
	/// </summary>
	public void RefreshData(){
		if (casheGameWeapon != null) {
			dataInput (casheGameWeapon);
		};
	}

	/// <summary>
	/// Plays the particle systems on AnimateFx children 3 and 4 after a completed tool purchase.
	/// </summary>
	void playFx(){
		GameObject tmpFx1 = AnimateFx.GetComponent<ChildRedirector> ().GetObject (3);
		tmpFx1.GetComponent<ParticleSystem> ().Play ();

		GameObject tmpFx2 = AnimateFx.GetComponent<ChildRedirector> ().GetObject (4);
		tmpFx2.GetComponent<ParticleSystem> ().Play ();
	}

	/// <summary>
	/// Tints AnimateFx child 2's image white with the given alpha.
	/// </summary>
	void SetColor(float alpha){
		GameObject JewelBar = AnimateFx.GetComponent<ChildRedirector> ().GetObject (2);
		JewelBar.GetComponent<Image> ().color = new Color (1, 1, 1, alpha);
	}
	/// <summary>
	/// Returns null for character cells, since Setup for a character clears this cache.
	/// </summary>
	public GameWeapon GetTool ()
	{
		return casheGameWeapon;
	}

	/// <summary>
	/// Drops the manager reference when the cell is destroyed.
	/// </summary>
	void OnDestroy() {
		inAppManager = null;
	}
}

/*
 * Feeds the shop's recycled scroll list. Awake registers the instance and subscribes to game
 * start, and OnReady builds two catalogs in code, hands itself to the scroller as delegate and
 * reloads it. The scroller then asks for cell count, height and views, and GetCellView maps a row
 * index onto the tool catalog first and the diamond catalog after it. Later mission or diamond
 * updates refresh only the cells currently on screen.
 */
using UnityEngine;
using System.Collections.Generic;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using UnityEngine.Purchasing;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using DataObject;


public class ShopControllerScript : MonoBehaviour, IEnhancedScrollerDelegate, IReadyListener {
	public EnhancedScroller myScroller;
	public ShopObjectScript ListObject_pf;
	
	/// <summary>
	/// Both catalogs are keyed by item id from 1 upward with no gaps, and GetCellView's
	/// index-plus-one lookup depends on that.
	/// </summary>
	Dictionary<int, GameCharacter> Diamond_list = new Dictionary<int, GameCharacter>();
	Dictionary<int, GameWeapon> Tools_list = new Dictionary<int, GameWeapon>();

	int size = 2;



	#region SystemConfiguration
	 /// <summary>
	 /// Holds the instance from the most recent Awake; GetInstance returns null before any Awake
	 /// has run.
	 /// </summary>
	 static ShopControllerScript instance = null;
	void Awake (){
		instance = this;
		MissionManager.SubscribeStartGame (this);
	}
	public static ShopControllerScript GetInstance ()
	{
		return instance;
	}
	void Start() {
		// Parks the template cell at anchored x 1000, away from the visible list; OnReady repeats
		// this after reloading.
		ListObject_pf.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000,0);
	}

	public void OnReady() {
		// The catalogs are built before Delegate and ReloadData because the reload asks this
		// delegate for the cell count from them.
		Setup ();
		myScroller.Delegate = this;
		myScroller.ReloadData();
		ListObject_pf.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000,0);
		// Keeps the sibling Container's x and y but sets its z to 0.
		Vector3 tempPos = transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D;
		transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (tempPos.x, tempPos.y, 0);
		
		// These subscriptions are added on each OnReady call and refresh the visible cells when
		// the mission id or the diamond count changes.
		StaticDataManager.getInstance().SubscribeMissionId(delegate {
			RefreshData();
		});
		
		StaticDataManager.getInstance().SubscribeUpdateDiamond(delegate {
			RefreshData();
		});
	}

	public int GetNumberOfCells(EnhancedScroller scroller)   {
		// With the catalogs built here, that is 13 tools plus 8 diamond entries, 21 rows.
		return Diamond_list.Count+Tools_list.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
		
		return ListObject_pf.GetComponent<RectTransform>().rect.height;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
		ShopObjectScript ListObject = scroller.GetCellView(ListObject_pf) as ShopObjectScript;
		ListObject.SetInAppManager (GetComponent<InAppPurchaseManager> ());
		try {
			// Rows 0 to 12 read Tools_list keys 1 to 13. From row 13 on, the tool count is
			// subtracted, so row 13 reads Diamond_list key 1 and row 20 reads key 8. A missing key
			// is logged, and the cell is returned without a fresh Setup.
			if (dataIndex < Tools_list.Count) {
				ListObject.Setup (dataIndex, Tools_list [dataIndex + 1]);
			} else {
				ListObject.Setup (dataIndex, Diamond_list [(dataIndex - Tools_list.Count) + 1]);
			}

		} catch (Exception exeption) {
			Debug.LogError (dataIndex + " - " + exeption.ToString ());
		}
		return ListObject;
	}

	/// <summary>
	/// Only cells now on screen are refreshed; cells scrolled in later get fresh data through
	/// GetCellView.
	/// </summary>
	public void RefreshData() {
		List<EnhancedScrollerCellView> _col =	myScroller.GetActiveCellView();
		for (int i = 0; i < _col.Count; i++) {
			_col[i].GetComponent<ShopObjectScript>().RefreshData();
		}
	}
	#endregion



	#region Functions
	/// <summary>
	/// Both builders clear their dictionary first, so calling Setup again rebuilds the catalogs
	/// rather than throwing on duplicate keys.
	/// </summary>
	public void Setup() {
		createProducts ();
		createTools ();

	}

	/// <summary>
	/// Each diamond pack keeps its cost in BaseCost and the number shown before the localized
	/// diamond word in Hp, so its name reads as the Hp value, a space and that word. Values are
	/// wrapped in ObscuredDouble, which keeps them masked in memory. Entry 8 has only an id and the
	/// recovery-purchase text.
	/// </summary>
	void createProducts (){
		Diamond_list.Clear ();
		GameCharacter _gc = new GameCharacter ();
		_gc.setCharacterId (1);
		_gc.setBaseCost ((ObscuredDouble)0.99);
		_gc.setHp ((ObscuredDouble)80);
		_gc.setAttack ((ObscuredDouble)1);
		_gc.setCharacterDisplayName (_gc.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (_gc.getCharacterId (), _gc);
		
		_gc = new GameCharacter ();
		_gc.setCharacterId (2);
		_gc.setBaseCost ((ObscuredDouble)1.99);
		_gc.setHp ((ObscuredDouble)200);
		_gc.setAttack ((ObscuredDouble)24);
		_gc.setCharacterDisplayName (_gc.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (_gc.getCharacterId (), _gc);
		
		_gc = new GameCharacter ();
		_gc.setCharacterId (3);
		_gc.setBaseCost ((ObscuredDouble)4.99);
		_gc.setHp ((ObscuredDouble)550);
		_gc.setAttack ((ObscuredDouble)48);
		_gc.setCharacterDisplayName (_gc.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (_gc.getCharacterId (), _gc);
		
		_gc = new GameCharacter ();
		_gc.setCharacterId (4);
		_gc.setBaseCost ((ObscuredDouble)9.99);
		_gc.setHp ((ObscuredDouble)1300);
		_gc.setAttack ((ObscuredDouble)61);
		_gc.setCharacterDisplayName (_gc.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (_gc.getCharacterId (), _gc);
		
		_gc = new GameCharacter ();
		_gc.setCharacterId (5);
		_gc.setBaseCost ((ObscuredDouble)19.99);
		_gc.setHp ((ObscuredDouble)3000);
		_gc.setAttack ((ObscuredDouble)86);
		_gc.setCharacterDisplayName (_gc.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (_gc.getCharacterId (), _gc);
		
		_gc = new GameCharacter ();
		_gc.setCharacterId (6);
		_gc.setBaseCost ((ObscuredDouble)39.99);
		_gc.setHp ((ObscuredDouble)7000);
		_gc.setAttack ((ObscuredDouble)110);
		_gc.setCharacterDisplayName (_gc.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (_gc.getCharacterId (), _gc);
		
		_gc = new GameCharacter ();
		_gc.setCharacterId (7);
		_gc.setBaseCost ((ObscuredDouble)98.99);
		_gc.setHp ((ObscuredDouble)18000);
		_gc.setAttack ((ObscuredDouble)125);
		_gc.setCharacterDisplayName (_gc.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (_gc.getCharacterId (), _gc);

		_gc = new GameCharacter();
		_gc.setCharacterId (8);
		_gc.setCharacterDisplayName (GameText.getInstance ().Common_RecoveryPurchase);
		Diamond_list.Add (_gc.getCharacterId (), _gc);

	}


	/// <summary>
	/// Tool ids run from 1 to 13, and each tool carries only an id and effect value 2. The id is
	/// cast to int for the key so that it matches GetCellView's lookup.
	/// </summary>
	void createTools (){
		Tools_list.Clear ();
		GameWeapon _gw = new GameWeapon ();
		_gw.setGameWeaponId (1);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)100);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (2);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)50);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (3);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)30);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (4);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)40);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (5);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)60);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (6);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)10);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (7);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)10);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (8);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)10);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (9);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)10);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (10);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)10);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (11);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)10);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon ();
		_gw.setGameWeaponId (12);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)40);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);

		_gw = new GameWeapon();
		_gw.setGameWeaponId (13);
		_gw.setGameWeaponEffectValue2 ((ObscuredDouble)150);
		Tools_list.Add ((int)_gw.getGameWeaponId (), _gw);
	}
#endregion
	
}

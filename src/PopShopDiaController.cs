/*
 * Lists all eight diamond packs, the last being a recovery entry, in rows of three for the shop
 * scroller. Awake builds the table and the row count; Setup stores the purchase manager, attaches
 * this delegate and reloads, and each GetCellView hands a row's slice together with that manager
 * to the cell. Setup has to run before cells are built, or they receive a null manager.
 */
using System;
using System.Collections.Generic;
using DataObject;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
public class PopShopDiaController : MonoBehaviour, IEnhancedScrollerDelegate
{

	public EnhancedScroller myScroller;

	public PopShopDiaObject ListObject_pf;

	private Dictionary<int, GameCharacter> Diamond_list = new Dictionary<int, GameCharacter> ();
	private int listSize = 1;
	/// <summary>
	/// Passed to every cell so its buttons can start purchases or recovery.
	/// </summary>
	private InAppPurchaseManager inAppManager;
	void Awake ()
	{
		init ();
	}
	void Start ()
	{

	}
	void test ()
	{
		Invoke ("Setup", 1.0f);
	}

	public int GetNumberOfCells (EnhancedScroller scroller)
	{
		// Row count, which is 3 for eight packs.
		return listSize; 
	}

	public float GetCellViewSize (EnhancedScroller scroller, int dataIndex)
	{
		return ListObject_pf.GetComponent<RectTransform> ().rect.height; 
	}

	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex)
	{

		var item = scroller.GetCellView (ListObject_pf) as PopShopDiaObject;
		List<GameCharacter> productList = new List<GameCharacter> ();
		int productNum = 3;
		int defaultNum = 3;
		// For the third row 2 × 3 + 3 = 9 ≥ 8, so productNum becomes 8 − 6 = 2 and keys 7 and 8
		// are read.
		if (dataIndex * productNum + productNum >= Diamond_list.Count) {
			productNum = Diamond_list.Count - dataIndex * productNum;
		}
		for (int i = 0; i < productNum; i++) {
			// Keys are 1-based, hence the + 1 after the fixed stride of 3.
			productList.Add (Diamond_list [dataIndex * defaultNum + i + 1]);
		}
		item.Setup (dataIndex, productList, inAppManager);
		return item;
	}

	void init ()
	{
		createProducts ();
		calListSize ();
	}

	public void Setup (InAppPurchaseManager iam)
	{
		// Stored before ReloadData so the cells built during the reload receive it.
		inAppManager = iam;
		myScroller.Delegate = this;
		myScroller.ReloadData ();
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1000, 0);

	}
	void calListSize ()
	{

		// 8 / 3 truncates to 2 and the remainder 2 adds a row, giving 3.
		listSize = (int)(Diamond_list.Count / 3f);
		if (Diamond_list.Count % 3 != 0) {
			listSize++;
		}
	}

	void createProducts ()
	{
		Diamond_list.Clear ();

		// Price goes in base cost, diamond amount in hp and bonus percent in attack; each entry is
		// keyed by its own id.
		GameCharacter one = new GameCharacter ();
		one.setCharacterId (1);
		one.setBaseCost (0.99);
		one.setHp (80);
		one.setAttack (1);
		one.setCharacterDisplayName (one.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (one.getCharacterId (), one);

		GameCharacter two = new GameCharacter ();
		two.setCharacterId (2);
		two.setBaseCost (1.99);
		two.setHp (200);
		two.setAttack (24);
		two.setCharacterDisplayName (two.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (two.getCharacterId (), two);

		GameCharacter three = new GameCharacter ();
		three.setCharacterId (3);
		three.setBaseCost (4.99);
		three.setHp (550);
		three.setAttack (48);
		three.setCharacterDisplayName (three.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (three.getCharacterId (), three);

		GameCharacter four = new GameCharacter ();
		four.setCharacterId (4);
		four.setBaseCost (9.99);
		four.setHp (1300);
		four.setAttack (61);
		four.setCharacterDisplayName (four.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (four.getCharacterId (), four);

		GameCharacter five = new GameCharacter ();
		five.setCharacterId (5);
		five.setBaseCost (19.99);
		five.setHp (3000);
		five.setAttack (86);
		five.setCharacterDisplayName (five.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (five.getCharacterId (), five);

		GameCharacter six = new GameCharacter ();
		six.setCharacterId (6);
		six.setBaseCost (39.99);
		six.setHp (7000);
		six.setAttack (110);
		six.setCharacterDisplayName (six.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (six.getCharacterId (), six);

		GameCharacter seven = new GameCharacter ();
		seven.setCharacterId (7);
		seven.setBaseCost (98.99);
		seven.setHp (18000);
		seven.setAttack (125);
		seven.setCharacterDisplayName (seven.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		Diamond_list.Add (seven.getCharacterId (), seven);

		// The recovery entry has only an id and a name; cells detect it by id 8 and show recovery
		// instead of a price.
		GameCharacter eighth = new GameCharacter ();
		eighth.setCharacterId (8);
		eighth.setCharacterDisplayName (GameText.getInstance ().Common_RecoveryPurchase);
		Diamond_list.Add (eighth.getCharacterId (), eighth);
	}

}

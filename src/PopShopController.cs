/*
 * Shows a fixed set of thirteen shop tools in a scroller, three per row. Awake builds the tool
 * table and the row count; Setup, called later, attaches this delegate and reloads, after which
 * the scroller asks GetCellView for each row and the cell receives a slice of up to three tools.
 * Keys run 1 to 13 with no gaps, which the slice lookup depends on.
 */
using System;
using System.Collections.Generic;
using DataObject;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
public class PopShopController : MonoBehaviour, IEnhancedScrollerDelegate
{
	public EnhancedScroller myScroller;

	public PopShopObject ListObject_pf;


	//private
	private Dictionary<int, GameWeapon> Tools_list = new Dictionary<int, GameWeapon> ();
	private int listSize = 1;

	/// <summary>
	/// Built in Awake so the table and listSize are ready before Setup reloads the scroller.
	/// </summary>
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
		// listSize counts rows, not tools.
		return listSize; 
	}

	public float GetCellViewSize (EnhancedScroller scroller, int dataIndex)
	{
		return ListObject_pf.GetComponent<RectTransform> ().rect.height; 
	}

	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		var item = scroller.GetCellView (ListObject_pf) as PopShopObject;
		List<GameWeapon> productList = new List<GameWeapon> ();
		int productNum = 3;
		int defaultNum = 3;
		// Shortens the last row: with 13 tools, row 4 gives 12 + 3 = 15 ≥ 13, so productNum
		// becomes 13 − 12 = 1 and only key 13 is read.
		if (dataIndex * productNum + productNum >= Tools_list.Count) {
			productNum = Tools_list.Count - dataIndex * productNum;
		}
		for (int i = 0; i < productNum; i++) {
			// defaultNum keeps the full stride of 3 after productNum shrinks; the + 1 maps onto
			// the 1-based keys.
			productList.Add (Tools_list [dataIndex * defaultNum + i + 1]);
		}

		item.Setup (dataIndex, productList);
		return item;
	}

	void init ()
	{
		createTools ();
		calListSize ();
	}

	public void Setup ()
	{
		// The delegate must be set before ReloadData queries it.
		myScroller.Delegate = this;
		myScroller.ReloadData ();
		// Moves the template prefab out of view at x = 1000.
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1000, 0);

	}


	void calListSize ()
	{

		// Ceiling of count / 3: 13 / 3 truncates to 4 and the remainder 1 adds a row, giving 5; an
		// empty table gives 0.
		listSize = (int)(Tools_list.Count / 3f);
		if (Tools_list.Count % 3 != 0) {
			listSize++;
		}
	}


	void createTools ()
	{
		// Each tool is keyed by its id, so ids must stay unique and contiguous from 1; a repeated
		// id would make Add throw.
		Tools_list.Clear ();

		GameWeapon one = new GameWeapon ();
		one.setGameWeaponId (1);
		one.setGameWeaponEffectValue2 (100);

		Tools_list.Add ((int)one.getGameWeaponId (), one);

		GameWeapon two = new GameWeapon ();
		two.setGameWeaponId (2);
		two.setGameWeaponEffectValue2 (50);
		Tools_list.Add ((int)two.getGameWeaponId (), two);

		GameWeapon three = new GameWeapon ();
		three.setGameWeaponId (3);
		three.setGameWeaponEffectValue2 (30);

		Tools_list.Add ((int)three.getGameWeaponId (), three);

		GameWeapon four = new GameWeapon ();
		four.setGameWeaponId (4);
		four.setGameWeaponEffectValue2 (40);
		Tools_list.Add ((int)four.getGameWeaponId (), four);

		GameWeapon five = new GameWeapon ();
		five.setGameWeaponId (5);
		five.setGameWeaponEffectValue2 (80);

		Tools_list.Add ((int)five.getGameWeaponId (), five);


		GameWeapon six = new GameWeapon ();
		six.setGameWeaponId (6);
		six.setGameWeaponEffectValue2 (10);
		Tools_list.Add ((int)six.getGameWeaponId (), six);

		GameWeapon seven = new GameWeapon ();
		seven.setGameWeaponId (7);
		seven.setGameWeaponEffectValue2 (10);

		Tools_list.Add ((int)seven.getGameWeaponId (), seven);

		GameWeapon eight = new GameWeapon ();
		eight.setGameWeaponId (8);
		eight.setGameWeaponEffectValue2 (10);
		Tools_list.Add ((int)eight.getGameWeaponId (), eight);

		GameWeapon nine = new GameWeapon ();
		nine.setGameWeaponId (9);
		nine.setGameWeaponEffectValue2 (10);

		Tools_list.Add ((int)nine.getGameWeaponId (), nine);


		GameWeapon ten = new GameWeapon ();
		ten.setGameWeaponId (10);
		ten.setGameWeaponEffectValue2 (10);
		Tools_list.Add ((int)ten.getGameWeaponId (), ten);

		GameWeapon eleven = new GameWeapon ();
		eleven.setGameWeaponId (11);
		eleven.setGameWeaponEffectValue2 (10);

		Tools_list.Add ((int)eleven.getGameWeaponId (), eleven);

		GameWeapon twelve = new GameWeapon ();
		twelve.setGameWeaponId (12);
		twelve.setGameWeaponEffectValue2 (40);
		Tools_list.Add ((int)twelve.getGameWeaponId (), twelve);

		GameWeapon thirteen = new GameWeapon ();
		thirteen.setGameWeaponId (13);
		thirteen.setGameWeaponEffectValue2 (150);

		Tools_list.Add ((int)thirteen.getGameWeaponId (), thirteen);

	}




}

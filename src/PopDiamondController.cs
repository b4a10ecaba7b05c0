/*
 * Builds a two-row diamond offer list for a needed amount and keeps a diamond counter label in
 * step with the player's profile. Setup stores the needed amount, createProducts picks one pack
 * from a fixed table and adds the largest pack beside it, then the scroller is pointed at this
 * delegate and reloaded, which calls GetNumberOfCells and GetCellView. Update polls the profile
 * every 0.8 seconds and, when the balance rises, plays a sound and punches the label. The
 * dictionary is keyed 1 and 2, so data index n reads key n + 1.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class PopDiamondController : MonoBehaviour, IEnhancedScrollerDelegate
{
	public EnhancedScroller myScroller;

	public PopDiamondObject ListObject_pf;

	public Text gem_label;

	private Dictionary<int, GameCharacter> Diamond_list = new Dictionary<int, GameCharacter> ();

	private int listSize = 1;

	private int diff = 1;

	/// <summary>
	/// Starts at -1 so the first poll in Update only records the balance and sets the label,
	/// without the sound or the punch animation.
	/// </summary>
	private ObscuredDouble currentDiamond = -1;

	/// <summary>
	/// Starts at the 0.8-second threshold, so the first Update with any positive frame time polls
	/// at once.
	/// </summary>
	private float currentTime = 0.8f;

	private void Start ()
	{
	}

	private void test ()
	{
		Setup (500);
	}

	public int GetNumberOfCells (EnhancedScroller scroller)
	{
		return Diamond_list.Count;
	}

	/// <summary>
	/// Every row has the template prefab's height.
	/// </summary>
	public float GetCellViewSize (EnhancedScroller scroller, int dataIndex)
	{
		return ListObject_pf.GetComponent<RectTransform> ().rect.height;
	}

	public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		var item = scroller.GetCellView (ListObject_pf) as PopDiamondObject;
		// Data index 0 is the pack matched to the need and is set up without the best flag; index
		// 1 is the 18000 pack from key 2 and is flagged best.
		if (dataIndex == 0) {
			item.Setup (dataIndex, Diamond_list [dataIndex + 1], false);
		} else {
			item.Setup (dataIndex, Diamond_list [dataIndex + 1], true);
		}

		return item;
	}

	public void Setup (int needAmount)
	{

		// createProducts reads diff, so it has to be set first.
		diff = needAmount; 
		createProducts ();
		// The delegate has to be set before ReloadData, which asks it for the cell count, sizes
		// and views.
		myScroller.Delegate = this;
		myScroller.ReloadData ();

		// Parks the template prefab at x = 1000 so it stays out of view.
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1000, 0);

		// Shows the balance at once; Update later replaces this text with the no-decimal format.
		gem_label.text = FormatUtils.FormatCostNoSign (StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond ());
		// Resets the sibling Container's z to 0, keeping its x and y.
		Vector3 originPosition = gameObject.transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D;
		gameObject.transform.parent.Find ("Container").GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (originPosition.x, originPosition.y, 0);
	}

	void createProducts ()
	{
		// Tier picked by need: a need of 500 fails the 80 and 200 checks and passes 550, so type
		// is 3 and the 550-diamond pack at 4.99 is shown.
		int type = 1;
		if (diff <= 80) {
			type = 1;
		} else if (diff <= 200) {
			type = 2;
		} else if (diff <= 550) {
			type = 3;
		} else if (diff <= 1300) {
			type = 4;
		} else if (diff <= 3000) {
			type = 5;
		} 
			

		Diamond_list.Clear ();

		// Each pack keeps its price in base cost, its diamond amount in hp and its bonus percent
		// in attack; the display name is the amount plus the localized diamond word.
		GameCharacter one = new GameCharacter ();
		one.setCharacterId (1);
		one.setBaseCost (0.99);
		one.setHp (80);
		one.setAttack (1);
		one.setCharacterDisplayName (one.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		if (type == 1) {

			Diamond_list.Add (one.getCharacterId (), one);
		}

		GameCharacter two = new GameCharacter ();
		two.setCharacterId (2);
		two.setBaseCost (1.99);
		two.setHp (200);
		two.setAttack (24);
		two.setCharacterDisplayName (two.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		if (type == 2) {
			// The matched pack is always stored under key 1, whatever its own id, so GetCellView
			// finds it at data index 0.
			Diamond_list.Add (one.getCharacterId (), two);
		}

		GameCharacter three = new GameCharacter ();
		three.setCharacterId (3);
		three.setBaseCost (4.99);
		three.setHp (550);
		three.setAttack (48);
		three.setCharacterDisplayName (three.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		if (type == 3) {
			Diamond_list.Add (one.getCharacterId (), three);
		}

		GameCharacter four = new GameCharacter ();
		four.setCharacterId (4);
		four.setBaseCost (9.99);
		four.setHp (1300);
		four.setAttack (61);
		four.setCharacterDisplayName (four.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		if (type == 4) {
			Diamond_list.Add (one.getCharacterId (), four);
		}

		GameCharacter five = new GameCharacter ();
		five.setCharacterId (5);
		five.setBaseCost (19.99);
		five.setHp (3000);
		five.setAttack (86);
		five.setCharacterDisplayName (five.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		if (type == 5) {
			Diamond_list.Add (one.getCharacterId (), five);
		}

		GameCharacter six = new GameCharacter ();
		six.setCharacterId (6);
		six.setBaseCost (39.99);
		six.setHp (7000);
		six.setAttack (110);
		six.setCharacterDisplayName (six.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		if (type == 6) {
			Diamond_list.Add (one.getCharacterId (), six);
		}

		GameCharacter seven = new GameCharacter ();
		seven.setCharacterId (7);
		seven.setBaseCost (98.99);
		seven.setHp (18000);
		seven.setAttack (125);
		seven.setCharacterDisplayName (seven.getHp () + " " + GameText.getInstance ().Diamond_diamond);
		// The 18000 pack is always added under key 2 as the second row.
		Diamond_list.Add (2, seven);

		GameCharacter eighth = new GameCharacter ();
		eighth.setCharacterId (8);
		eighth.setCharacterDisplayName(GameText.getInstance ().Common_RecoveryPurchase);
	}

	void Update ()
	{
		// Accumulates frame time and checks the balance only once per 0.8 seconds.
		currentTime += Time.deltaTime;
		if (currentTime > 0.8f) {
			currentTime = 0;
			GameProfile localProfile = StaticDataManager.getInstance ().GetGameProfile ();
			if (currentDiamond != localProfile.getUserDiamond ()) {
				// Only a rise from an already recorded balance plays the cash sound and the punch
				// scale; drops and the first reading just refresh the text.
				if (currentDiamond < localProfile.getUserDiamond () && currentDiamond >= 0) {
					SoundFXManager.GetInstance ().PlayCashout ();
					LeanTween.scale (gem_label.gameObject, Vector3.one, 0.5f).setEase (LeanTweenType.punch);
				}
				currentDiamond = localProfile.getUserDiamond ();
				gem_label.text = FormatUtils.FormatNoDecimal (localProfile.getUserDiamond ());
			}
		}
	}
}

/*
 * Drives an EnhancedScroller hero list. Awake registers with MissionManager, and OnReady
 * subscribes the coin listeners, sizes the list and does the first scroller load. Row 0 always
 * shows the main hero, and every other row looks up a user-hero key through characterIdMapping.
 * checkListSize sets the row count from hero levels, and Opening, ResetWorld and RedoList reload
 * the scroller after changes. Coin events refresh only visible rows, and only between Opening and
 * Ending.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using DataObject;

public class HeroListControllerScript : MonoBehaviour, IEnhancedScrollerDelegate, IReadyListener
{
	public EnhancedScroller myScroller;
	public HeroListObjectScript ListObject_pf;
	public Text AddValueLabel;

	private int addValue = 1;
	private int listSize = 1;
	private bool isShowing = false;
	/// <summary>
	/// Maps a row index to a user-hero-map key for rows 1 to 15; a row index outside that range
	/// throws in GetCellView.
	/// </summary>
	private Dictionary <int, int> characterIdMapping = new Dictionary<int, int>();
	private static HeroListControllerScript instance;

	private void Awake()
	{
		characterIdMapping.Add(1, 1); //MainCharacter
		characterIdMapping.Add(2, 2);
		characterIdMapping.Add(3, 3);
		characterIdMapping.Add(4, 7);
		characterIdMapping.Add(5, 8);
		characterIdMapping.Add(6, 9);
		characterIdMapping.Add(7, 4);
		characterIdMapping.Add(8, 10);
		characterIdMapping.Add(9, 11);
		characterIdMapping.Add(10, 12);
		characterIdMapping.Add(11, 5);
		characterIdMapping.Add(12, 13);
		characterIdMapping.Add(13, 14);
		characterIdMapping.Add(14, 15);
		characterIdMapping.Add(15, 6);

		MissionManager.SubscribeStartGame(this);
		instance = this;
	}

	public static HeroListControllerScript GetInstance()
	{
		return instance;
	}

	void Start() {
	}

    public void OnReady()
    {
        Setup();
        myScroller.Delegate = this;
        myScroller.ReloadData();

        //Hide initial pf after first loading
        this.ListObject_pf.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);

        //Set the Postion back
        Vector3 tempVec = this.gameObject.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
        this.gameObject.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(tempVec.x, tempVec.y, 0);
    }
	
	public int GetNumberOfCells(EnhancedScroller scroller) {

		return listSize;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {

		// Every row uses the prefab's height, so all cells are the same size.
		return ListObject_pf.GetComponent<RectTransform> ().rect.height;
	}

	// This function is called by the scroller when a cell needs to be shown.
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
		
		HeroListObjectScript cellView = scroller.GetCellView(ListObject_pf) as HeroListObjectScript;
        // Forces the recycled cell's z to 0 while keeping its x and y.
        cellView.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(cellView.GetComponent<RectTransform>().anchoredPosition3D.x, cellView.GetComponent<RectTransform>().anchoredPosition3D.y, 0);
        Dictionary <int, GameCharacter> myMap;
        GameProfile go = StaticDataManager.getInstance().GetGameProfile();

		if(dataIndex == 0) {
			cellView.Setup(dataIndex, go.getMainHeroMap()[1]);
        }
        else {
			// Example: row 4 reads user hero 7 from the table, not user hero 4.
			int result = characterIdMapping[dataIndex];
			myMap = go.getUserHeroMap();
			cellView.Setup(dataIndex, myMap[result]);
		}
		return cellView;
	}

	public void Setup() {

		//Subscribe UpdateCoins method to static data
		StaticDataManager.getInstance().SubscribeUpdateCoins(HeroCoinListener);
		StaticDataManager.getInstance().SubscribeAutoGenCoins(HeroCoinListener);

		checkListSize();
	}

	//Called by Main Heroes World script to notify that a new world is needed
	public void Opening() {

		this.isShowing = true;
		myScroller.Delegate = this;
		myScroller.ReloadData ();

		//Re-adjust after Reloading data
		Vector3 tempVec = this.gameObject.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
		this.gameObject.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (tempVec.x, tempVec.y, 0);
	}

	public void ResetWorld() {

		checkListSize ();
		if(this.gameObject.activeSelf) {
			myScroller.Delegate = this;
			myScroller.ReloadData ();
		}
	}

	public void Ending() {
		this.isShowing = false;
	}

	/////////////////////////// Methods Area //////////////////////////////////

	//Comment: Callback for setting cost label. Only Caled by External Event. UseList for fast call
	private void HeroCoinListener() {
		
		// Coin events are ignored until Opening sets isShowing and after Ending clears it.
		if(!isShowing)
			return;
		
		GameProfile go = StaticDataManager.getInstance().GetGameProfile();
		// Only the scroller's active cells are refreshed here.
		List<EnhancedScrollerCellView> currentView = myScroller.GetActiveCellView ();

		for(int x = 0; x < currentView.Count; x++) {
			currentView[x].GetComponent<HeroListObjectScript>().UpdateCoinsCostLite(go);
		}
	}

	public void RedoList() {
		
		checkListSize ();
		// Saved before the reload and restored after it, so the view stays where the user left it.
		float tempScollPos = myScroller.ScrollPosition;
		myScroller.ReloadData ();
		myScroller.ScrollPosition = tempScollPos;
		Vector3 tempVec = this.gameObject.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
		this.gameObject.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (tempVec.x, tempVec.y, 0);
	}


	//Comment: Controls List Size based on hero levels
	private void checkListSize() {

		GameProfile go = StaticDataManager.getInstance().GetGameProfile();

		Dictionary<int, GameCharacter> myMap = go.getUserHeroMap();
		// Starts at 1 for the main hero row. The loop expects keys 1 to Count all to exist in the
		// user hero map; a gap throws KeyNotFoundException.
		int count = 1;

		for(int x = 1; x <= myMap.Count; x++) {
			if(myMap[x].getLevel() > 0) {
				count++;
			}
		}
		// Example: 15 user heroes with 2 of them leveled gives count 3 and listSize 4, which is
		// the main hero row plus rows 1 to 3. The cap means the list never exceeds every user hero
		// plus the main hero row.
		listSize = Mathf.Min(count, myMap.Count) + 1;
	}

	public void KillHero(GameCharacter _gc) {
		
		Transform parent = this.transform.parent.Find ("Container");
		// Walks every child of Container and skips any child without a HeroListObjectScript.
		foreach(Transform child in parent) {
			if(child.GetComponent<HeroListObjectScript>() != null) {
				child.GetComponent<HeroListObjectScript>().Killed(_gc);
			}
		}
	}

	public int GetAddValue() {
		return addValue;
	}

	public void ChangeAddValue() {
		
		// Cycles 1 -> 10 -> 50 -> 1; any other value leaves addValue and the label unchanged, but
		// costs are still refreshed and the sound still plays.
		if(this.addValue == 1) {
			this.addValue = 10;
			AddValueLabel.text = "Lv. +10";
		}
		else if(this.addValue == 10) {
			this.addValue = 50;
			AddValueLabel.text = "Lv. +50";
		}
		else if(this.addValue == 50) {
			this.addValue = 1;
			AddValueLabel.text = "Lv. +1";
		}
		
		//Comment: Fast Enough to reset all right now
		Transform parent = this.transform.parent.Find ("Container");
		foreach(Transform child in parent) {
			if(child.GetComponent<HeroListObjectScript>() != null) {
				child.GetComponent<HeroListObjectScript>().RefreshCost();
			}
		}
		
		AssemblyCSharp.SoundFXManager.GetInstance ().PlayChangeEquip ();
	}

}

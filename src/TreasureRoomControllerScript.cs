using System;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using EnhancedUI.EnhancedScroller;

public class TreasureRoomControllerScript : MonoBehaviour,  IEnhancedScrollerDelegate, IReadyListener {
	public EnhancedScroller myScroller;
	public TreasureRoomItemScript ListObject_pf;

	public GameObject exitButton;



	private Dictionary<int, GameWeapon> Tools_list = new Dictionary<int, GameWeapon> ();

	/// <summary>
	/// At most this many buildings the player does not own yet go into the list.
	/// </summary>
	int size = 5;
	///INITIAL
	private static TreasureRoomControllerScript instance=null;
	void Awake()
	{
		instance=this;
		MissionManager.SubscribeStartGame (this);
	}
	void Start()
	{
		// Moves the template cell off screen so it does not show among the scroller's cells.
		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (1000f, 0f);
	}


	public static  TreasureRoomControllerScript GetInstance()
	{
		return instance;
	}

	void OnDestroy(){
		instance = null;
	}


	/// <summary>
	/// Runs when the game starts. The list is filled before the delegate is set, so the first
	/// reload already sees data.
	/// </summary>
	public void OnReady () {
		Setup ();
		this.myScroller.Delegate = this;
		this.myScroller.ReloadData ();
		StaticDataManager.getInstance ().SubscribeAutoGenCoins (delegate {
			this.OnUpdateCoinsOrUpgrade (false);
		} );
		
		StaticDataManager.getInstance ().SubscribeUpdateCube (delegate {
			this.OnUpdateCube ();
		} );

		this.gameObject.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);

	}

	public void OnUpdateCoinsOrUpgrade(bool needEffect){
		if (LootCollectionScript.GetInstance () != null) {
			if (LootCollectionScript.GetInstance ().isShowing) {
				TreasureMoneyLevel.GetInstance ().UpdateCoinsValue (needEffect);
			}
		}
	}

	/// <summary>
	/// A cube change rebuilds the data and then refreshes each visible cell, since cells that get
	/// reused may still hold old values.
	/// </summary>
	public void OnUpdateCube(){
		Setup ();
		myScroller.ReloadData ();
		for (int i = 0; i < myScroller.GetActiveCellView ().Count; i++) {
			myScroller.GetActiveCellView () [i].GetComponent<TreasureRoomItemScript> ().RefreshData ();
		}
	}

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return this.Tools_list.Count;
	}

	/// <summary>
	/// Gets the height of the cell view. All cells are the same height, so we
	/// can just return the height of the prefab.
	/// </summary>
	/// <returns>The cell view size.</returns>
	/// <param name="scroller">Scroller.</param>
	/// <param name="dataIndex">Data index.</param>
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return this.ListObject_pf.GetComponent<RectTransform>().rect.height;
	}

	/// <summary>
	/// Gets the cell view and fills it with the tool at the given data index.
	/// </summary>
	/// <returns>The cell view.</returns>
	/// <param name="scroller">Scroller.</param>
	/// <param name="dataIndex">Data index.</param>
	/// <param name="cellIndex">Cell index.</param>
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		TreasureRoomItemScript cellView = scroller.GetCellView (this.ListObject_pf) as TreasureRoomItemScript;
		try{
			// Cells are keyed by weapon id, and the lookup assumes the ids run in order from 1
			// with no gaps. A failed lookup is only logged, and the cell is still returned.
			cellView.Setup (dataIndex, Tools_list[dataIndex + 1]);
		}catch (Exception ex){
			Debug.LogError (dataIndex + " - " + ex.ToString ());
		}

		return cellView;
	}

	//DATA
	public void Setup(){
		createTools();
	}




	/// <summary>
	/// Copies buildings from the table until `size` of them are not yet owned. Owned buildings are
	/// listed too but do not count toward the limit. The last entry added is the one that reaches
	/// the limit.
	/// </summary>
	private void createTools(){
		Tools_list.Clear ();
		int index = 0;
		foreach (GameWeapon gw in AchievementDatabase.getInstatnce().getMainBuildingTable().Values) {
			GameWeapon _gw = new GameWeapon ();
			_gw.copyFrom (gw);
			Tools_list.Add ((int)_gw.getGameWeaponId(), _gw);

			//check got already to stop pass
			GameProfile mainGp = StaticDataManager.getInstance ().GetGameProfile ();
			if (!mainGp.getUserItemLibrary ().ContainsKey ((int)_gw.getGameWeaponId ())) {
				index++;
			}
			if (index >= size) {
				break;
			}


		}
	}
}

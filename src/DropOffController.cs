/*
 * Drives a six-row scrolling list: it gives the scroller its row count, row height and cell views
 * filled from the profile's user-setting map, tracks which row is pressed, and refreshes the coin
 * and diamond displays. Setup runs when the OnReady callback fires. Opening reloads the list each
 * time the panel is shown while keeping the scroll position, and Ending stops coin refreshes.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using AssemblyCSharp;
using DataObject;
public class DropOffController : MonoBehaviour ,IEnhancedScrollerDelegate , IReadyListener
{
	public EnhancedScroller myScroller;
	public DropOffObjectScript ListObject_pf;
	public DropOffInfo dropOffInfo;
	public Text DiamondText;
	/// <summary>
	/// Index of the pressed row. It is -1 until GetCellView auto-presses row 0, and RefreshBtn sets
	/// it after that.
	/// </summary>
	int pressedId = -1;
	/// <summary>
	/// True between Opening and Ending; CoinListener ignores updates while it is false.
	/// </summary>
	bool isShowing = false;

	/// <summary>
	/// Assigned in Awake, so GetInstance returns null before any instance has woken, and the last
	/// one to wake if there are several.
	/// </summary>
	static DropOffController instance;
	/// <summary>
	/// Fixed row count; GetCellView fills only dataIndex 0 to 5.
	/// </summary>
	int listSize = 6;

	void Awake () {
		instance = this;
	}

	public static DropOffController GetInstance () {
		return instance;
	}

	void Start () {
		StaticDataManager.getInstance().SubscribeUpdateCoins(CoinListener);
		StaticDataManager.getInstance().SubscribeAutoGenCoins(CoinListener);
	}

	#region EnhancedScroller Handlers
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return listSize;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Every row uses the prefab's height, so all cells are the same size.
		return ListObject_pf.GetComponent <RectTransform>().rect.height;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		// first, we get a cell from the scroller by passing a prefab.
		// if the scroller finds one it can recycle it will do so, otherwise
		// it will create a new cell.
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		DropOffObjectScript cellView = scroller.GetCellView(ListObject_pf) as DropOffObjectScript;
		// A recycled cell keeps its x and y but has z reset to 0.
		cellView.GetComponent <RectTransform> ().anchoredPosition3D = new Vector3 (cellView.GetComponent <RectTransform> ().anchoredPosition3D.x, 
			cellView.GetComponent <RectTransform> ().anchoredPosition3D.y, 0);


		// Rows map to user-setting keys in this order: 700, 701, 705, 702, 703, 704. A row whose
		// key is absent is returned without Setup.
		switch (dataIndex) 
		{
		case 0:
			if (profile.getUserSettingMap ().ContainsKey (700)) {
				cellView.Setup(dataIndex, profile.getUserSettingMap () [700]);
				// The first time row 0 is built with data it becomes the pressed row; later
				// reloads keep whatever RefreshBtn chose.
				if (pressedId == -1)
				{
					pressedId = 0;
					cellView.PressDown ();
				}
			}
			break;
		case 1:
			if (profile.getUserSettingMap ().ContainsKey (701))
			{
				cellView.Setup(dataIndex, profile.getUserSettingMap () [701]);
			}
			break;
		case 2:
			if (profile.getUserSettingMap ().ContainsKey (705))
			{
				cellView.Setup(dataIndex, profile.getUserSettingMap () [705]);
			}
			break;
		case 3:
			if (profile.getUserSettingMap ().ContainsKey (702))
			{
				cellView.Setup(dataIndex, profile.getUserSettingMap () [702]);
			}
			break;
		case 4:
			if (profile.getUserSettingMap ().ContainsKey (703)) 
			{
				cellView.Setup(dataIndex, profile.getUserSettingMap () [703]);
			}
			break;
		case 5:
			if (profile.getUserSettingMap ().ContainsKey (704)) 
			{
				cellView.Setup(dataIndex, profile.getUserSettingMap () [704]);
			}
			break;
		}
		return cellView;
	}
	#endregion

	public void OnReady () {
		Setup ();
	}

	public void Setup () {
		myScroller.Delegate = this;
		myScroller.ReloadData ();


		StaticDataManager.getInstance().SubscribeUpdateCoins(CoinListener);
		StaticDataManager.getInstance().SubscribeAutoGenCoins(CoinListener);
		StaticDataManager.getInstance ().SubscribeUpdateDiamond (DiamondListener);

		// Flattens the sibling Container's z to 0 and moves the prefab template to x 1000. Opening
		// repeats the same steps.
		Vector3 backup = this.gameObject.transform.parent.Find ("Container").GetComponent <RectTransform> ().anchoredPosition3D;
		this.gameObject.transform.parent.Find ("Container").GetComponent <RectTransform> ().anchoredPosition3D = new Vector3 (backup.x, backup.y, 0);
		ListObject_pf.GetComponent <RectTransform> ().anchoredPosition3D = new Vector3 (1000,0,0);

	}



	public void Opening () {
		BigUIScript.GetInstance().GetSmallUI().DropOffNewStarter();
		isShowing = true;
		// ScrollPosition is saved before ReloadData and restored after it, so reopening leaves the
		// list where it was.
		float tempor = myScroller.ScrollPosition;
		myScroller.Delegate = this;
		myScroller.ReloadData ();
		myScroller.ScrollPosition = tempor;

		Vector3 backup = this.gameObject.transform.parent.Find ("Container").GetComponent <RectTransform> ().anchoredPosition3D;
		this.gameObject.transform.parent.Find ("Container").GetComponent <RectTransform> ().anchoredPosition3D = new Vector3 (backup.x, backup.y, 0);
		ListObject_pf.GetComponent <RectTransform> ().anchoredPosition3D = new Vector3 (1000,0,0);

		DiamondText.text = FormatUtils.FormatNoDecimal ((double)(StaticDataManager.getInstance().GetGameProfile().getUserDiamond()));
		dropOffInfo.RefreshCoin ();
	}


	public void Ending () {
		isShowing = false;
	}
	/// <summary>
	/// Each DropOffObjectScript child of Container is told which row was pressed, so it can update
	/// its own state.
	/// </summary>
	public void RefreshBtn (int sender) {
		Transform thisOne = base.transform.parent.Find ("Container");
		pressedId = sender;
		foreach(Transform child in thisOne)
		{
			if (child.GetComponent <DropOffObjectScript>() != null)
				child.GetComponent <DropOffObjectScript>().OtherPressed (sender);
		}
	}

	public void RefreshAll () {
		Transform thisOne = base.transform.parent.Find ("Container");
		foreach(Transform child in thisOne)
		{
			if (child.GetComponent <DropOffObjectScript>() != null)
				child.GetComponent <DropOffObjectScript>().Rehresh ();
		}
	}

	void CoinListener () {
		if (!isShowing)
			return;

		dropOffInfo.RefreshCoin ();
	}

	/// <summary>
	/// Unlike CoinListener, this runs even while the panel is hidden.
	/// </summary>
	void DiamondListener () {
		DiamondText.text = FormatUtils.FormatNoDecimal ((double)(StaticDataManager.getInstance().GetGameProfile().getUserDiamond()));
	}
}

/*
 * Builds the equipment page for the main hero. It keeps the entries of hero 1's weapon map whose
 * key is 1000 or above and whose ApplyTo slot matches the current page, then gives them to an
 * EnhancedScroller one per cell. ChangePage rebuilds the list, asks BattleManager for that slot's
 * equip view, reloads the board, and scrolls to the equipped item's row. A static instance serves
 * other scripts, and a panel with the on-screen keyboard renames the player.
 */
using UnityEngine;

using System;
using System.Security.Cryptography;
using ThirdParty.Json.LitJson;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Xml.Serialization;


using BuildSettings;
using System.Collections.Generic;
using AssemblyCSharp;
using DataObject;
using UnityEngine.SocialPlatforms;

using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;

public class EquipControllerScript : MonoBehaviour, IEnhancedScrollerDelegate,IReadyListener 
{

	public EnhancedScroller myScroller;
	public EquipObjectScript ListObject_pf;
	public GameObject Info;

	public GameObject inputNamePanel;

	private AssemblyCSharp.BattleManager battleManager;

	public GameObject[] buttons;

	/// <summary>
	/// Holds the current page's items in the weapon map's enumeration order and is rebuilt by
	/// MakeCurrentPageList.
	/// </summary>
	private List<DataObject.GameWeapon> pageEq = new List<DataObject.GameWeapon> ();
	private int listSize = 1;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so GetInstance returns null outside that span.
	/// </summary>
	private static EquipControllerScript instance;

	private string currentPage = "Weapon";
	private TouchScreenKeyboard keyboard;
	private string inputName;
	public Text inputTM;
	private bool isKeyBoardOpen;
	/// <summary>
	/// Index in pageEq of the equipped item, or 0 if none matches. ChangePage scrolls to it.
	/// </summary>
	private int newHeightNo;

	private static Dictionary<string, int> aeo;

	public WeaponBoardScript weaponBoardScript;


	public static EquipControllerScript GetInstance()
	{
		return instance;
	}

	void OnDestroy()
	{
		EquipControllerScript.instance = null;
	}

	void Awake()
	{
		EquipControllerScript.instance = this;
		MissionManager.SubscribeStartGame (this);

		battleManager = Camera.main.GetComponent<AssemblyCSharp.BattleManager> ();
	}


	void Start()
	{
		this.Setup ();
	}

	public void OnReady()
	{

	}


	void Update()
	{

	}

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return this.listSize;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return ListObject_pf.GetComponent<RectTransform>().rect.height;
	}


	/// <summary>
	/// Every cell gets a one-item list because i starts at 1. The shortening branch runs only at
	/// the last index, where Count - dataIndex is still 1. For example, dataIndex 3 receives
	/// pageEq[3].
	/// </summary>
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		EquipObjectScript cellView = scroller.GetCellView(this.ListObject_pf) as EquipObjectScript;

		List<DataObject.GameWeapon> _tmpList = new List<DataObject.GameWeapon> ();

		int i = 1;
		if (dataIndex*i+ i >= pageEq.Count) {
			i = pageEq.Count - dataIndex * i;
		}

		for(int j=0;j<i;j++)
		{
			_tmpList.Add(pageEq[dataIndex * i + j]);
		}
		cellView.Setup (dataIndex, _tmpList,this.currentPage);

		return cellView;

	}


	/// <summary>
	/// The page list must exist before calListSize and setupInfo read it, and both must finish
	/// before ReloadData asks for cells.
	/// </summary>
	public void Setup()
	{
		this.boyGirlSetup ();
		this.MakeCurrentPageList ();
		this.calListSize ();
		this.setupInfo ();
		this.myScroller.Delegate = this;
		this.myScroller.ReloadData ();

		// After the reload, the prefab template is moved to x 2000.
		this.ListObject_pf.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (2000, 0, 0);


	}


	private void calListSize()
	{
		this.listSize = pageEq.Count;
	}

	private void MakeCurrentPageList()
	{
		GameProfile _gp=StaticDataManager.getInstance().GetGameProfile();


		this.pageEq.Clear ();
		Dictionary<int,DataObject.GameWeapon> startMap =  StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1].getWeaponMap();
		int currentID = pageToNum (this.currentPage);
		for(int i=0;i<5;i++)
		{
			this.buttons [i].SetActive (false);
		}
		// Of the first five buttons, only the one at currentID - 1 stays active.
		this.buttons [currentID - 1].SetActive (true);

		bool _hasEquip = _gp.getMainHeroMap()[1].getWeaponMap().ContainsKey(currentID);
		// Id of the item equipped in this slot, or 0 when the slot has no entry.
		int _currentEquipID = _hasEquip ? (int)_gp.getMainHeroMap()[1].getWeaponMap()[currentID].getGameWeaponId() : 0;

		foreach(KeyValuePair<int,DataObject.GameWeapon> child in startMap)
		{
			// Keys below 1000 are skipped. This excludes the entries keyed by ApplyTo that hold
			// the equipped item of each slot.
			if (child.Key >= 1000 && child.Value.getGameWeaponApplyTo () == currentID) {
				this.pageEq.Add (child.Value);
			}
		}

		newHeightNo = 0;
		int _k = 0;
		foreach (DataObject.GameWeapon _w in pageEq) {
			if (_w.getGameWeaponId () == _currentEquipID) {
				newHeightNo = _k;
			}
			_k++;
		}
	}

	public void ChangePage(string _s)
	{
		// For a hero with element type 1, "Hair" becomes "GirlHair". pageToNum still maps it to
		// slot 2, but the page name passed to the cells changes.
		if(_s == "Hair" && StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1].getElementType() == 1){
			_s = "GirlHair";
		}
		this.currentPage = _s;
		this.MakeCurrentPageList ();
		this.calListSize ();
		this.setupInfo ();

		this.battleManager.MoveToEquipView(pageToNum(currentPage));

		// The scroll position is kept across ReloadData, then SetHeight at the end replaces it
		// with the equipped row.
		float temp = this.myScroller.ScrollPosition;
		this.myScroller.ReloadData ();
		this.myScroller.ScrollPosition = temp;

		battleManager = Camera.main.GetComponent<AssemblyCSharp.BattleManager>();

		//update bottom board
		weaponBoardScript.RefreshAllData(pageToNum (_s));

		//play sound
		AssemblyCSharp.SoundFXManager.GetInstance().PlayChangeEquip ();

		//hide unlock btn
		weaponBoardScript.HideUnlock();

		//set height
		SetHeight(newHeightNo);
	}

	/// <summary>
	/// Shows the display name and the sum of the effect values of every item on the page, each
	/// truncated to int. For example, 2.5 and 3.9 give 2 + 3 = 5, shown as Attack + 5%.
	/// </summary>
	private void setupInfo()
	{
		TextInputter ti = this.Info.GetComponent<TextInputter> ();

		ti.PutText (0, StaticDataManager.getInstance().GetGameProfile().getUserDisplayName ());

		int ap = 0;
		foreach (DataObject.GameWeapon _gw in this.pageEq) {
			ap += ((int)_gw.getGameWeaponEffectValue());
		}

		ti.PutText (1, "Attack + " + ap + "%");
	}

	/// <summary>
	/// Element type 0 selects sprite 0 on buttons 1 and 5, and any other type selects sprite 1. The
	/// buttons array needs at least six entries.
	/// </summary>
	private void boyGirlSetup()
	{
		if(StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1].getElementType() == 0 )
		{
			buttons[1].GetComponent<SpriteChooser>().ChangeSprite(0);
			buttons[5].GetComponent<SpriteChooser>().ChangeSprite(0);
		}
		else{
			buttons[1].GetComponent<SpriteChooser>().ChangeSprite(1);
			buttons[5].GetComponent<SpriteChooser>().ChangeSprite(1);
		}
	}

	/// <summary>
	/// Assumes every row has the prefab's height. For example, index 4 with 150-unit rows scrolls
	/// to 600.
	/// </summary>
	public void SetHeight(int index)
	{
		float initHeight = (this.ListObject_pf.GetComponent<RectTransform> ().rect.height) * index; 
		this.myScroller.ScrollPosition = initHeight;
	}

	public void OpenNameInput()
	{
		// Shows the panel by moving it to the origin. Confirm and Cancel hide it again at x 3000.
		this.inputNamePanel.GetComponent<RectTransform>().localPosition = new Vector3 (0, 0, 0);
	}

	/// <summary>
	/// While the keyboard is open, text is cut to 30 characters. Done copies it to the label and
	/// inputName, and cancel restores the label from inputName.
	/// </summary>
	private void WordInput()
	{
		if(this.isKeyBoardOpen)
		{
			if(this.keyboard.text.Length > 30 )
			{
				keyboard.text = keyboard.text.Remove(30);
			}

			if(keyboard.done)
			{
				this.inputTM.text = keyboard.text;
				this.inputName = this.inputTM.text;
				this.isKeyBoardOpen = false;
			}

			if (keyboard.wasCanceled)
			{
				keyboard.text = string.Empty;
				this.inputTM.text = this.inputName;
				this.isKeyBoardOpen = false;
			}
		}
	}


	public void OpenKeyBoard()
	{
		string str = this.inputNamePanel.transform.FindChild ("inputName").gameObject.GetComponent<TextMesh> ().text;
		this.keyboard = TouchScreenKeyboard.Open(str, TouchScreenKeyboardType.Default);
		this.isKeyBoardOpen = true;

	}

	/// <summary>
	/// Takes the label text as the display name, stores the profile and saves it locally before
	/// refreshing the info text.
	/// </summary>
	public void ConfirmChangeName()
	{
		this.inputName = this.inputTM.text;

		GameProfile _gp = StaticDataManager.getInstance().GetGameProfile();
		_gp.setUserDisplayName (this.inputName);
		StaticDataManager.getInstance().UpdateGameProfile( _gp);
		StaticDataManager.SaveGameProfile_Locally();
		this.setupInfo ();
		this.inputNamePanel.GetComponent<RectTransform> ().localPosition = new Vector3 (3000, 0, 0);
	}

	public void CancelChangeName()
	{
		this.inputNamePanel.GetComponent<RectTransform> ().localPosition = new Vector3 (3000, 0, 0);
	}

	/// <summary>
	/// Both hair pages share slot 2, and an unknown name gives 0.
	/// </summary>
	public static int pageToNum(string _s)
	{
		switch (_s) {
		case "Weapon":
			return 1;
		case "Hair":
			return 2;
		case "GirlHair":
			return 2;
		case "Hat":
			return 3;
		case "Aura":
			return 4;
		case "Effect":
			return 5;
		default:
			return 0;
		}
	}

}

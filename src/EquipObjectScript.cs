/*
 * Fills one scroller cell with one row per weapon on the current page, reusing a pool of row
 * objects that grows but never shrinks. Setup stores the page and the list, then calls makeList.
 * makeList parks every pooled row off-screen and brings back the first weapon-count rows. It marks
 * the row whose weapon matches the main hero's equipped weapon for that page. Each configured row
 * is added to a static set shared by all cells, which UnSelectAllOthers and CheckAllPressed walk
 * and OnDestroy empties.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using DataObject;
using System.Collections.Generic;
using AssemblyCSharp;

public class EquipObjectScript : EnhancedScrollerCellView
{
	public GameObject SmallIcon;
	public GameObject ListObject_pf;
	public EquipControllerScript equipControllerScript;
	
	/// <summary>
	/// Pool keyed by row index; rows past the current list length stay parked at x = 1000.
	/// </summary>
	private Dictionary<int, GameObject> ListObjects = new Dictionary<int, GameObject>();
	private List<GameWeapon> casheWeapon;
	private int dataIndex;
	private string currentPage;
	private static EquipObjectScript instance = null;
	private static HashSet<EquipListObjectItem> listItem = new HashSet<EquipListObjectItem>();
	
	public void Setup(int id, List<GameWeapon> weaponList, string _s) {
		instance = this;
		dataIndex = id;
		currentPage = _s;
		casheWeapon = weaponList;
		makeList(weaponList);
	}
	
	private void makeList(List<GameWeapon> weaponList) {
		
		//PLace all items away from screen first
		foreach(KeyValuePair<int, GameObject>pair in ListObjects) {
			pair.Value.GetComponent<RectTransform>().localPosition = new Vector3 (1000, 0, 0);
		}
		
		GameProfile go = StaticDataManager.getInstance().GetGameProfile();
		
		int pageNum = EquipControllerScript.pageToNum(currentPage);
		// Stays -1 when the main hero has nothing in this page's slot, so no row is marked
		// equipped.
		int prev_id = -1;
		if(go.getMainHeroMap()[1].getWeaponMap().ContainsKey(pageNum)) {
			prev_id = (int)go.getMainHeroMap()[1].getWeaponMap()[pageNum].getGameWeaponId();
		}
		
		//Turn on object (if not, RectTransformation will be 0)
		ListObject_pf.SetActive(true);
		
		for(int x = 0; x < weaponList.Count; x++) {
			
			if(!ListObjects.ContainsKey(x)) {
				GameObject go_inst = UnityEngine.Object.Instantiate(ListObject_pf);
				go_inst.transform.parent = gameObject.transform;
				go_inst.transform.localScale = new Vector3(1,1,1);
				ListObjects.Add(x, go_inst);
			}
			ListObjects[x].GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
			equipSetup(ListObjects[x], weaponList[x], weaponList[x].getGameWeaponId() == prev_id);
			
		}
		
		//Turn off object again
		ListObject_pf.SetActive(false);
		CheckAllPressed();				//Set detail panel at once
	}
	
	private void equipSetup(GameObject _go, GameWeapon _gw, bool isEquipped) {
		EquipListObjectItem _item = _go.GetComponent<EquipListObjectItem>();
		_item.SetupItem(_gw, SmallIcon, currentPage, isEquipped);

		if (!listItem.Contains(_item))
		{
			listItem.Add(_item);
		}

		//Comment: Game Intro Support, Always check if currently need dim
		IntroManager introMaster = AssemblyCSharp.IntroManager.GetInstance();
		introMaster.OnSetupEquip(_item);
	}

	public void UnSelectAllOthers() {
		foreach (EquipListObjectItem item in listItem) {
			item.equipFrame.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// HashSet enumeration order is not defined, so if several items report selected, which one
	/// opens the detail panel is not fixed.
	/// </summary>
	public void CheckAllPressed() {
		//Set detail panel of the selected item
		foreach (EquipListObjectItem item in listItem) {
			if(item.CheckIsSelect()) {
				item.OnPressItem();
				break;
			}
		}
	}

	public static EquipObjectScript GetInstance()
	{
		return instance;
	}

	public void press() {
		Debug.Log ("AA");
	}

	/// <summary>
	/// Clears the set shared with every other cell, not just this cell's rows.
	/// </summary>
	void OnDestroy() {
		instance = null;
		listItem.Clear ();
	}
	
	public HashSet<EquipListObjectItem> GetEquipList(){
		return listItem;
	}
}

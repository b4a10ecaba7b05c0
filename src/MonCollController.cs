/*
 * Builds the monster-collection list as static data and feeds it to an EnhancedScroller in rows of
 * seven. The static preSetup must run first: it expands every enemy whose armour is neither 20000
 * nor 20001 into one entry per color, keyed by characterId + color*1000. Setup then counts rows
 * and reloads the scroller, which calls back GetNumberOfCells, GetCellViewSize and GetCellView.
 * Each row passes a slice of up to seven keys to MonCollObjectScript.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using EnhancedUI.EnhancedScroller;
using DataObject;
using AssemblyCSharp;

public class MonCollController : MonoBehaviour, IEnhancedScrollerDelegate {
	public EnhancedScroller myScroller;
	public MonCollObjectScript ListObject_pf;
	private int listSize = 1;
	/// <summary>
	/// Shared by every instance. Keys are color-encoded ids, and several keys point at the same
	/// GameEnemy object, one key per color.
	/// </summary>
	private static Dictionary<int, GameEnemy> geMapWithColor = new Dictionary<int, GameEnemy>();
	private static Dictionary<int, GameEnemy> geMapInColorSort = new Dictionary<int, GameEnemy>();
	/// <summary>
	/// Holds the color-encoded keys in insertion order; this order fixes each entry's row, slot and
	/// displayed number.
	/// </summary>
	private static List<int> sortMap = new List<int>();
	
	// Use this for initialization
	void Start () {
		Setup ();
	}
	
	public int GetNumberOfCells(EnhancedScroller scroller) {
		return listSize;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
		return ListObject_pf.GetComponent<RectTransform> ().rect.height;
	}
	
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
		MonCollObjectScript cellView = scroller.GetCellView(ListObject_pf) as MonCollObjectScript;
		Dictionary<int, GameEnemy> cellList = new Dictionary<int, GameEnemy>();
		int cellGap = 7;
		int cellSize = 7;
		// The last row is cut to what remains: with 45 keys, row 6 gets 45 - 42 = 3 entries. An
		// exact fit also enters this branch, but its result stays 7.
		if (dataIndex*cellSize+cellSize >= sortMap.Count){
			cellSize = sortMap.Count-dataIndex*cellGap;
		}
		for (int i=0;i<cellSize;i++){
			cellList.Add(sortMap[dataIndex*cellGap+i], geMapWithColor[sortMap[dataIndex*cellGap+i]]);
		}
		
		cellView.Setup(dataIndex, cellList);
		
		return cellView;
	}
	
	#region back function
	public void ExitPage(){
		AssemblyCSharp.IntroManager.GetInstance ().OnExitMonsterColl ();
		GameObject.Find("BigUI").GetComponent<BigUIScript>().UiCenter("None");
	}
	#endregion
	
	#region Data Setup
	public void Setup(){
		calListSize ();
		myScroller.Delegate = this;
		myScroller.ReloadData ();
	}
	
	public static void preSetup(){
		MakeColoredList();
	}
	
	private static void MakeColoredList(){
		geMapWithColor.Clear();
		geMapInColorSort.Clear ();
		sortMap.Clear ();
		int index = 1;
		Dictionary<long, GameEnemy> EnemyMap = EnemyDatabase.getInstance().getEnemyMap();
		foreach (KeyValuePair<long, GameEnemy> pair in EnemyMap) {
			// setElementType runs on the same shared object for each color, so afterwards it holds
			// the last color's key. For example, character 12 with three colors ends at 2012. Add
			// throws ArgumentException if two entries produce the same key.
			if (pair.Value.getMaxArmour() != 20000 && pair.Value.getMaxArmour() != 20001){
				for (int color = 0; color<pair.Value.getMaxColor(); color++){
					int ElementType = pair.Value.getCharacterId()+color*1000;
					pair.Value.setElementType(ElementType);
					geMapWithColor.Add(ElementType, pair.Value);
					// The keys of geMapInColorSort are 1-based positions in expansion order.
					geMapInColorSort.Add(index, pair.Value);
					index++;
					sortMap.Add(ElementType);
				}
			}
		}
	}
	public static Dictionary<int, GameEnemy> getColoredMonList(){
		return geMapWithColor;
	}
	public static Dictionary<int, GameEnemy> getColorSortMonList(){
		return geMapInColorSort;
	}
	private void calListSize(){
		// Rows of seven, rounded up: 45 keys give 6 full rows plus one row for the remaining 3, so
		// 7 rows. An empty list gives 0 rows.
		listSize = (int)(sortMap.Count / 7);
		if (sortMap.Count % 7 != 0){
			listSize ++;
		}
	}
	
	/// <summary>
	/// Rebuilds only geMapWithColor and sortMap, using the same rules, and leaves geMapInColorSort
	/// untouched.
	/// </summary>
	private void MakeCurrentPageList(){
		geMapWithColor.Clear();
		sortMap.Clear ();
		Dictionary<long, GameEnemy> EnemyMap = EnemyDatabase.getInstance().getEnemyMap();
		foreach (KeyValuePair<long, GameEnemy> pair in EnemyMap) {
			if (pair.Value.getMaxArmour() != 20000 && pair.Value.getMaxArmour() != 20001){
				for (int color = 0; color<pair.Value.getMaxColor(); color++){
					int ElementType = pair.Value.getCharacterId()+color*1000;
					pair.Value.setElementType(ElementType);
					geMapWithColor.Add(ElementType, pair.Value);
					sortMap.Add(ElementType);
				}
			}
		}
	}
	
	public int GetRealMonAmount(){
		return geMapWithColor.Count;
	}
	#endregion
	
	
	

}

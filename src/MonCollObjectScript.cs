/*
 * Fills one scroller row with up to seven monster icons, reusing child objects kept by slot
 * position. For each entry it sets the sprite from EnemySpriteHouse and shows the kill count when
 * the enemy library holds the entry's color-encoded key. It also labels each icon with its overall
 * collection number.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using EnhancedUI.EnhancedScroller;
using AssemblyCSharp;

public class MonCollObjectScript : EnhancedScrollerCellView {
	public GameObject Enemy_pf;
	public EnemySpriteHouse ESH;
	private Dictionary<int, GameObject> Enemy_list = new Dictionary<int, GameObject>();
	private Dictionary<int, GameEnemy> enemyList;
	private int dataIndex;
	
	public void Setup (int id, Dictionary<int, GameEnemy> list) {
		dataIndex = id;
		enemyList = list;
		makeList (list);
	}
	
	void makeList(Dictionary<int, GameEnemy> list){
		// Every pooled icon is first moved off to x=1000, so slots left over from a longer earlier
		// row stay hidden when this row has fewer entries.
		foreach (KeyValuePair<int, GameObject> pair in Enemy_list) {
			Enemy_list[pair.Key].GetComponent<RectTransform>().anchoredPosition = new Vector2(1000,0);
		}
		int posIndex =0;
		foreach (KeyValuePair<int, GameEnemy> pair in list) {
			if (!Enemy_list.ContainsKey(posIndex)){
				GameObject go = Instantiate(Enemy_pf) as GameObject;
				go.transform.parent = this.gameObject.transform;
				go.transform.localScale = new Vector3(1, 1, 1);
				Enemy_list.Add(posIndex, go);
			}
			// Slots are 150 apart, starting at -450: slot 0 sits at -450 and slot 6 at 450.
			Enemy_list[posIndex].GetComponent<RectTransform>().anchoredPosition = new Vector2(-450+150*posIndex,0);
			equipSetup(Enemy_list[posIndex], pair.Value, pair.Key, posIndex);
			posIndex ++;
		}
	}
	
	void equipSetup(GameObject _go, GameEnemy _gw, int color, int pos){
		// The key holds the color in its thousands: 2012 gives color 2.
		int _color = (int)(color/1000);
		_go.transform.Find("enemyIcon").GetComponent<Image>().sprite = ESH.GetSprite(_gw.getCharacterId(), _color);
		
		GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
		if(gp.getEnemyLibrary().ContainsKey(color)){
			_go.transform.Find ("KilledNumber").GetComponent<Text>().text = FormatUtils.FormatKilledEnemy(gp.getEnemyLibrary()[color].getItemValue());
			_go.GetComponent<ChildRedirector> ().SetObjectActive (2, false);
		}else{
			_go.transform.Find ("KilledNumber").GetComponent<Text>().text = string.Empty; 
			_go.GetComponent<ChildRedirector> ().SetObjectActive (2, true);
		}
		
		// This is the entry's overall number in the collection: row 2, slot 3 gives No.18.
		_go.GetComponent<ChildRedirector> ().GetObject (3).GetComponent<Text>().text = "No."+((dataIndex*7+1+pos));
	}
	
}

/*
 * Drives a scrolling list of treasure items and acts as a static singleton. MissionManager is
 * subscribed in Awake and calls OnReady, which builds the list and subscribes to coin and cube
 * updates. createTools merges the static item table with the player's owned copies into
 * Tools_list, which the scroller reads through the delegate methods. pressedId and targetedId
 * decide which cell views get highlighted as they are created.
 */
using UnityEngine;
using DataObject;
using System.Collections.Generic;
using System;
using EnhancedUI.EnhancedScroller;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class TreasureController : MonoBehaviour, IEnhancedScrollerDelegate, IReadyListener {
    public EnhancedUI.EnhancedScroller.EnhancedScroller myScroller;
    public TreasureObjectScript ListObject_pf;
    public TreasureInfoScript treasureInfoScript;
    public UnityEngine.UI.Text ItemNumber;
    public GameObject upgradeButtonRef;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; GetInstance returns null outside that window.
    /// </summary>
    static TreasureController instance;
    int lastSelectIndex = 1;

    /// <summary>
    /// Keyed by weapon id. GetCellView reads key dataIndex+1, so row 0 shows id 1, and a missing id
    /// there throws KeyNotFoundException.
    /// </summary>
    Dictionary<int, DataObject.GameWeapon> Tools_list = new Dictionary<int, DataObject.GameWeapon>();
    int size = 1;
    /// <summary>
    /// pressedId is the highlighted row, and −1 means no cell has been created yet. targetedId is a
    /// weapon id set by ClickItem and cleared once its cell is built.
    /// </summary>
    int pressedId = -1, targetedId = -1;

    public Dictionary<int, DataObject.GameWeapon> GetTools () {
        return Tools_list;
    }

    void Awake () {
        instance = this;
        MissionManager.SubscribeStartGame(this);
    }

    public static TreasureController GetInstance () {
        return instance;
    }
    // Use this for initialization
    void Start () {
        // The prefab template is parked at x=1000, out of view.
        ListObject_pf.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);

    }
    void OnDestroy () {
        instance = null;
    }
    void test () {
        DataObject.GameProfile userData = StaticDataManager.getInstance().GetGameProfile();
        userData.setUserCoinExpo(200);
        StaticDataManager.getInstance().UpdateGameProfile(userData);
    }
    public void OnReady () {
        Setup();
        StaticDataManager.getInstance().SubscribeAutoGenCoins(delegate () {
            OnUpdateCoinsOrUpgrade(false);
        });
        StaticDataManager.getInstance().SubscribeUpdateCube(delegate () {
            OnUpdateCube();
        });
        gameObject.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
    }
    /// <summary>
    /// The coin display updates only while the loot collection screen exists and is showing.
    /// </summary>
    public void OnUpdateCoinsOrUpgrade (bool needEffect) {
        if(LootCollectionScript.GetInstance() != null && LootCollectionScript.GetInstance().isShowing) {
            TreasureMoneyLevel.GetInstance().UpdateCoinsValue(needEffect);
        }

    }
    /// <summary>
    /// The list is rebuilt first, so the active cells and the info panel refresh against the new
    /// data.
    /// </summary>
    public void OnUpdateCube () {
        Setup();
        for(int i = 0; i < myScroller.GetActiveCellView().Count; i++) {
            myScroller.GetActiveCellView()[i].GetComponent<TreasureObjectScript>().RefreshBlock();
        }
        treasureInfoScript.RefreshBlock();
    }

    public int GetNumberOfCells (EnhancedScroller scroller) {
        return Tools_list.Count;
    }

    /// <summary>
    /// Every cell uses the prefab's height, which ClickItem also uses to compute scroll offsets.
    /// </summary>
    public float GetCellViewSize (EnhancedScroller scroller, int dataIndex) {
        return ListObject_pf.GetComponent<RectTransform>().rect.height;
    }

    public EnhancedScrollerCellView GetCellView (EnhancedScroller scroller, int dataIndex, int cellIndex) {
        TreasureObjectScript dataClass = scroller.GetCellView(ListObject_pf) as TreasureObjectScript;
        dataClass.Setup(dataIndex, Tools_list[dataIndex + 1]);

        // The first cell created while pressedId is −1 becomes the selected one and sets pressedId
        // to 0.
        if(pressedId == -1) {
            pressedId = 0;
            dataClass.Pressed();
        }else if(pressedId == dataIndex) {
            dataClass.Pressed();
        }

        // Rows are compared with dataIndex+1 because targetedId holds a weapon id, not a row.
        if(targetedId == dataIndex + 1) {
            dataClass.Pressed();
            targetedId = -1;
        }

        return dataClass;
    }
    public void Setup () {
        createTools();
        // Delegate must be set before ReloadData, because the scroller asks this controller for
        // counts, sizes and cells.
        myScroller.Delegate = this;
        myScroller.ReloadData();

        Vector3 tpos = gameObject.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
        gameObject.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(tpos.x, tpos.y, 0);
        ListObject_pf.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1000, 0, 0);
    }

    public void Opening () {
        Setup();
    }

    public void Ending () {

    }

    /// <summary>
    /// Every TreasureObjectScript directly under Container is told the new selection through
    /// OtherPressed.
    /// </summary>
    public void RefreshBtn (int sender) {
        Transform parentObject = base.transform.parent.Find("Container");
        pressedId = sender;
        foreach(Transform child in parentObject) {
            if(child.GetComponent<TreasureObjectScript>() != null) {
                child.GetComponent<TreasureObjectScript>().OtherPressed(sender);
            }
        }
    }

    public void AutoJumpToItem () {
        // A pressedId of −1 is sent as row 0.
        RefreshBtn(Math.Max(pressedId, 0));
    }

    /// <summary>
    /// Each static table entry takes the player's owned copy if one exists, otherwise a fresh copy
    /// of the static data. The loop stops right after adding the sixth unowned entry.
    /// </summary>
    void createTools () {

        DataObject.GameProfile userData = StaticDataManager.getInstance().GetGameProfile();
        Tools_list.Clear();

        int unlock = 0;
        int count = 0;
        foreach(DataObject.GameWeapon gw in AchievementDatabase.getInstatnce().getMainBuildingTable().Values) {
            if(userData.getUserItemLibrary().ContainsKey((int)gw.getGameWeaponId())) {
                DataObject.GameWeapon target = new DataObject.GameWeapon();
                target = userData.getUserItemLibrary()[(int)gw.getGameWeaponId()];
                Tools_list.Add((int)gw.getGameWeaponId(), target);
            }else {
                DataObject.GameWeapon target = new DataObject.GameWeapon();
                target.copyFrom(gw);
                Tools_list.Add((int)target.getGameWeaponId(), target);
            }

            unlock += 1;
            if(!userData.getUserItemLibrary().ContainsKey((int)gw.getGameWeaponId())) {
                count += 1;
                unlock -= 1;
            }

            if(count >= 6)
                break;
        }

        // unlock counts only the owned entries reached before the loop stopped, shown against the
        // full table size. For example, three owned entries reached gives "(3/total)".
        ItemNumber.text = "(" + unlock.ToString() + "/" + AchievementDatabase.getInstatnce().getMainBuildingTable().Count.ToString() + ")";
    }

    /// <summary>
    /// The scroll offset is the row height × (id−1), so id 1 scrolls to 0 and id 3 to two rows
    /// down. Cells already active are pressed directly, and cells created later are matched through
    /// targetedId.
    /// </summary>
    public void ClickItem (int id) {
        targetedId = id;
        myScroller.ReloadData();
        myScroller.ScrollPosition = ListObject_pf.GetComponent<RectTransform>().rect.height * Math.Max(0, (id - 1));
        for(int i = 0; i < myScroller.GetActiveCellView().Count; i++) {
            TreasureObjectScript cache = (TreasureObjectScript)myScroller.GetActiveCellView()[i];
            if(cache.GetCache().getGameWeaponId() == id) {
                cache.Pressed();
            }
        }
    }
}

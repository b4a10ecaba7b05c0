/*
 * Feeds an EnhancedScroller with rows built from the game profile's user achievement map, leaving
 * out achievements of type 120 or 140. Init runs only once. It finds SmallUIScript on "BigUI",
 * calls makeKeyMap to collect each remaining key and type, and calls Setup to size and reload the
 * scroller. checkSetting looks up the achievement for a type and parses its finish condition as a
 * goal. It compares the goal with the user setting stored under that same type and raises the
 * achievement warning once the goal is reached. Opening and BigChecking clear the warning and
 * re-check every kept type. Visible cells are refreshed only while isOpen is set.
 */
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

public class ArchControllerScript : MonoBehaviour, IEnhancedScrollerDelegate, IReadyListener
{
    public EnhancedScroller myScroller;
    public ArchObjectScript ListObject_pf;
    SmallUIScript SUIS;
    bool isOpen = false;

    /// <summary>
    /// makeKeyMap fills keyMap and typeMap together, so the same index in both lists refers to one
    /// achievement: its key and its type.
    /// </summary>
    List<int> keyMap = new List<int>();
    List<int> typeMap = new List<int>();
    /// <summary>
    /// Cell count reported to the scroller until Setup replaces it with keyMap.Count.
    /// </summary>
    int size = 5;

    static ArchControllerScript instance;
    public static ArchControllerScript GetInstance() { return instance; }

    void Awake()
    {
        instance = this;
        MissionManager.SubscribeStartGame(this);
    }
    void Start()
    {
        Init();
        ListObject_pf.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 0);
    }
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return size;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return ListObject_pf.GetComponent<RectTransform>().rect.height;
    }
    public EnhancedScrollerCellView GetCellView(
    EnhancedScroller scroller,
    int dataIndex,
    int cellIndex
    )
    {
        var cellView = scroller.GetCellView(ListObject_pf) as ArchObjectScript;
        // dataIndex indexes keyMap. If that key is no longer in the profile's map, the cell is
        // returned without Setup and only a log line is written.
        if (StaticDataManager.getInstance().GetGameProfile().getUserAchievementMap().ContainsKey(keyMap[dataIndex]))
        {
            var cAchievement = StaticDataManager.getInstance().GetGameProfile().getUserAchievementMap()[keyMap[dataIndex]];
            cellView.Setup(dataIndex, cAchievement, this);
        }
        else
        {
            Debug.Log("Error = " + keyMap[dataIndex]);
        }

        return cellView;
    }
    public void OnReady()
    {

    }

    public void Init()
    {
        // SUIS also acts as the done flag, so the lookup, the key map and the reload run only on
        // the first call, whether it comes from Start or Opening.
        if (SUIS == null)
        {
            SUIS = GameObject.Find("BigUI").GetComponent<SmallUIScript>();
            makeKeyMap();
            Setup();
        }
    }
    public void Setup()
    {
        // Must follow makeKeyMap, because the cell count and every GetCellView lookup read keyMap.
        size = keyMap.Count;
        myScroller.Delegate = this;
        myScroller.ReloadData();
        // Keeps Container's x and y and forces its z to 0.
        var ui = this.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D;
        this.transform.parent.Find("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(ui.x, ui.y, 0);
    }
    public void Opening()
    {
        Init();
        isOpen = true;
        Refresh();
        BigChecking();
        for (int loop = 0; loop < myScroller.GetActiveCellView().Count; loop++)
        {

        }
    }
    public void Exit()
    {
        isOpen = false;
        GameObject.Find("BigUI").GetComponent<BigUIScript>().UiCenter("None");
    }

    void makeKeyMap()
    {
        keyMap.Clear();
        // Types 120 and 140 are skipped here and in BigChecking, so they never get a row or a
        // check.
        foreach (KeyValuePair<int, GameAchievement> kv in StaticDataManager.getInstance().GetGameProfile().getUserAchievementMap())
        {
            if (kv.Value.getGameAchievementType() == 120 || kv.Value.getGameAchievementType() == 140)
            {
                ;
            }
            else
            {
                keyMap.Add(kv.Key);
                typeMap.Add(kv.Value.getGameAchievementType());
            }
        }
    }
    public void Checking(int _type)
    {
        checkSetting(_type);
    }

    void caution()
    {
        SUIS.OpenAchWarning(true);
    }
    void checkSetting(int _type)
    {
        var gProfile = StaticDataManager.getInstance().GetGameProfile();
        if (!typeMap.Contains(_type))
            return;
        // IndexOf returns the first match, so when several achievements share a type only the
        // earliest collected one is checked.
        var kk = keyMap[typeMap.IndexOf(_type)];
        var cAchievement = gProfile.getUserAchievementMap()[kk];
        // The finish condition is stored as text and parsed with double.Parse, which throws on
        // text that is not a number.
        ObscuredDouble goal = double.Parse(cAchievement.getGameAchievementFinishCondition());
        if (gProfile.getUserSettingMap().ContainsKey(_type))
        {
            var uSetting = gProfile.getUserSettingMap()[_type];
            // A goal of -1 never raises the warning. For example, a setting value of 50 against a
            // goal of 50 calls caution, but the same value against a goal of -1 does not.
            if (uSetting.getItemValue() >= goal && (double)goal != -1)
            {
                caution();
            }
            if (isOpen)
            {
                RefreshByType(_type);
            }
        }
    }
    public void BigChecking()
    {
        // Cleared first so the warning ends up shown only if some checkSetting call below finds a
        // reached goal.
        SUIS.OpenAchWarning(false);
        foreach (KeyValuePair<int, GameAchievement> kv in StaticDataManager.getInstance().GetGameProfile().getUserAchievementMap())
        {
            if (kv.Value.getGameAchievementType() == 120 || kv.Value.getGameAchievementType() == 140)
            {
                ;
            }
            else
            {
                checkSetting(kv.Value.getGameAchievementType());
            }
            
        }
    }
    public void RefreshByType(int _type)
    {
        var trans = transform.parent.Find("Container");
        foreach (Transform t in trans)
        {
            if (t.GetComponent<ArchObjectScript>() != null)
            {
                t.GetComponent<ArchObjectScript>().RefreshByType(_type);
            }
        }
    }
    public void Refresh()
    {
        var trans = transform.parent.Find("Container");
        foreach (Transform t in trans)
        {
            if (t.GetComponent<ArchObjectScript>() != null)
            {
                t.GetComponent<ArchObjectScript>().Refresh();
            }
        }
    }

}

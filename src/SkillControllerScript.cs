/*
 * Drives a scrolling list of skills, showing either the main hero's active skills or the skills of
 * unlocked heroes. makeList rebuilds the list from the game profile into parallel showList and
 * passiveList entries. The class is the EnhancedScroller delegate and hides list index 1 from the
 * scroller. Setup runs once the mission reports ready and subscribes to coin updates, which
 * refresh visible cells only between Opening and Ending. ChangeAddValue cycles the step amount
 * shown on the label and asks hero list entries to recompute their costs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using DataObject;
using AssemblyCSharp;

public class SkillControllerScript : MonoBehaviour , IEnhancedScrollerDelegate, IReadyListener {
	public EnhancedScroller myScroller;

	public SkillObjectScript ListObject_pf;
	public Text AddValueLabel;
	public GameObject ActiveSkillBtn;
	public GameObject AutoSkillBtn;
    public GameObject AutoSkill_dot;
    public GameObject ActiveSkill_dot;

    public SmallUIScript smallUIscript;

    private bool isShowing = false;
	private static SkillControllerScript instance;

	private int addValue = 1;
	private List<GameCombo> showList = new List<GameCombo> ();
	/// <summary>
	/// Parallel to showList, where true marks an entry taken from an unlocked hero's skill map on
	/// the passive page.
	/// </summary>
	private List<bool> passiveList = new List<bool> ();
	private int size = 8;

	private bool isActiveSkill = true;
	void Awake() {
		instance = this;

		// Registers for the ready callback, which is where Setup first builds the list.
		MissionManager.SubscribeStartGame (this);
	}
	public static SkillControllerScript GetInstance() {
		return instance;
	}

	//EnchnaceScroll InheritFunc
	public int GetNumberOfCells(EnhancedScroller scroller) {
		int value = showList.Count;

		// Returns one cell fewer than there are entries because GetCellView skips list index 1, so
		// 4 entries give 3 cells.
		if (value > 1) {
			value--;
		}
		return value;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
		return ListObject_pf.GetComponent<RectTransform> ().rect.height;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
		// Maps the cell data index to a list index while skipping 1: 0 maps to 0, 1 to 2, and 2 to
		// 3.
		if (dataIndex >= 1) {
			dataIndex++;
		}

		SkillObjectScript cellView = scroller.GetCellView (ListObject_pf) as SkillObjectScript;

		// Forces the cell's z to 0 and keeps its x and y.
		cellView.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (cellView.GetComponent<RectTransform> ().anchoredPosition3D.x, cellView.GetComponent<RectTransform> ().anchoredPosition3D.y, 0);
		cellView.Setup (dataIndex, showList [dataIndex], passiveList[dataIndex]);
		return cellView;
	}
	public void OnReady() {
		Setup ();
	}

	public void Setup(){
		makeList ();
		myScroller.Delegate = this;
		myScroller.ReloadData ();

		Vector3 containerPos = gameObject.transform.parent.Find ("Container").GetComponent<RectTransform>().anchoredPosition3D;

		gameObject.transform.parent.Find ("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (containerPos.x, containerPos.y, 0);

		ListObject_pf.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (1000, 0, 0);
		// Both coin callbacks route to HeroCoinListener, which does nothing unless the panel is
		// showing.
		StaticDataManager.getInstance().SubscribeUpdateCoins( new StaticDataManager.AutoUpdateCallback(HeroCoinListener));
		StaticDataManager.getInstance().SubscribeAutoGenCoins( new StaticDataManager.AutoUpdateCallback(HeroCoinListener));
	}

	public void SetupLite() {
		makeList ();
		// The current scroll position is saved before ReloadData and restored after it, so the
		// rebuild does not move the list.
		float tempPos = myScroller.ScrollPosition;
		myScroller.ReloadData ();
		myScroller.ScrollPosition = tempPos;
		
		Vector3 containerPos = gameObject.transform.parent.Find ("Container").GetComponent<RectTransform>().anchoredPosition3D;
		
		gameObject.transform.parent.Find ("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (containerPos.x, containerPos.y, 0);
	}

	public void Opening(){
        SetTwoDot();
		isShowing = true;
		makeList ();
		float tempPos = myScroller.ScrollPosition;
		myScroller.ReloadData ();
		myScroller.ScrollPosition = tempPos;

		Vector3 containerPos = gameObject.transform.parent.Find ("Container").GetComponent<RectTransform>().anchoredPosition3D;

		gameObject.transform.parent.Find ("Container").GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (containerPos.x, containerPos.y, 0);
	}
	public void Ending(){
		isShowing = false;
	}

	private void HeroCoinListener() {
		// isShowing is set by Opening and cleared by Ending.
		if (!isShowing) {
			return;
		}
        for (int i = 0; i < myScroller.GetActiveCellView().Count; i++) {
            myScroller.GetActiveCellView()[i].GetComponent<SkillObjectScript>().UpdateByCoins(StaticDataManager.getInstance().GetGameProfile());
        }
	}
	public void MakeList() {
		makeList ();
	}

	public void ChangeSkillPage(bool _b) {
		isActiveSkill = _b;
		makeList ();

		// An empty page, such as the passive side with no hero unlocked, falls back to the active
		// page and shows a notice at the pointer. The early return leaves the button sprites
		// unchanged.
		if (showList.Count > 0) {
			myScroller.Delegate = this;
			myScroller.ReloadData ();
		} else {
			isActiveSkill = true;
			makeList ();
			myScroller.Delegate = this;
			myScroller.ReloadData ();
			ShortNoticeWordManager.GetInstance().PlayTextWithPos(Input.mousePosition, GameText.getInstance().Common_NeedToUnlockHeroFirst);
			return;
		}
		if (isActiveSkill) {
			ActiveSkillBtn.GetComponent<SpriteChooser> ().ChangeSprite (0);
	        ActiveSkillBtn.transform.localScale = new Vector3 (1, 1, 1);
			AutoSkillBtn.GetComponent<SpriteChooser> ().ChangeSprite (1);
	        AutoSkillBtn.transform.localScale = new Vector3 (1, 1, 1);
		} else {
			ActiveSkillBtn.GetComponent<SpriteChooser> ().ChangeSprite (1);
	        // A negative x and y scale flips both buttons, paired with swapping which sprite each
	        // one shows.
	        ActiveSkillBtn.transform.localScale = new Vector3 (-1, -1, 1);
			AutoSkillBtn.GetComponent<SpriteChooser> ().ChangeSprite (0);
	        AutoSkillBtn.transform.localScale = new Vector3 (-1, -1, 1);
		}
	}

	//array 만들기
	private void makeList(){
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		showList.Clear ();
		passiveList.Clear ();

        SetTwoDot();
        // Every active skill comes from the entry with key 1 in the main hero map.
        GameCharacter mainHero = profile.getMainHeroMap () [1];

		if (isActiveSkill) {
			foreach ( KeyValuePair<int, GameCombo> p1 in mainHero.getSkillMap() ) {
                if ( p1.Key == 100 ) { // Skip for 'Accompany'
                    continue;
                } else if ( p1.Key >= 3) {
					if (profile.getUserHeroMap()[p1.Key-2].getLevel() > 0) {
						showList.Add(p1.Value);
						passiveList.Add(false);
					}
				} else {
					showList.Add(p1.Value);
					passiveList.Add(false);
				}
			}
		} else {
			foreach ( KeyValuePair<int, GameCharacter> p1 in profile.getUserHeroMap() ) {
				if (p1.Value.getLevel() > 0) {
                    // Each unlocked hero contributes only its skill under key 1.
                    showList.Add (p1.Value.getSkillMap()[1]);
                    passiveList.Add(true);
                }
			}
		}
	}

    private void SetTwoDot() {
        bool[] dotBool = smallUIscript.GetDotBool();

        // Dot visibility comes from slots 1 and 2 of the flags returned by smallUIscript.
        ActiveSkill_dot.SetActive(dotBool[1]);
        AutoSkill_dot.SetActive(dotBool[2]);

    }

	public int GetAddValue() {
		return addValue;
	}
	public void ChangeAddValue() {
		// Cycles 1 to 10 to 50 and back to 1, and any other value leaves addValue unchanged while
		// costs are still refreshed.
		if (addValue == 1) {
			addValue = 10;
			AddValueLabel.text = "+ 10";
		}
		else if (addValue == 10) {
			addValue = 50;
			AddValueLabel.text = "+ 50";
		}
		else if (addValue == 50) {
			addValue = 1;
			AddValueLabel.text = "+ 1";
		}
		Transform temp = transform.parent.Find ("Container");
		// Only children carrying HeroListObjectScript are refreshed, so their costs reflect the
		// new step.
		foreach (Transform child in temp) {
			if ( child.GetComponent<HeroListObjectScript>() != null) {
				child.GetComponent<HeroListObjectScript>().RefreshCost();
			}
		}
        SetTwoDot();
	}
}

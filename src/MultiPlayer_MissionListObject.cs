/*
 * A single mission row in the multiplayer mission list. setUp stores the mission, builds the title
 * with a suggested level, turns the reward command into one or two reward icons with counts, picks
 * a chapter image and shows or hides the selection frame. freahSelectMission later re-checks the
 * frame against a new selected id. selectMission hands the stored mission's title and id to
 * mom.initMission.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using DataObject;

public class MultiPlayer_MissionListObject : MonoBehaviour
{


	public Text missionName;           // 任務名稱
	public Text missionGift_1;           // 任務獎勵
	public Text missionGift_2;           // 任務獎勵
	public Image missionImage;
	public Image GiftImage_1;       // 任務獎勵圖示
	public Image GiftImage_2;

	public Image selectingPG;       // 任務選中狀態方框

	public GameObject Gift_2;

	public MultiPlayer_OpenOrJoinRoom_Manager mom;
	public SpriteChooser sc;                          // 圖片管理器

	private DataObject.MissionSet ms;         // 該列任務資料


	/// <summary>
	/// 刪除列
	/// </summary>
	public void removeObject ()
	{

		Destroy (gameObject);

	}


	/// <summary>
	/// 建立列
	/// </summary>
	/// <param name="_ms"> 任務資料 </param>
	public void setUp (DataObject.MissionSet _ms, int selectingMissionID)
	{
		ms = new DataObject.MissionSet ();
		ms = _ms;


		// The suggested level is the mission id times 150, so mission 3 shows 450.
		missionName.text = _ms.getMissionTitle () + "  (" + GameText.getInstance ().Common_SuggestLevel + " : " + (_ms.getMissionId () * 150) + ")";

		// Each reward entry reads "type:count", and entries are separated by '='.
		string[] dummy = _ms.getUserCommand ().Split ('=');

		// The second reward slot is shown only when there is more than one entry.
		if (dummy.Length > 1) {
			Gift_2.SetActive (true);
		} else {
			Gift_2.SetActive (false);
			missionGift_2.text = string.Empty;
		}

		int giftCount = 1;
		foreach (string perGift in dummy) {
			int giftType = 0;

			// An entry containing "D" uses sprite 12. Otherwise "E" is stripped and one is
			// subtracted, so "E3:5" gives sprite 2 and the text "x5".
			if (perGift.Contains ("D")) {
				giftType = 12;
			} else {
				giftType = int.Parse (perGift.Split (':') [0].Replace ("E", string.Empty)) - 1;
			}

			// 任務獎勵
			if (giftCount == 1) {
				missionGift_1.text = "x" + perGift.Split (':') [1];
				GiftImage_1.sprite = sc.GetSprite (giftType); // 獎勵圖示
			} else {
				missionGift_2.text = "x" + perGift.Split (':') [1]; 
				GiftImage_2.sprite = sc.GetSprite (giftType); // 獎勵圖示
			}

			giftCount++;
		}


		// The id is mapped to 1..10, so id 23 gives 3 and id 20 gives 10. The chapter sprite index
		// is then 13..22.
		int missionGrid = 1;
		if (_ms.getMissionId () % 10 == 0) {
			missionGrid = 10;
		} else {
			missionGrid = _ms.getMissionId () % 10;
		}

		missionImage.sprite = sc.GetSprite (12 + missionGrid); // 任務章節


		// Only the alpha changes: 1 shows the frame and 0 hides it, and the colour is kept.
		if (selectingMissionID == ms.getMissionId ()) {
			selectingPG.color = new Color (selectingPG.color.r, selectingPG.color.g, selectingPG.color.b, 1);
		} else {
			selectingPG.color = new Color (selectingPG.color.r, selectingPG.color.g, selectingPG.color.b, 0);
		}
	}



	/// <summary>
	/// 刷新選中任務狀態
	/// </summary>
	public void freahSelectMission (int selectingMissionID)
	{
		if (selectingMissionID == ms.getMissionId ()) {
			selectingPG.color = new Color (selectingPG.color.r, selectingPG.color.g, selectingPG.color.b, 1);
		} else {
			selectingPG.color = new Color (selectingPG.color.r, selectingPG.color.g, selectingPG.color.b, 0);
		}
	}

	/// <summary>
	/// 點選任務
	/// </summary>
	public void selectMission ()
	{
		mom.initMission (ms.getMissionTitle (), ms.getMissionId ());
	}


}

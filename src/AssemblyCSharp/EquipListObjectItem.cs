/*
 * One entry in the equipment list. SetupItem binds a GameWeapon, takes the icon set whose
 * Identifier matches the current page, fills the name and effect text, and shows either the lock
 * requirement or the unlocked look. A weapon at level 0 or below counts as locked. LockItem shows
 * a diamond price, a hero level or a stage, in that priority. UnLockItem(true) raises the level to
 * 1, equips the weapon on the main hero and saves. OnPressItem equips an unlocked item or previews
 * a locked one and tells WeaponBoardScript which requirement to offer. OnDrag turns pointer
 * movement into scroll velocity for the list.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using ThirdParty.Json.LitJson;
using DataObject;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class EquipListObjectItem : MonoBehaviour
	{

		public GameObject reqPart;
		public GameObject lockBG;
		public GameObject blackMask;

		public UnityEngine.UI.Text diamondReqLabel;

		public UnityEngine.UI.Image levelIcon;
		public UnityEngine.UI.Image diamondIcon;
		public UnityEngine.UI.Image stageIcon;

		public UnityEngine.UI.Button baseButton;
		public UnityEngine.UI.Image equipFrame;

		private int dataIndex;

		/// <summary>
		/// Written only by OnChangeSelect and read only by CheckIsSelect.
		/// </summary>
		private bool isSelected;

		private GameWeapon gameWeaponData;

		public GameObject redDot;


		public WeaponBoardScript weaponBoardScript;
		public GameObject ObjectList;

		/// <summary>
		/// lastPos is the previous pointer position during a drag. firstFrame marks the start of a
		/// drag and is set again by upLevel_down.
		/// </summary>
		private Vector3 lastPos;
		private RectTransform Container_T;
		private bool firstFrame = true;

		public void SetupItem(GameWeapon _gw, GameObject SmallIcon,string currentPage,bool isEquip)
		{
			GameProfile _gp=StaticDataManager.getInstance().GetGameProfile();

			if (isEquip) {
				equipFrame.gameObject.SetActive (true);	
			} else {
				equipFrame.gameObject.SetActive (false);
			}
			this.gameWeaponData = _gw;

			TextInputter ti = this.gameObject.GetComponent<TextInputter> ();


			smallIconSprite _sis=null;
			// SmallIcon carries several smallIconSprite components. The first whose Identifier
			// equals currentPage is used, and if none matches the icon is left as it was.
			foreach(smallIconSprite sis in SmallIcon.GetComponents<smallIconSprite>())
			{
				if(sis.Identifier == currentPage)
				{
					_sis = sis;
					break;
				}
			}
			if (_sis != null) {
				// The item number is the last three digits of the id. For example, 2007 % 1000
				// gives 7, which is used for both the icon and the name lookup.
				int realID = (int)((_gw.getGameWeaponId ()) % 1000);
				GameObject SkillIcon = this.gameObject.transform.Find ("headIcon").gameObject;
				SkillIcon.GetComponent<Image> ().sprite = _sis.GetSprite (realID);
				// The icon is sized to 1.2 times the sprite rect. For example, a 100x80 sprite
				// becomes 120x96.
				SkillIcon.GetComponent<RectTransform> ().sizeDelta = new Vector2 (_sis.GetSprite (realID).rect.width * 1.2f, _sis.GetSprite (realID).rect.height * 1.2f);
			}
			// Locked items at level 0 are tinted to 30 percent grey.
			if (((double)_gw.getGameWeaponLevel ()) == 0) {
				this.gameObject.GetComponent<Image> ().color = new Color (0.3f, 0.3f, 0.3f);
			} else {
				this.gameObject.GetComponent<Image> ().color = new Color (1f, 1f, 1f);
			}

			string des = string.Empty;
			des = GameText.getInstance().GetSkillEffectDesc(_gw.getGameWeaponType(),(double)_gw.getGameWeaponEffectValue());

			ti.PutText (1, des);

			FillInWeaponName();

			// LockItem and UnLockItem read gameWeaponData, so they must run after it is assigned
			// above.
			if (((double)_gw.getGameWeaponLevel ()) <= 0) {
				LockItem ();
			} else {
				this.UnLockItem (false);
			}

			ObscuredInt _maxStage = 0;
			// Key 114 of the user setting map is read as the max stage. If it is missing, the
			// current mission id is used instead and an error is logged.
			if(_gp.getUserSettingMap().ContainsKey(114) == true)
			{
				_maxStage = (int)((double)_gp.getUserSettingMap()[114].getItemValue());
			}
			else
			{
				_maxStage = (int)((double)(_gp.getUserCurrentMissionId()));
				Debug.LogError("maxStage Key is disappearing Again!");
			}


			// The red dot marks an item that can be unlocked without payment now. The item must
			// still be locked, hero 1's level must reach the unlock level, the diamond price must
			// be 0, the max stage must reach the unlock stage, and the item number must not be 0.
			// The board is told about the slot.
			if (((double)_gw.getGameWeaponLevel ()) <= 0 && ((double)_gw.getGameWeaponUnlockLv () <= (double)(_gp.getMainHeroMap () [1].getLevel ())) && ((double)_gw.getGameWeaponPurchaseDiamond () == 0)
				&& ((double)_gw.getGameWeaponUnlockStage () <= (int)(_maxStage)) && (_gw.getGameWeaponId() % 1000 != 0)) {
				this.blackMask.SetActive (false);
				this.redDot.SetActive (true);
				weaponBoardScript.addRedDot(_gw.getGameWeaponApplyTo(), true);
			} else {
				this.redDot.SetActive (false);
			}

		}

		/// <summary>
		/// The lock visuals are always hidden. Only a purchase changes data: the level becomes 1,
		/// the hero switches weapon, hero 1's slot entry gets the id and level, the game saves, and
		/// the red dots and listeners update.
		/// </summary>
		public void UnLockItem(bool isPurchased)
		{
			this.reqPart.SetActive (false);
			this.lockBG.SetActive (false);
			blackMask.SetActive (false);
			if (isPurchased) {
				gameWeaponData.setGameWeaponLevel (1);

				//do the change right away
				int ApplyTo = gameWeaponData.getGameWeaponApplyTo();
				long targetID = gameWeaponData.getGameWeaponId ();
				WarriorManager main = Camera.main.GetComponent<BattleManager> ().GetMainHero();

				main.TrySwitchWeapon(ApplyTo, targetID, isPurchased);

				// The weapon map entry keyed by the ApplyTo slot holds the equipped item. Writing
				// it before SaveGame_Now makes the change persist.
				StaticDataManager.getInstance ().GetGameProfile ().getMainHeroMap () [1].getWeaponMap () [ApplyTo].setGameWeaponId (targetID);
				StaticDataManager.getInstance ().GetGameProfile ().getMainHeroMap () [1].getWeaponMap () [ApplyTo].setGameWeaponLevel (1);

				SaveDataManager.SaveGame_Now ();
				this.redDot.SetActive (false);
				weaponBoardScript.addRedDot (gameWeaponData.getGameWeaponApplyTo (), false);
				GameObject.Find ("BigUI").GetComponent<SmallUIScript> ().CheckWeaponRedDot ();

				MissionBoard.GetInstance().OnUnlockWeapon();
				IntroManager.GetInstance().OnEquipUnlocked();
				SoundFXManager.GetInstance().Play_Unlock_Voice();
			}
		}

		/// <summary>
		/// Shows the lock visuals and then exactly one requirement: the diamond price if above 0,
		/// else the unlock level if above 0, else the mission text with the unlock stage. The stage
		/// text is placed further left than the other two.
		/// </summary>
		public void LockItem()
		{
			this.lockBG.SetActive (true);
			this.reqPart.SetActive (true);
			blackMask.SetActive (true);

			stageIcon.gameObject.SetActive (false);
			levelIcon.gameObject.SetActive (false);
			diamondIcon.gameObject.SetActive (false);

			if ((double)gameWeaponData.getGameWeaponPurchaseDiamond () > 0) {
				diamondIcon.gameObject.SetActive (true);
				diamondReqLabel.text = string.Empty + gameWeaponData.getGameWeaponPurchaseDiamond ();
				diamondReqLabel.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-11.9f, -60.7f, 0);
			} else if ((double)gameWeaponData.getGameWeaponUnlockLv () > 0) {
				levelIcon.gameObject.SetActive (true);
				diamondReqLabel.text = string.Empty + gameWeaponData.getGameWeaponUnlockLv ();
				diamondReqLabel.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-11.9f, -60.7f, 0);
			} else {
				diamondReqLabel.text = GameText.getInstance ().Mission_Text + " : " + gameWeaponData.getGameWeaponUnlockStage ();
				diamondReqLabel.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-45f, -60.7f, 0);
			}
		}

		/// <summary>
		/// Only an item above level 0 is written into the profile's equipped slot. A locked item
		/// still goes to TrySwitchWeapon with isUnlock false, and the game is saved only for
		/// unlocked items.
		/// </summary>
		public void OnPressItem()
		{
			//switch it if condition met, move back home
			SoundFXManager.GetInstance().PlayChangeEquip();
			EquipObjectScript.GetInstance ().UnSelectAllOthers();


			this.equipFrame.gameObject.SetActive (true);
			int ApplyTo = gameWeaponData.getGameWeaponApplyTo();
			long targetID = gameWeaponData.getGameWeaponId ();
			if (((double)gameWeaponData.getGameWeaponLevel ()) > 0){
				StaticDataManager.getInstance ().GetGameProfile ().getMainHeroMap () [1].getWeaponMap () [ApplyTo].setGameWeaponId (targetID);
			}

			WarriorManager main = Camera.main.GetComponent<BattleManager> ().GetMainHero();
			bool isUnlock = ((double)gameWeaponData.getGameWeaponLevel ()) > 0;

			main.TrySwitchWeapon (ApplyTo , targetID, isUnlock);
			if(!isUnlock){
				//update UnlockBtn Condition
				if((double)gameWeaponData.getGameWeaponPurchaseDiamond()>0){
					WeaponBoardScript.GetWeaponBoard().UpdateUnlock(3, (int)(double)gameWeaponData.getGameWeaponPurchaseDiamond(), gameWeaponData.getGameWeaponId(),this);
				}else if((double)gameWeaponData.getGameWeaponUnlockLv()>0){
					WeaponBoardScript.GetWeaponBoard().UpdateUnlock(2, (int)(double)gameWeaponData.getGameWeaponUnlockLv(), gameWeaponData.getGameWeaponId(),this);
				}else if((double)gameWeaponData.getGameWeaponUnlockStage()>0){
					WeaponBoardScript.GetWeaponBoard().UpdateUnlock(1, (int)(double)gameWeaponData.getGameWeaponUnlockStage(), gameWeaponData.getGameWeaponId(),this);
				}

			}else{
				WeaponBoardScript.GetWeaponBoard().HideUnlock();
				SaveDataManager.SaveGame_Now();
			}

			// Slots 1 and 5 start a demo fight. Every other slot returns the hero to standby.
			if (ApplyTo == 5 || ApplyTo ==1) {
				main.DemoFight ();
			} else {
				main.ResumeStandBy ();
			}

			IntroManager.GetInstance().OnEquipChange(this,isUnlock);
		}

		public void OnChangeSelect(bool _bool)
		{
			this.isSelected = _bool;
		}

		public bool CheckIsSelect()
		{
			return isSelected;
		}

		/// <summary>
		/// Picks the name table by ApplyTo. Slot 2 uses the girl hair table when hero 1's element
		/// type is not 0. ApplyTo values outside 1 to 5 leave text slot 0 unchanged.
		/// </summary>
		public void FillInWeaponName()
		{
			int applyTo = gameWeaponData.getGameWeaponApplyTo ();
			int realID = (int)((gameWeaponData.getGameWeaponId()) % 1000);
			TextInputter ti = this.gameObject.GetComponent<TextInputter> ();
			GameProfile _gp=StaticDataManager.getInstance().GetGameProfile();

			if (applyTo == 1) {
				ti.PutText (0, GameText.getInstance ().MainHeroWeapon [realID] );
			} else if (applyTo == 2) {
				if(_gp.getMainHeroMap()[1].getElementType() == 0)
				{
					ti.PutText (0, GameText.getInstance ().MainHeroHair [realID] );
				}
				else
				{
					ti.PutText (0, GameText.getInstance ().MainHeroGirlHair [realID] );
				}
			} else if (applyTo == 3) {
				ti.PutText (0, GameText.getInstance ().MainHeroHat [realID] );
			} else if (applyTo == 4) {
				ti.PutText (0, GameText.getInstance ().MainHeroPower [realID] );
			}else if (applyTo == 5) {
				ti.PutText (0, GameText.getInstance ().MainHeroTrail [realID] );
			}
		}

		public GameWeapon GetWeaponData()
		{
			return gameWeaponData;
		}

		public void upLevel_down()
		{
			this.firstFrame = true;
		}

		/// <summary>
		/// The first call of a drag only records the pointer and pulls a list scrolled past 0..1
		/// back to 0.01 or 0.99. Later calls set the vertical velocity from the movement since the
		/// previous call.
		/// </summary>
		public void OnDrag()
		{
			if (firstFrame) {

				firstFrame = false;

				lastPos = Input.mousePosition;

				if (ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition > 1.0f) {
					ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition = 0.99f;
				} else if (ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition < 0.0f) {
					ObjectList.GetComponent<ScrollRect> ().verticalNormalizedPosition = 0.01f;
				}
			} else {
				Vector3 nowPos = Input.mousePosition;

				// Movement is scaled to a screen height of 750 units and then multiplied by 60.
				// For example, 100 pixels on a 1500-pixel screen gives 50 units and a velocity of
				// 3000.
				float distance = ((nowPos.y - lastPos.y) / Screen.height) * 750;
				ObjectList.GetComponent<ScrollRect> ().velocity = new Vector2 (0, distance * 60);
				lastPos = Input.mousePosition;

			}

		}
	}
}

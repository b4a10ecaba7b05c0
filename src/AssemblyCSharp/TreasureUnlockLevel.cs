/*
 * Drives one building entry in a treasure room. An entry counts as unlocked once the user level
 * from the game profile reaches minimumStarLevelToUnlock, and once set it is never cleared here.
 * RefreshData updates the labels and icons, stores unlock flags for builds 2 and 3, and then calls
 * Setup to tint the part images. Locked parts are faint, brighter while touched, and unlocked
 * parts are fully white. ShowUp must run first because it supplies the masterScript used by
 * OnTouchItselfForUnlock.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
namespace AssemblyCSharp
{
	public class TreasureUnlockLevel : MonoBehaviour
	{
		/// <summary>
		/// Ordered so that part id 1 maps to index 0 in LevelUp.
		/// </summary>
		public Image[] treasureParts;
		ObscuredDouble costOfUpgrade = 0;
		
		TreasureRoomScript masterScript;

		public Text levelLabel;
		public Text costLabel;
		public Text itemNameLabel;
		public Text acquiredLabel;
		public Image levelBg;

		public Image unlockedIcon;
		public Image starIcon;
		
		public int buildId;
		public int roomId;
		public int minimumStarLevelToUnlock;

		int level;
		bool touched;
		int unlockLevel;
		bool unlocked;
		
		/// <summary>
		/// Tint for locked parts when the entry is not touched; selectedAlpha is the tint while it
		/// is touched.
		/// </summary>
		Color alphaColor = new Color (1, 1, 1, 0.235f);
		Color level1AlphaColor = new Color (1, 1, 1, 0.196f);

		Color level1SelectedAlpha = new Color (1, 1, 1, 0.392f);
		Color selectedAlpha = new Color (1, 1, 1, 0.647f);
		// Use this for initialization
		void Start ()
		{
		}

		public void ShowUp (TreasureRoomScript _parent)
		{
			masterScript = _parent;
			LeanTween.alpha (levelBg.gameObject, 1, 0.4f).setFrom (0);
			touched = false;
			RefreshData ();
		}

		public void Setup (bool isTouch)
		{
			// Recomputes the unlock state itself, so it can be called without RefreshData.
			unlockLevel = (int)StaticDataManager.getInstance ().GetGameProfile ().getUserLv ();
			bool isUnlocking = false;

			if (minimumStarLevelToUnlock <= unlockLevel) {
				isUnlocking = true;
				unlocked = true;
			}

			for (int x = 0; x < treasureParts.Length; x++) {
				if (!isUnlocking) {
					if (!isTouch) {
						treasureParts [x].color = alphaColor;
					} else {
						treasureParts [x].color = selectedAlpha;
					}
				} else {
					treasureParts [x].color = Color.white;
				}
			}
			
		}

		public void CheckUnlockStatus ()
		{
			// Records whether the entry was still locked before this refresh.
			bool statusChange = false;
			if (!unlocked) {
				statusChange = true;
			}
			RefreshData ();

			if (unlocked && statusChange) {

			}
		}

		public void RefreshData ()
		{
			unlockLevel = (int)StaticDataManager.getInstance ().GetGameProfile ().getUserLv ();
			bool isUnlocking = false;
			
			if (minimumStarLevelToUnlock <= unlockLevel) {
				isUnlocking = true;
				unlocked = true;

				// Only builds 2 and 3 store an unlock flag in the user settings map; the setter
				// runs on every refresh while unlocked.
				if (buildId == 2) {
					StaticDataManager.setUserSettingMapValue (UserDataIndex.USER_GLORY_HOUSE_UNLOCKED, 1); //Glory
				} else if (buildId == 3) {
					StaticDataManager.setUserSettingMapValue (UserDataIndex.USER_GUILD_TROPHY_UNLOCKED, 1); //Trophy
				}

			}
			
			if (isUnlocking) {
				starIcon.gameObject.SetActive (false);
				costLabel.text = string.Empty ;
				levelLabel.text = string.Empty;
				unlockedIcon.gameObject.SetActive (true);
				acquiredLabel.text = GameText.getInstance ().Text_EnterRoom;
			} else {
				unlockedIcon.gameObject.SetActive (false);
				starIcon.gameObject.SetActive (true);
				costLabel.text = minimumStarLevelToUnlock.ToString ();
				levelLabel.text = GameText.getInstance ().Common_Unlock ;
			}

			// buildId is 1-based, so build 1 reads TreasureRoom_Unlocks[0].
			itemNameLabel.text = GameText.getInstance ().TreasureRoom_Unlocks [buildId - 1];

			// Keeps the current touch highlight: an untouched entry also cancels tweens on
			// levelBg.
			if (!touched) {
				OnCancelTouch ();
			} else {
				Setup (touched);
			}


		}

		public void OnCancelTouch ()
		{
			touched = false;
			LeanTween.cancel (levelBg.gameObject);
			Setup (false);
		}

		/// <summary>
		/// Locked entries show a notice through the parent script, and unlocked ones ask it to
		/// enter the room.
		/// </summary>
		public void OnTouchItselfForUnlock ()
		{
			if (!unlocked) {
				masterScript.OnLockedNotice (buildId);
			} else {
				masterScript.OnClickEnter (buildId);
			}

		}
		
		public void OnTouchItem ()
		{
			SoundFXManager.GetInstance ().PlayChangeEquip ();
			
			// The sound plays on every tap, but the highlight animation runs only on the first
			// touch until OnCancelTouch resets the flag.
			if (touched) {
				return;
			}
			
			touched = true;
			itemNameLabel.gameObject.SetActive (true);
			LeanTween.scale (itemNameLabel.rectTransform, Vector3.one, 0.2f)
				.setEase (LeanTweenType.linear)
					.setFrom (new Vector3 (0.8f, 0.8f, 0.8f));
			
			LeanTween.cancel (levelBg.gameObject);
			LeanTween.scale (levelBg.rectTransform, Vector3.one, 0.8f)
					.setEase (LeanTweenType.punch);
			Setup (true);
		}

		public void LevelUp (int partId)
		{
			// partId is 1-based, so with 3 parts ids 1 to 3 pass this check and animate.
			if (treasureParts.Length >= partId) {
				Image target = treasureParts [partId - 1];
				target.gameObject.SetActive (true);
				target.color = Color.white;
				LeanTween.alpha (target.rectTransform, 1, 0.5f)
						.setFrom (0)
						.setOnComplete (() => {
					LeanTween.scale (target.rectTransform, Vector3.one, 0.5f)
							.setEase (LeanTweenType.punch);	
				});
				
			}
			
			// Refreshes even when partId is out of range, so the labels and tint still update.
			RefreshData ();
			SoundFXManager.GetInstance ().PlayUnlockEquip ();
			
		}

		public bool IsUnlocked ()
		{
			return unlocked;
		}
	}
}

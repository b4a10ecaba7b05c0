/*
 * Runs a treasure-room screen. Rooms 2 to 4 unlock once a stored progress value reaches fixed
 * thresholds. The player picks an item in the current room and unlocks or levels it up by spending
 * cubes, and a star-exp bar shows the player's level. ShowUp is the entry point: it binds the cube
 * label, animates the background in, shows only the parts of the current room, sets each room
 * tab's lock state, may play one new-room reveal, and clears the selection. Selecting an item goes
 * through OnTouchItem into RefreshBarInfo; both upgrade buttons end in OnLevelUpClickInternal,
 * which charges cubes, recomputes the item's effects and totals, and saves. The methods share
 * currentRoomId and currentPage, plus a static instance that Awake sets.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// Expects every inspector reference to be assigned, because Awake and ShowUp use them without
	/// null checks.
	/// </summary>
	public class TreasureRoomScript : MonoBehaviour
	{
		public Image mainBackground;
		public Text roomNameLabel;

		public Image infoBar;

		public Text infoEffectLabel;
		public Text infoTitle;
		public Text infoTotalEffect;
		public Text infoSecondEffect;
		public Text nextUnlockCostLabel;
		public TextMeshProUGUI levelUpCostLabel;
		public TextMeshProUGUI unlockCostLabel;
		public RectTransform referenceLevelUpPtr;

		public GameObject unlockPart;
		public GameObject levelUpPart;
		public RectTransform unlockCostBar;

		public TextMeshProUGUI cubeLabel;

		/// <summary>
		/// Holds every item part across all rooms. Parts are shown or hidden by roomId and selected
		/// by buildId. OnLevelUpClickInternal indexes the array as treasureParts[buildItem - 1], so
		/// the array order must follow buildId starting at 1.
		/// </summary>
		public TreasurePartScript[] treasureParts;

		/// <summary>
		/// Lock overlays for the room 2, 3 and 4 tabs in that order, so lockLabel1 belongs to room
		/// 2. Each must carry a Text component.
		/// </summary>
		public GameObject lockLabel1;
		public GameObject lockLabel2;
		public GameObject lockLabel3;

		private bool isUnlockItem;
		/// <summary>
		/// buildId of the selected item, or 0 when nothing is selected. ClickCurrentPageUpgrade
		/// acts only when it is nonzero, and OnTouchItem compares against it so re-touching the
		/// same item does not replay the bar animation.
		/// </summary>
		private int currentPage;
		private int currentEnter;

		/// <summary>
		/// One-based room number. Room-name lookups index TreasureRoom_Unlocks with currentRoomId -
		/// 1, so it must stay within that array.
		/// </summary>
		private int currentRoomId = 1;

		private static TreasureRoomScript instance;

		/// <summary>
		/// ShowUp tests these thresholds as an ascending chain of less-than checks, so they must
		/// stay ordered room2 &lt; room3 &lt; room4.
		/// </summary>
		private ObscuredInt room2UnlockMission = 200;
		private ObscuredInt room3UnlockMission = 600;
		private ObscuredInt room4UnlockMission = 1000;

		public RectTransform starBar;
		public Image levelExpBar;
		public TextMeshProUGUI levelLabel;
		public TextMeshProUGUI starExpLabel;

		public Image pageSwitch;

		public GameObject room1Button;
		public GameObject room2Button;
		public GameObject room3Button;
		public GameObject room4Button;

		public Text room1Text;
		public Text room2Text;
		public Text room3Text;
		public Text room4Text;

		public GameObject room1ButtonLight;
		public GameObject room2ButtonLight;
		public GameObject room3ButtonLight;
		public GameObject room4ButtonLight;

		public TreasureRoomGain gainInfo;

		public Text notEnoughCubeLabel;
		public Image notEnoughBanner;

		public ParticleSystem levelUpButton_PE;

		/// <summary>
		/// Guards the cube-update subscription so repeated ShowUp calls register the callback only
		/// once.
		/// </summary>
		private bool isSubscribed;

		/// <summary>
		/// Set by ShowIntro and consumed once by OnQuitNotEnoughBanner to move the intro forward.
		/// </summary>
		private bool isIntroNow;

		private HashSet<LootItemScripts> itemList = new HashSet<LootItemScripts>();

		private string effectColor = "FBFF00";

		private bool isOpened = false;

		private bool IsLocked = false;

		private void Awake()
		{
			// On Android and in the macOS editor, every listed label is forced to normal font
			// style; other platforms keep the styles set in the scene.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor)
			{
				infoEffectLabel.fontStyle = FontStyle.Normal;
				room2Text.fontStyle = FontStyle.Normal;
				room1Text.fontStyle = FontStyle.Normal;
				room3Text.fontStyle = FontStyle.Normal;
				room4Text.fontStyle = FontStyle.Normal;

				infoTitle.fontStyle = FontStyle.Normal;
				infoEffectLabel.fontStyle = FontStyle.Normal;
				infoTotalEffect.fontStyle = FontStyle.Normal;
				infoSecondEffect.fontStyle = FontStyle.Normal;
				nextUnlockCostLabel.fontStyle = FontStyle.Normal;
				roomNameLabel.fontStyle = FontStyle.Normal;

				lockLabel1.GetComponent<Text>().fontStyle = FontStyle.Normal;
				lockLabel2.GetComponent<Text>().fontStyle = FontStyle.Normal;
				lockLabel3.GetComponent<Text>().fontStyle = FontStyle.Normal;
			}

			instance = this;

			// Highlights the room 1 tab at start, matching the default currentRoomId of 1.
			room1Text.color = Color.yellow;
			room1ButtonLight.SetActive(true);
			room2ButtonLight.SetActive(false);
			room3ButtonLight.SetActive(false);
			room4ButtonLight.SetActive(false);
			// calAdjust multiplies the drag bounds in place, so it must run only once; a second
			// call would scale them again.
			calAdjust();

		}

		/// <summary>
		/// Returns whichever TreasureRoomScript ran Awake last, or null if none has.
		/// </summary>
		public static TreasureRoomScript GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// Refreshes the whole screen each time it opens: the cube count, background tween, exp
		/// bar, visible parts, tab locks, a possible one-time room reveal, and the room name. It
		/// ends by calling OnTouchItem(0) so no item starts selected.
		/// </summary>
		public void ShowUp()
		{
			if (!isSubscribed)
			{
				isSubscribed = true;
				// The callback reads the profile again on every cube update, so the label follows
				// later balance changes, not just the value at subscription time.
				StaticDataManager.getInstance().SubscribeUpdateCube(() => { cubeLabel.text = FormatUtils.FormatNoDecimal(StaticDataManager.getInstance().GetGameProfile().getUserCoinExpo()); });
			}

			cubeLabel.text = FormatUtils.FormatNoDecimal(StaticDataManager.getInstance().GetGameProfile().getUserCoinExpo());

			// Cancels any running background tween first (for example a fade from ExitOut) so the
			// slide-in and fade-in are not overridden midway.
			LeanTween.cancel(mainBackground.gameObject);
			LeanTween.move(mainBackground.rectTransform, Vector2.zero, 0.7f).setEase(LeanTweenType.easeOutQuad).setFrom(new Vector3(-10, 0, 0));
			LeanTween.alpha(mainBackground.rectTransform, 1, 0.9f).setFrom(0);

			SoundFXManager.GetInstance().SwitchToLouge();

			RefreshExpBar();

			// Every part gets ShowUp(this), whatever its room. Only parts whose roomId equals
			// currentRoomId stay active.
			foreach (var part in treasureParts)
			{
				part.ShowUp(this);
				if (currentRoomId != part.roomId)
				{
					part.gameObject.SetActive(false);
				}
				else
				{
					part.gameObject.SetActive(true);
				}
			}

			// Reads setting 114 and truncates it to int through double. For example, a value of
			// 650 passes the 200 and 600 thresholds but not 1000, so rooms 2 and 3 unlock and room
			// 4 stays locked.
			int currentLevel = (int)(double)StaticDataManager.getUserSettingMapItem(114).getItemValue();

			lockLabel1.GetComponent<Text>().text = GameText.getInstance().Mission_Text + " " + room2UnlockMission + Environment.NewLine + GameText.getInstance().Common_Unlock;
			lockLabel2.GetComponent<Text>().text = GameText.getInstance().Mission_Text + " " + room3UnlockMission + Environment.NewLine + GameText.getInstance().Common_Unlock;
			lockLabel3.GetComponent<Text>().text = GameText.getInstance().Mission_Text + " " + room4UnlockMission + Environment.NewLine + GameText.getInstance().Common_Unlock;

			bool unlockBoard2 = false;
			bool unlockBoard3 = false;
			bool unlockBoard4 = false;

			// Each branch sets all three tabs at once. A locked tab is non-interactable, shows its
			// lock label and hides its name text.
			if (currentLevel < room2UnlockMission)
			{
				room2Button.GetComponent<Button>().interactable = false;
				lockLabel1.SetActive(true);
				room2Text.gameObject.SetActive(false);

				room3Button.GetComponent<Button>().interactable = false;
				lockLabel2.SetActive(true);
				room3Text.gameObject.SetActive(false);

				room4Button.GetComponent<Button>().interactable = false;
				lockLabel3.SetActive(true);
				room4Text.gameObject.SetActive(false);
			}
			else if (currentLevel < room3UnlockMission)
			{
				unlockBoard2 = true;

				room2Button.GetComponent<Button>().interactable = true;
				lockLabel1.SetActive(false);
				room2Text.gameObject.SetActive(true);

				room3Button.GetComponent<Button>().interactable = false;
				lockLabel2.SetActive(true);
				room3Text.gameObject.SetActive(false);

				room4Button.GetComponent<Button>().interactable = false;
				lockLabel3.SetActive(true);
				room4Text.gameObject.SetActive(false);

			}
			else if (currentLevel < room4UnlockMission)
			{
				unlockBoard2 = true;
				unlockBoard3 = true;

				room2Button.GetComponent<Button>().interactable = true;
				lockLabel1.SetActive(false);
				room2Text.gameObject.SetActive(true);

				room3Button.GetComponent<Button>().interactable = true;
				lockLabel2.SetActive(false);
				room3Text.gameObject.SetActive(true);

				room4Button.GetComponent<Button>().interactable = false;
				lockLabel3.SetActive(true);
				room4Text.gameObject.SetActive(false);

			}
			else
			{
				unlockBoard2 = true;
				unlockBoard3 = true;
				unlockBoard4 = true;

				room2Button.GetComponent<Button>().interactable = true;
				lockLabel1.SetActive(false);
				room2Text.gameObject.SetActive(true);

				room3Button.GetComponent<Button>().interactable = true;
				lockLabel2.SetActive(false);
				room3Text.gameObject.SetActive(true);

				room4Button.GetComponent<Button>().interactable = true;
				lockLabel3.SetActive(false);
				room4Text.gameObject.SetActive(true);
			}

			// At most one reveal plays per ShowUp because of the else-if chain. Each flag is set
			// to 1 before the animation, so a reveal never repeats. If rooms 2 and 3 unlock
			// together, room 2's reveal plays now and room 3's plays on the next ShowUp.
			if (StaticDataManager.getUserSettingMapItem(147).getItemValue() == 0 && unlockBoard2)
			{
				StaticDataManager.setUserSettingMapValue(147, 1);
				gainInfo.gameObject.SetActive(true);

				// Once the reveal finishes, it clears the selection, punch-scales the new tab, and
				// then hides gainInfo.
				gainInfo.ShowGetNewRoom(2, room2Button.GetComponent<RectTransform>().anchoredPosition3D, () => {
					OnTouchItem(0);
					LeanTween.scale(room2Button.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.punch).setOnComplete(() =>
					{
						gainInfo.gameObject.SetActive(false);
					});
				});
			}
			else if (StaticDataManager.getUserSettingMapItem(148).getItemValue() == 0 && unlockBoard3)
			{
				StaticDataManager.setUserSettingMapValue(148, 1);
				gainInfo.gameObject.SetActive(true);

				gainInfo.ShowGetNewRoom(3, room3Button.GetComponent<RectTransform>().anchoredPosition3D, () => {
					OnTouchItem(0);
					LeanTween.scale(room3Button.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.punch).setOnComplete(() =>
					{
						gainInfo.gameObject.SetActive(false);
					});
				});
			}
			else if (StaticDataManager.getUserSettingMapItem(151).getItemValue() == 0 && unlockBoard4)
			{
				StaticDataManager.setUserSettingMapValue(151, 1);
				gainInfo.gameObject.SetActive(true);

				gainInfo.ShowGetNewRoom(4, room4Button.GetComponent<RectTransform>().anchoredPosition3D, () => {
					OnTouchItem(0);
					LeanTween.scale(room4Button.gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.punch).setOnComplete(() =>
					{
						gainInfo.gameObject.SetActive(false);
					});
				});
			}

			roomNameLabel.text = GameText.getInstance().TreasureRoom_Unlocks[currentRoomId - 1];
			// Every item shares this unlock price; OnLevelUpClickInternal sets it again after each
			// purchase.
			nextUnlockCostLabel.text = FormatUtils.FormatNoDecimal(FormulaUtils.CalculateNextUnlockCube());
			OnTouchItem(0);
		}

		/// <summary>
		/// Changes the shown room and announces its name on the banner. When roomId already equals
		/// currentRoomId, the switching block is skipped and only the banner plays. roomId is
		/// expected to be 1 to 4; other values highlight no tab.
		/// </summary>
		public void SwitchToNextRoom(int roomId)
		{
			if (currentRoomId != roomId)
			{
				// Clears the selection before the parts are swapped so the old room's item does
				// not stay selected.
				OnTouchItem(0);

				SoundFXManager.GetInstance().PlayTreasureRoomWalk();

				// The background sprite is chosen by zero-based index, so room 1 uses sprite 0.
				mainBackground.sprite = GetComponent<SpriteResourceChooser>().ChooseSprite(roomId - 1);

				currentRoomId = roomId;

				room1ButtonLight.SetActive(false);
				room2ButtonLight.SetActive(false);
				room3ButtonLight.SetActive(false);
				room4ButtonLight.SetActive(false);

				room1Text.color = Color.white;
				room2Text.color = Color.white;
				room3Text.color = Color.white;
				room4Text.color = Color.white;

				if (roomId == 1)
				{
					room1ButtonLight.SetActive(true);
					room1Text.color = Color.yellow;
				}
				else if (roomId == 2)
				{
					room2ButtonLight.SetActive(true);
					room2Text.color = Color.yellow;
				}
				else if (roomId == 3)
				{
					room3ButtonLight.SetActive(true);
					room3Text.color = Color.yellow;
				}
				else if (roomId == 4)
				{
					room4ButtonLight.SetActive(true);
					room4Text.color = Color.yellow;
				}

				foreach (var part in treasureParts)
				{
					part.ShowUp(this);
					if (currentRoomId != part.roomId)
					{
						part.gameObject.SetActive(false);
					}
					else
					{
						part.gameObject.SetActive(true);
					}
				}

				// Covers the screen in opaque black, then fades it out over 0.5 s as a page
				// transition.
				pageSwitch.color = new Color(0, 0, 0, 1);
				LeanTween.alpha(pageSwitch.rectTransform, 0, 0.5f);
			}

			roomNameLabel.text = GameText.getInstance().TreasureRoom_Unlocks[currentRoomId - 1];

			// Reuses the not-enough banner to show the room name. It slides in over 0.3 s, waits 1
			// s, then fades over 0.3 s and hides itself, unlike the other banner uses, which stay
			// until OnQuitNotEnoughBanner.
			notEnoughCubeLabel.alignment = TextAnchor.LowerCenter;
			notEnoughCubeLabel.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
			notEnoughCubeLabel.text = GameText.getInstance().TreasureRoom_Unlocks[currentRoomId - 1];
			notEnoughBanner.gameObject.SetActive(true);

			// Cancels earlier banner tweens so an older fade-out cannot hide the new message.
			LeanTween.cancel(notEnoughCubeLabel.gameObject);
			LeanTween.cancel(notEnoughBanner.gameObject);

			LeanTween.alpha(notEnoughBanner.rectTransform, 1, 0.3f).setFrom(0);
			LeanTween.move(notEnoughBanner.rectTransform, new Vector3(0, 0, 0), 0.3f).setFrom(new Vector3(0, -40, 0)).setOnComplete(() =>
			{
				LeanTween.alpha(notEnoughBanner.rectTransform, 0, 0.3f).setOnComplete(() => { notEnoughBanner.gameObject.SetActive(false); }).setDelay(1);
			});
		}

		/// <summary>
		/// Adds exp, truncated to int, to the current energy, then levels up while the energy
		/// covers the base. Each step subtracts the base and takes the next base from
		/// CalculateExpBase. For example, at level 1 with 3 of 5, adding 10 gives 13, so level 2
		/// with 8 left against a base of 10, and the loop stops.
		/// </summary>
		public void AddStarExp(ObscuredDouble exp)
		{
			DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();

			profile.setUserCurrentEnergy((ObscuredInt)profile.getUserCurrentEnergy() + (int)exp);
			bool canLevelUp = false;
			// The base > 0 test stops the loop from running forever when the base is zero.
			while (profile.getUserCurrentEnergy() >= profile.getUserBaseEnergy() && profile.getUserBaseEnergy() > 0)
			{
				canLevelUp = true;
				profile.setUserLv((ObscuredInt)profile.getUserLv() + 1);
				profile.setUserCurrentEnergy((ObscuredInt)profile.getUserCurrentEnergy() - profile.getUserBaseEnergy());
				profile.setUserBaseEnergy(CalculateExpBase(profile.getUserLv()));
			}

			// Copies the new level into setting 143 so it is stored alongside the profile.
			profile.getUserSettingMap()[143].setItemValue((ObscuredDouble)(int)profile.getUserLv());

			string outputLevel = FormatUtils.FormatNoDecimal(profile.getUserLv());
			levelLabel.text = outputLevel;

			string outputSep = "/";
			string outputStarExp = "" + profile.getUserCurrentEnergy() + outputSep + profile.getUserBaseEnergy();
			starExpLabel.text = outputStarExp;

			// Progress is capped at 1 so the bar never grows past its full width of 100.
			float progress = Mathf.Min(1, (int)profile.getUserCurrentEnergy() / (float)profile.getUserBaseEnergy());

			levelExpBar.rectTransform.sizeDelta = new Vector2(100 * progress, 100);

			// The punch plays only if the label is not already tweening, so rapid exp gains do not
			// stack scale tweens.
			if (canLevelUp && !LeanTween.isTweening(levelLabel.gameObject))
			{
				LeanTween.scale(levelLabel.rectTransform, Vector3.one, 0.8f).setEase(LeanTweenType.punch);
			}

			if (!LeanTween.isTweening(starExpLabel.gameObject))
			{
				LeanTween.scale(starExpLabel.rectTransform, Vector3.one, 0.8f).setEase(LeanTweenType.punch);
			}
		}

		/// <summary>
		/// Redraws the level and exp bar without levelling up. It raises the level to at least 1
		/// and rebuilds the base from CalculateExpBase, overwriting the stored base. Energy above
		/// the base leaves the bar clamped at full.
		/// </summary>
		public void RefreshExpBar()
		{
			DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();

			if ((int)profile.getUserLv() < 1)
			{
				profile.setUserLv(1);
			}

			profile.setUserBaseEnergy(CalculateExpBase(profile.getUserLv()));

			string outputLevel = FormatUtils.FormatNoDecimal(profile.getUserLv());
			levelLabel.text = outputLevel;

			string outputSep = "/";
			string outputStarExp = "" + profile.getUserCurrentEnergy() + outputSep + profile.getUserBaseEnergy();
			starExpLabel.text = outputStarExp;

			float progress = Mathf.Min(1, (int)profile.getUserCurrentEnergy() / (float)profile.getUserBaseEnergy());

			levelExpBar.rectTransform.sizeDelta = new Vector2(100 * progress, 100);
		}

		public void CheckIfAnyUnlockItem()
		{
		}

		public void OnClickEnter(int room)
		{
			SwitchToNextRoom(room);
		}

		/// <summary>
		/// Selects the part whose buildId equals itemId and calls OnCancelTouch on every other
		/// part. The info bar is refilled and slides in only when the selection changes. itemId 0
		/// resets currentPage, hides the info bar and brings back the unlock-cost bar; any other id
		/// pushes that bar off to x = 900.
		/// </summary>
		public void OnTouchItem(int itemId)
		{
			isUnlockItem = false;
			currentEnter = 0;
			foreach (var part in treasureParts)
			{
				if (itemId == part.buildId)
				{
					part.OnTouchItem();

					if (currentPage != itemId)
					{
						currentPage = itemId;
						RefreshBarInfo(part, itemId);

						LeanTween.move(infoBar.rectTransform, new Vector3(46, -336.5f, 0), 0.3f).setFrom(new Vector3(46, -460, 0)).setEase(LeanTweenType.easeOutCubic);

						// Selecting item 1 notifies IntroManager.
						if (itemId == 1)
						{
							IntroManager.GetInstance().OnTapLootItem();
						}
					}
				}
				else
				{
					part.OnCancelTouch();
				}
			}

			if (itemId == 0)
			{
				currentPage = 0;
				LeanTween.move(infoBar.rectTransform, new Vector3(46, -500, 0), 0.3f);
				LeanTween.move(unlockCostBar, new Vector3(581.8f, -333.3f, 0), 0.3f);
			}
			else
			{
				LeanTween.move(unlockCostBar, new Vector3(900, -333.3f, 0), 0.3f);
			}
		}

		/// <summary>
		/// Fills the info bar for one item: the level and name title, the total effect, the
		/// next-level preview, the cost area and the secondary effect. Item names are indexed with
		/// itemId - 1 and effect names with weapon type - 1.
		/// </summary>
		public void RefreshBarInfo(TreasurePartScript part, int itemId)
		{
			string outputLevel = "Lv." + FormatUtils.FormatNoDecimal(part.GetCacheItem().getGameWeaponLevel());
			// An item at level 0 or below shows blank padding in place of its level.
			if (part.GetCacheItem().getGameWeaponLevel() <= 0)
			{
				outputLevel = "         ";
			}

			// A max level of 999 or more is shown without a cap in the title.
			if (part.GetCacheItem().getGameWeaponMaxLevel() < 999)
			{
				infoTitle.text = outputLevel + "  " + GameText.getInstance().TreasureRoom_Items[itemId - 1] + " (" + GameText.getInstance().Weapon_MaxLv + " " + part.GetCacheItem().getGameWeaponMaxLevel() + ")";
			}
			else
			{
				infoTitle.text = outputLevel + "  " + GameText.getInstance().TreasureRoom_Items[itemId - 1];
			}

			string infoText = GameText.getInstance().SuperTool_Effect[part.GetCacheItem().getGameWeaponType() - 1];

			if (part.GetCacheItem().getGameWeaponNextLevelAddValue() > 0)
			{
				string output = " +" + FormatUtils.FormatOneDecimal(part.GetCacheItem().getGameWeaponNextLevelAddValue()) + "%";


				// The type 37 total and preview are multiplied by the user level. For example, an
				// effect of 0.5 at user level 12 shows (+6.0%).
				if (part.GetCacheItem().getGameWeaponType() == 37)
				{
					infoTotalEffect.text = infoText + " (+" + FormatUtils.FormatOneDecimal(part.GetCacheItem().getGameWeaponEffectValue() * (int)StaticDataManager.getInstance().GetGameProfile().getUserLv()) + "%)";
					output = " +" + FormatUtils.FormatOneDecimal(part.GetCacheItem().getGameWeaponNextLevelAddValue() * (int)StaticDataManager.getInstance().GetGameProfile().getUserLv()) + "%";
				}
				else
				{
					infoTotalEffect.text = infoText + " +" + FormatUtils.FormatOneDecimal(part.GetCacheItem().getGameWeaponEffectValue()) + "%";

					// For types 1, 2, 4 and 13, the preview adds half the current level. For
					// example, an add value of 2 at level 6 shows +5.0%.
					if (part.GetCacheItem().getGameWeaponType() == 1 || part.GetCacheItem().getGameWeaponType() == 4 || part.GetCacheItem().getGameWeaponType() == 2 || part.GetCacheItem().getGameWeaponType() == 13)
					{
						output = " +" + FormatUtils.FormatOneDecimal(part.GetCacheItem().getGameWeaponNextLevelAddValue() + part.GetCacheItem().getGameWeaponLevel() / 2) + "%";
					}
				}

				infoEffectLabel.text = GameText.getInstance().Text_NextLevel + MelsatixUtils.colorWord(output, effectColor);
			}
			else
			{
				// When the add value is not positive, the preview and total are written without a
				// plus sign.
				string output = " " + FormatUtils.FormatOneDecimal(part.GetCacheItem().getGameWeaponNextLevelAddValue()) + "%";
				infoTotalEffect.text = infoText + " " + FormatUtils.FormatOneDecimal(part.GetCacheItem().getGameWeaponEffectValue()) + "%";
				infoEffectLabel.text = GameText.getInstance().Text_NextLevel + MelsatixUtils.colorWord(output, effectColor);
			}

			// Shows the level-up area by default; only a locked item switches to the unlock area
			// below.
			unlockPart.gameObject.SetActive(false);
			levelUpPart.gameObject.SetActive(true);

			// The max-level test comes first, so a maxed item shows the max label rather than a
			// cost.
			if (part.GetCacheItem().getGameWeaponMaxLevel() <= part.GetCacheItem().getGameWeaponLevel())
			{
				levelUpCostLabel.text = GameText.getInstance().Weapon_MaxLv;
			}
			else if (part.GetCacheItem().getGameWeaponLevel() <= 0)
			{
				unlockPart.gameObject.SetActive(true);
				levelUpPart.gameObject.SetActive(false);
				unlockCostLabel.text = FormatUtils.FormatNoDecimal(FormulaUtils.CalculateNextUnlockCube());
			}
			else
			{
				levelUpCostLabel.text = FormatUtils.FormatNoDecimal(CostOfUpgrade(part.GetCacheItem().getGameWeaponLevel(), part.GetCacheItem().getGameWeaponNextLevelUpCost()));
			}

			// Looks up the item's base row by weapon id to show the secondary effect and its
			// per-level gain. Any exception leaves infoSecondEffect showing its earlier text.
			try
			{
				GameWeapon gw = AchievementDatabase.getInstatnce().getMainBuildingTable()[(int)part.GetCacheItem().getGameWeaponId()];
				infoSecondEffect.text = GameText.getInstance().SuperTool_Effect[12] + " +" + FormatUtils.FormatNoDecimal(part.GetCacheItem().getGameWeaponEffectValue2()) + "% " + MelsatixUtils.colorWord("(+%" + FormatUtils.FormatNoDecimal(gw.getGameWeaponEffectValue2()) + ")", "ffff00");
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Upgrades the item selected in the info bar; its effects are anchored at
		/// referenceLevelUpPtr rather than at the part's own button.
		/// </summary>
		public void ClickCurrentPageUpgrade()
		{
			if (currentPage != 0)
			{
				OnLevelUpClickInternal(currentPage, true);
			}
		}

		/// <summary>
		/// Upgrades the item from its own part button; the stars and particles appear at that
		/// button.
		/// </summary>
		public void OnLevelUpClick(int buildItem)
		{
			OnLevelUpClickInternal(buildItem, false);
		}

		/// <summary>
		/// Explains that a room is locked. The banner stays up until OnQuitNotEnoughBanner closes
		/// it.
		/// </summary>
		public void OnLockedNotice(int lockedRoom)
		{
			SoundFXManager.GetInstance().PlayCancelButton();

			notEnoughCubeLabel.text = MelsatixUtils.colorWord(GameText.getInstance().TreasureRoom_Unlocks[lockedRoom - 1], "ffff00") + "\n" + GameText.getInstance().Common_Locked;
			notEnoughCubeLabel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 14.9f, 0);
			notEnoughCubeLabel.alignment = TextAnchor.UpperCenter;
			notEnoughBanner.gameObject.SetActive(true);

			LeanTween.cancel(notEnoughCubeLabel.gameObject);
			LeanTween.cancel(notEnoughBanner.gameObject);

			LeanTween.alpha(notEnoughBanner.rectTransform, 1, 0.3f).setFrom(0);
			LeanTween.move(notEnoughBanner.rectTransform, new Vector3(0, 0, 0), 0.3f).setFrom(new Vector3(0, -40, 0));
		}

		/// <summary>
		/// Buys an unlock or a level for one item. Affordability is checked before the max-level
		/// check, so a maxed item without enough cubes shows the not-enough message. On success it
		/// charges the cost, adds a level, recomputes the effect values from the base table,
		/// animates, updates the item count and level totals, refreshes hero values and saves.
		/// </summary>
		private void OnLevelUpClickInternal(int buildItem, bool pressOnPageButton)
		{
			GameProfile profile = StaticDataManager.getInstance().GetGameProfile();

			// buildItem serves both as the key into the item library and, minus 1, as the index
			// into treasureParts.
			GameWeapon userItem = profile.getUserItemLibrary()[buildItem];

			ObscuredInt actualCost = 0;
			if (userItem.getGameWeaponLevel() > 0)
			{
				actualCost = CostOfUpgrade(userItem.getGameWeaponLevel(), userItem.getGameWeaponNextLevelUpCost());
			}
			else
			{
				actualCost = FormulaUtils.CalculateNextUnlockCube();
			}

			// Compares the cube balance against the price: CostOfUpgrade for an owned item, or the
			// shared unlock price at level 0.
			if (profile.getUserCoinExpo() >= actualCost)
			{
				if (userItem.getGameWeaponLevel() >= userItem.getGameWeaponMaxLevel())
				{
					SoundFXManager.GetInstance().PlayCancelButton();

					notEnoughCubeLabel.text = GameText.getInstance().Weapon_MaxLv;
					notEnoughCubeLabel.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 14.9f, 0);
					notEnoughCubeLabel.alignment = TextAnchor.UpperCenter;
					notEnoughBanner.gameObject.SetActive(true);

					LeanTween.cancel(notEnoughCubeLabel.gameObject);
					LeanTween.cancel(notEnoughBanner.gameObject);

					LeanTween.alpha(notEnoughBanner.rectTransform, 1, 0.3f).setFrom(0);
					LeanTween.move(notEnoughBanner.rectTransform, new Vector3(0, 0, 0), 0.3f).setFrom(new Vector3(0, -40, 0));
					return;
				}

				if (userItem.getGameWeaponLevel() == 0)
				{
					SoundFXManager.GetInstance().PlayGreatLevelUp();
				}
				else
				{
					SoundFXManager.GetInstance().PlayLevelUp();
				}

				// Subtracts the cost, floors the result at 0, and passes it as a float.
				StaticDataManager.getInstance().UpdateSpaceCube(Mathf.Max(0f, (float)((double)profile.getUserCoinExpo() - actualCost)));
				// Raises the level by one, never past the item's max level.
				userItem.setGameWeaponLevel(Math.Min(userItem.getGameWeaponMaxLevel(), userItem.getGameWeaponLevel() + 1));

				GameWeapon gw = AchievementDatabase.getInstatnce().getMainBuildingTable()[(int)userItem.getGameWeaponId()];

				if (userItem.getGameWeaponType() == 1 || userItem.getGameWeaponType() == 4 || userItem.getGameWeaponType() == 2 || userItem.getGameWeaponType() == 13)
				{
					// For level L, the effect is E + A(L-1) + (L+1)L/4, using the base effect E
					// and add value A from the table. For example, L=3, A=2, E=5 gives 5 + 4 + 3 =
					// 12.
					userItem.setGameWeaponEffectValue(gw.getGameWeaponNextLevelAddValue() * ((double)userItem.getGameWeaponLevel() - 1) + (double)gw.getGameWeaponEffectValue() + ((double)userItem.getGameWeaponLevel() + 1) * (double)userItem.getGameWeaponLevel() / 4);
				}
				else
				{
					// Other types grow linearly: L=3, A=2, E=5 gives 9.
					userItem.setGameWeaponEffectValue(gw.getGameWeaponNextLevelAddValue() * ((double)userItem.getGameWeaponLevel() - 1) + (double)gw.getGameWeaponEffectValue());
				}

				// This works out to the base secondary value times L. For example, a base of 4 at
				// level 3 gives 12.
				userItem.setGameWeaponEffectValue2(gw.getGameWeaponEffectValue2() * ((double)userItem.getGameWeaponLevel() - 1) + (double)gw.getGameWeaponEffectValue2());

				// The second argument is true only on the first unlock, when the level becomes 1.
				treasureParts[buildItem - 1].LevelUp((int)(double)userItem.getGameWeaponLevel(), userItem.getGameWeaponLevel() == 1);


				IntroManager.GetInstance().OnTreasureRoomUnlock();

				MissionBoard.GetInstance().OnUnlockTreasureItem();

				if (!pressOnPageButton)
				{
					// Costs under 10 pass 1 and the cost; larger costs pass the cost divided by 10
					// and 10. For example, a cost of 250 passes 25 and 10.
					if (actualCost < 10)
					{
						StarEmitterManager2D.GetInstance().EmitNoRandomRT(1, treasureParts[buildItem - 1].levelUpButton.rectTransform, actualCost);
					}
					else
					{
						ObscuredDouble dd = (int)actualCost / 10d;
						StarEmitterManager2D.GetInstance().EmitNoRandomRT(dd, treasureParts[buildItem - 1].levelUpButton.rectTransform, 10);
					}

					// Moves the particle system under the clicked button's parent and onto its
					// position. Stop then Play restarts the effect even if it was still playing.
					levelUpButton_PE.transform.SetParent(treasureParts[buildItem - 1].levelUpButton.gameObject.transform.parent);
					levelUpButton_PE.transform.position=treasureParts[buildItem - 1].levelUpButton.transform.position;
					levelUpButton_PE.Stop();
					levelUpButton_PE.Play();
				}
				else
				{
					if (actualCost < 10)
					{
						StarEmitterManager2D.GetInstance().EmitNoRandomRT(1, referenceLevelUpPtr, actualCost);
					}
					else
					{
						ObscuredDouble dd = (int)actualCost / 10d;
						StarEmitterManager2D.GetInstance().EmitNoRandomRT(dd, referenceLevelUpPtr, 10);
					}

					// Reactivates the info bar's level-up area before the particles are placed at
					// its cost label.
					levelUpPart.SetActive(true);

					levelUpButton_PE.transform.SetParent(levelUpCostLabel.gameObject.transform.parent);
					levelUpButton_PE.transform.position=levelUpCostLabel.transform.position;
					levelUpButton_PE.Stop();
					levelUpButton_PE.Play();
				}

				// Rewrites the info bar for the upgraded item, which also swaps the unlock area
				// for the level-up area after a first unlock.
				RefreshBarInfo(treasureParts[buildItem - 1], buildItem);

				// Counts owned items and sums their levels across the whole library, not just this
				// room. For example, levels 3, 0 and 2 give a count of 2 and a total of 5.
				int totalLevelItemCount = 0;
				ObscuredDouble totalLevel = (ObscuredDouble)0;
				foreach (GameWeapon gameWeapon in profile.getUserItemLibrary().Values)
				{
					if (gameWeapon.getGameWeaponLevel() > 0)
					{
						totalLevelItemCount++;
						totalLevel = (ObscuredDouble)((double)totalLevel + gameWeapon.getGameWeaponLevel());
					}
				}

				profile.setUserCurrentModelId(totalLevelItemCount);

				// Updates the unlock-price label now that one more item is owned.
				nextUnlockCostLabel.text = FormatUtils.FormatNoDecimal(FormulaUtils.CalculateNextUnlockCube());

				StaticDataManager.setUserSettingMapValue(144, totalLevelItemCount);
				StaticDataManager.setUserSettingMapValue(146, totalLevel);

				FormulaUtils.RefreshMainHero(profile);
				FormulaUtils.RefreshAllHeroCost(profile);

				// Saves at once so the spent cubes and new level are persisted together.
				SaveDataManager.SaveGame_Now();
			}
			else
			{
				SoundFXManager.GetInstance().PlayCancelButton();

				notEnoughCubeLabel.alignment = TextAnchor.MiddleCenter;
				// Fills the message's <VALUE1> and <VALUE2> placeholders with highlighted text and
				// turns <LINE> into a newline.
				notEnoughCubeLabel.text = GameText.getInstance().Text_Cube_Not_EnoughMain.Replace("<VALUE1>", MelsatixUtils.colorWord(GameText.getInstance().Text_TimeTravel, "ffff00")).Replace("<VALUE2>", MelsatixUtils.colorWord(GameText.getInstance().Text_KillingBoss, "ffff00")).Replace("<LINE>", "\n");
				notEnoughBanner.gameObject.SetActive(true);

				LeanTween.cancel(notEnoughCubeLabel.gameObject);
				LeanTween.cancel(notEnoughBanner.gameObject);

				LeanTween.alpha(notEnoughBanner.rectTransform, 1, 0.3f).setFrom(0);
				LeanTween.move(notEnoughBanner.rectTransform, new Vector3(0, 0, 0), 0.3f).setFrom(new Vector3(0, -40, 0));
			}
		}

		/// <summary>
		/// Fades out and hides the shared banner. If the banner came from ShowIntro, it advances
		/// the intro exactly once.
		/// </summary>
		public void OnQuitNotEnoughBanner()
		{
			LeanTween.cancel(notEnoughCubeLabel.gameObject);
			LeanTween.cancel(notEnoughBanner.gameObject);

			LeanTween.alpha(notEnoughBanner.rectTransform, 0, 0.3f).setOnComplete(() => { notEnoughBanner.gameObject.SetActive(false); });

			if (isIntroNow)
			{
				isIntroNow = false;
				IntroManager.GetInstance().OnClickRoomIntro();
			}
		}

		/// <summary>
		/// Level 0 or below returns the base cost truncated. Otherwise the cost is base + base ×
		/// 1.2^(level-1), truncated. For example, a base of 100 costs 200 at level 1 and 244 at
		/// level 3.
		/// </summary>
		public static ObscuredInt CostOfUpgrade(double level, double baseCost)
		{
			if (level <= 0)
			{
				return (ObscuredInt)(int)baseCost;
			}

			return (ObscuredInt)(int)(baseCost + baseCost * System.Math.Pow(1.2, level - 1));
		}

		/// <summary>
		/// Deselects every part except the given one; a null argument deselects them all.
		/// </summary>
		public void CancelSelectExceptItself(TreasurePartScript itself)
		{
			foreach (var part in treasureParts)
			{
				if (itself == part)
				{
					continue;
				}

				part.OnCancelTouch();
			}
		}

		/// <summary>
		/// Reverses ShowUp's entrance: it slides the background right, fades it out and restores
		/// the battle audio. It then refreshes hero costs, the main hero and the attack label so
		/// upgrades made here take effect. The item selection is left as it was.
		/// </summary>
		public void ExitOut()
		{
			LeanTween.cancel(mainBackground.gameObject);
			LeanTween.move(mainBackground.rectTransform, new Vector3(10, 0), 0.7f);
			LeanTween.alpha(mainBackground.rectTransform, 0, 0.9f);

			SoundFXManager.GetInstance().SwitchBackToBattle();

			DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
			FormulaUtils.RefreshAllHeroCost(profile);
			FormulaUtils.RefreshMainHero(profile);

			BigUIScript.GetInstance().RefreshAttackLabel();
		}

		/// <summary>
		/// Returns the exp needed to leave the given level: a table up to 34, then 20000 more per
		/// level. For example, level 36 needs 160000, and any level of 1 or below needs 5.
		/// </summary>
		public int CalculateExpBase(int level)
		{
			if (level <= 1)
			{
				return 5;
			}
			else if (level == 2)
			{
				return 10;
			}
			else if (level == 3)
			{
				return 20;
			}
			else if (level == 4)
			{
				return 40;
			}
			else if (level == 5)
			{
				return 50;
			}
			else if (level == 6)
			{
				return 100;
			}
			else if (level == 7)
			{
				return 120;
			}
			else if (level == 8)
			{
				return 200;
			}
			else if (level == 9)
			{
				return 200;
			}
			else if (level == 10)
			{
				return 350;
			}
			else if (level == 11)
			{
				return 500;
			}
			else if (level == 12)
			{
				return 650;
			}
			else if (level == 13)
			{
				return 800;
			}
			else if (level == 14)
			{
				return 1000;
			}
			else if (level == 15)
			{
				return 1200;
			}
			else if (level == 16)
			{
				return 1500;
			}
			else if (level == 17)
			{
				return 1800;
			}
			else if (level == 18)
			{
				return 2000;
			}
			else if (level == 19)
			{
				return 2500;
			}
			else if (level == 20)
			{
				return 3000;
			}
			else if (level == 21)
			{
				return 4000;
			}
			else if (level == 22)
			{
				return 6000;
			}
			else if (level == 23)
			{
				return 8000;
			}
			else if (level == 24)
			{
				return 10000;
			}
			else if (level == 25)
			{
				return 12000;
			}
			else if (level == 26)
			{
				return 15000;
			}
			else if (level == 27)
			{
				return 20000;
			}
			else if (level == 28)
			{
				return 25000;
			}
			else if (level == 29)
			{
				return 30000;
			}
			else if (level == 30)
			{
				return 50000;
			}
			else if (level == 31)
			{
				return 60000;
			}
			else if (level == 32)
			{
				return 80000;
			}
			else if (level == 33)
			{
				return 100000;
			}
			else if (level == 34)
			{
				return 120000;
			}
			else if (level > 34)
			{
				return 120000 + (level - 34) * 20000;
			}

			return 999999999;
		}


		#region drag
		private float dragSpeed = 1000;
		private float endSpeed = 0.02f;

		/// <summary>
		/// Horizontal limits that interia clamps the background to; calAdjust scales them once in
		/// Awake.
		/// </summary>
		public float Max_CAM_X = 580;
		public float Min_CAM_X = -580;

		public float cameraAdjust = 0;

		private Vector3 lastPos;
		private float speed = 0;

		void Update()
		{

		}

		/// <summary>
		/// Scales the drag limits by the screen aspect. When width/height equals the constant the
		/// factor is 1, and wider screens shrink it. For example, an aspect of 2.0 gives about
		/// 0.889, so ±580 becomes about ±515.8.
		/// </summary>
		private void calAdjust()
		{
			cameraAdjust = (1.7786666f - (float)Screen.width / (float)Screen.height) / 2.0f + 1.0f;
			Max_CAM_X = Max_CAM_X * cameraAdjust;
			Min_CAM_X = Min_CAM_X * cameraAdjust;
		}

		/// <summary>
		/// Shows the room intro on the shared banner and sets isIntroNow. It does not reset the
		/// label's alignment or position, so these stay as the previous banner left them.
		/// </summary>
		public void ShowIntro()
		{
			isIntroNow = true;

			SoundFXManager.GetInstance().PlaySwitchPage();

			notEnoughCubeLabel.text = GameText.getInstance().Text_IntroduceRoom;
			notEnoughBanner.gameObject.SetActive(true);

			LeanTween.cancel(notEnoughCubeLabel.gameObject);
			LeanTween.cancel(notEnoughBanner.gameObject);

			LeanTween.alpha(notEnoughBanner.rectTransform, 1, 0.3f).setFrom(0);
			LeanTween.move(notEnoughBanner.rectTransform, new Vector3(0, 0, 0), 0.3f).setFrom(new Vector3(0, -40, 0));
		}

		/// <summary>
		/// Eases the background to a stop. Each step multiplies speed by 0.9, shifts x by -speed
		/// within the drag limits, and schedules itself again 0.02 s later. Once |speed| is at most
		/// endSpeed it zeroes speed and stops. For example, a speed of 10 goes 9, 8.1 and so on.
		/// </summary>
		private void interia()
		{
			speed = speed * 0.9f;

			Vector3 currentPos = mainBackground.GetComponent<RectTransform>().anchoredPosition3D;

			mainBackground.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(Mathf.Min(Mathf.Max(Min_CAM_X, currentPos.x - speed), Max_CAM_X), currentPos.y, currentPos.z);
			if (speed <= endSpeed && speed >= -endSpeed)
			{
				speed = 0;
				CancelInvoke("interia");
			}
			else
			{
				Invoke("interia", 0.02f);
			}
		}
		#endregion
	}
}

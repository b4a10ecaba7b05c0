/*
 * Shows one treasure item slot, identified by buildId, and reacts to touches and upgrades on it.
 * ShowUp links the slot to its TreasureRoomScript, loads or creates the player's copy of the item
 * (itemCache), and fills the cost, level and name labels through RefreshData. Touch and upgrade
 * events are forwarded to the master script by buildId, and the master calls back into
 * OnTouchItem, OnCancelTouch and LevelUp. Start must run before any touch or level-up animation,
 * since it records the default scales those animations read.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class TreasurePartScript : MonoBehaviour
	{
		[SerializeField]
		public Image[] treasureParts;
		[SerializeField]
		public Text levelLabel;
		[SerializeField]
		public Text costLabel;
		[SerializeField]
		public Text itemNameLabel;
		[SerializeField]
		public Image levelBg;
		[SerializeField]
		public Image levelUpButton;
		[SerializeField]
		public Image buildInfoButton;
		[SerializeField]
		public Image diamond;
		[SerializeField]
		public Image cube;
		[SerializeField]
		public Image hammer;
		/// <summary>
		/// Each part's starting scale, keyed by its index in treasureParts; ScalePunchItem and
		/// OnTouchItem reset to it before tweening.
		/// </summary>
		private Dictionary<int, Vector3> defaultScaleMap = new Dictionary<int, Vector3>();
		/// <summary>
		/// Each part's starting scale times 1.2, used as the start point of the elastic shrink when
		/// touched.
		/// </summary>
		private Dictionary<int, Vector3> defaultScaleLargeMap = new Dictionary<int, Vector3>();

		public int buildId;
		public int roomId;

		/// <summary>
		/// Last diamond price worked out by RefreshData; it is only set when the item has a diamond
		/// purchase price.
		/// </summary>
		private ObscuredDouble costOfUpgrade = 0;

		private Color alphaColor = new Color (1, 1, 1, 0.5f * 0.47058823529411764705882352941176f);
		private Color level1AlphaColor = new Color (1, 1, 1, 0.19607843f);
		private Color level1SelectedAlpha = new Color(1, 1, 1, 0.19607843f * 2);


		private Color selectedAlpha = new Color (1, 1, 1, 0.64705884f);

		private TreasureRoomScript masterScript;
		private GameWeapon itemCache;

		private int level;
		/// <summary>
		/// True between OnTouchItem and OnCancelTouch; RefreshData reads it to decide whether to
		/// reset the slot or keep it selected.
		/// </summary>
		private bool touched = false;

		/// <summary>
		/// Anchored position of the name label when Start ran; OnTouchItem moves the label 5 units
		/// above this point.
		/// </summary>
		private float OriginalX;
		private float OriginalY;
		// Use this for initialization
		void Start ()
		{
			OriginalX = itemNameLabel.rectTransform.anchoredPosition.x;
			OriginalY = itemNameLabel.rectTransform.anchoredPosition.y;
			diamond.gameObject.SetActive(false);
			cube.gameObject.SetActive(true);
			levelUpButton.gameObject.SetActive(false);

			for (int i = 0; i < treasureParts.Length; ++i)
			{
				Image image = treasureParts[i];
				// The 1.0f factor leaves y unchanged, so this is just a copy of the current scale.
				Vector3 scaleV3 = new Vector3(image.transform.localScale.x, image.transform.localScale.y * 1.0f, image.transform.localScale.z);
				Vector3 scaleV3Large = new Vector3(image.transform.localScale.x * 1.2f, image.transform.localScale.y * 1.2f, image.transform.localScale.z * 1.2f);
				defaultScaleLargeMap.Add(i, scaleV3Large);
				defaultScaleMap.Add(i, scaleV3);
			}
		}
			
		public void ShowUp(TreasureRoomScript _parent)
		{
			masterScript = _parent;
			LeanTween.alpha(levelBg.gameObject, 1f, 0.4f).setFrom(0);
			touched = false;

			// Must run before RefreshData, which reads itemCache.
			CreateWeaponCache();
			RefreshData();

			diamond.gameObject.SetActive(false);
			cube.gameObject.SetActive(true);

			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.OSXEditor) {
				levelLabel.fontStyle = FontStyle.Normal;
				costLabel.fontStyle = FontStyle.Normal;
				itemNameLabel.fontStyle = FontStyle.Normal;
			}
		}

		private void CreateWeaponCache()
		{
			// The first visit to this building puts a new GameWeapon, filled by copyFrom from the
			// main building table, into the profile's item library, so the table's own object is
			// never stored there. Later visits reuse the stored entry.
			if (!StaticDataManager.getInstance().GetGameProfile().getUserItemLibrary().ContainsKey(buildId))
			{
				GameWeapon baseWeapon = AchievementDatabase.getInstatnce().getMainBuildingTable()[buildId];
				GameWeapon cloneWeapon = new GameWeapon();
				cloneWeapon.copyFrom(baseWeapon);
				StaticDataManager.getInstance().GetGameProfile().getUserItemLibrary().Add(buildId, cloneWeapon);
				itemCache = cloneWeapon;
			}
			else
			{
				itemCache = StaticDataManager.getInstance().GetGameProfile().getUserItemLibrary()[buildId];
			}
		}

		public void Setup(bool isTouch)
		{
			// With a level above zero part 1 is hidden; at level zero part 0 is shown. The isTouch
			// argument is not read.
			if (itemCache.getGameWeaponLevel() > 0)
			{
				treasureParts[1].gameObject.SetActive(false);
			}
			else
			{
				treasureParts[0].gameObject.SetActive(true);
			}
		}

		public void RefreshData()
		{
			// There are three cases: at or above max level (both labels show the max-level text),
			// levelled up, or still at level zero (hammer shown, no level text).
			if (itemCache.getGameWeaponMaxLevel() <= itemCache.getGameWeaponLevel())
			{
				costLabel.text = GameText.getInstance().Weapon_MaxLv;
				levelLabel.text = GameText.getInstance().Weapon_MaxLv;
				hammer.gameObject.SetActive(false);
			}
			else if (itemCache.getGameWeaponLevel() > 0)
			{
				if (itemCache.getGameWeaponPurchaseDiamond() > 0)
				{
					diamond.gameObject.SetActive(true);
					cube.gameObject.SetActive(false);
					// Diamond price grows by 5 per level: a purchase price of 10 at level 3 gives
					// 10 + 15 = 25.
					costOfUpgrade = itemCache.getGameWeaponPurchaseDiamond() + (5 * itemCache.getGameWeaponLevel());
					costLabel.text = FormatUtils.FormatNoDecimal((double)costOfUpgrade);
				}
				else
				{
					diamond.gameObject.SetActive(false);
					cube.gameObject.SetActive(true);
					// Cube price comes from TreasureRoomScript.CostOfUpgrade using the current
					// level and the next-level cost, truncated to int.
					costLabel.text = FormatUtils.FormatCostNoSign((int)TreasureRoomScript.CostOfUpgrade(itemCache.getGameWeaponLevel(), itemCache.getGameWeaponNextLevelUpCost()));
				}
				levelLabel.text = "Lv. " + FormatUtils.FormatNoDecimal((double)itemCache.getGameWeaponLevel());
				hammer.gameObject.SetActive(false);
			}
			else
			{
				hammer.gameObject.SetActive(true);
				levelLabel.text = string.Empty;
				if (itemCache.getGameWeaponPurchaseDiamond() > 0)
				{
					diamond.gameObject.SetActive(true);
					cube.gameObject.SetActive(false);
					// Level is 0 in this branch, so the cost equals the plain diamond purchase
					// price.
					costOfUpgrade = itemCache.getGameWeaponPurchaseDiamond() + (5 * itemCache.getGameWeaponLevel());
					costLabel.text = FormatUtils.FormatNoDecimal((double)costOfUpgrade);
				}
				else
				{
					diamond.gameObject.SetActive(false);
					cube.gameObject.SetActive(true);
					costLabel.text = FormatUtils.FormatCostNoSign((int)TreasureRoomScript.CostOfUpgrade(itemCache.getGameWeaponLevel(), itemCache.getGameWeaponNextLevelUpCost()));
				}
			}
			// Item ids start at 1, so id 1 reads TreasureRoom_Items[0].
			itemNameLabel.text = GameText.getInstance().TreasureRoom_Items[itemCache.getGameWeaponId() - 1];

			if (!touched)
			{
				OnCancelTouch();
			}
			else
			{
				Setup (touched);
			}
		}

		//======================================Event========================================
		public void OnCancelTouch()
		{
			touched = false;
			// Stops running tweens first, so they cannot overwrite the scales reset below.
			LeanTween.cancel(levelBg.gameObject);
			LeanTween.cancel(itemNameLabel.gameObject);

			itemNameLabel.rectTransform.localScale = Vector3.one;
			itemNameLabel.gameObject.SetActive(false);
			levelBg.rectTransform.localScale = Vector3.one;
			Setup(false);
		}

		public void OnTouchItem()
		{
			SoundFXManager.GetInstance ().PlayChangeEquip();
			touched = true;
			itemNameLabel.gameObject.SetActive(true);

			LeanTween.cancel(itemNameLabel.gameObject);
			// The name label grows from 0.8 to 1.2 over 0.2 s while it moves up.
			LeanTween.scale(itemNameLabel.rectTransform, new Vector3(1.2f, 1.2f, 1.2f), 0.2f).setEase(LeanTweenType.linear)
				.setFrom(new Vector3(0.8f, 0.8f, 0.8f));
			LeanTween.move(itemNameLabel.rectTransform, new Vector3(OriginalX, OriginalY + 5, 0.0f), 0.3f);

			LeanTween.cancel(levelBg.gameObject);
			LeanTween.scale(levelBg.rectTransform, new Vector3(1.2f, 1.2f, 1.2f), 0.8f).setEase(LeanTweenType.punch).setFrom(Vector3.one);

			// The part that bounces depends on the level: part 0 for an owned item, part 1 at
			// level zero. Both need Start to have filled the scale maps.
			if (itemCache.getGameWeaponLevel() > 0)
			{
				LeanTween.cancel(treasureParts[0].gameObject);
				treasureParts[0].rectTransform.localScale = defaultScaleMap[0];
				LeanTween.scale(treasureParts[0].rectTransform, defaultScaleMap[0], 0.5f).setEase(LeanTweenType.easeOutElastic)
					.setFrom(defaultScaleLargeMap[0]);
			}
			else
			{
				LeanTween.cancel(treasureParts[1].gameObject);
				treasureParts[1].rectTransform.localScale = defaultScaleMap[1];
				LeanTween.scale(treasureParts[1].rectTransform, defaultScaleMap[1], 0.5f).setEase(LeanTweenType.easeOutElastic)
					.setFrom(defaultScaleLargeMap[1]);
			}

			if (touched)
			{
				// Lets the master deselect the other slots so that only this one stays selected.
				masterScript.CancelSelectExceptItself(this);
				Setup(touched);
			}
		}

		public void LevelUp(int partId, bool isFirst)
		{
			// Every part is made active and fully white again before its punch animation.
			for (int i = 0; i < treasureParts.Length; ++i)
			{
				Image image = treasureParts[i];
				image.gameObject.SetActive(true);
				image.color = Color.white;
				ScalePunchItem(isFirst, image, i);
			}

			RefreshData();
			SoundFXManager.GetInstance ().PlayUnlockEquip();
		}

		private void ScalePunchItem(bool isFirst, Image target, int partId)
		{
			if (isFirst)
			{
				// On the first level-up each part fades in over 0.5 s, and the punch starts only
				// after the fade ends.
				LeanTween.alpha(target.rectTransform, 1, .5f).setFrom(0).setOnComplete(() =>
				{
					LeanTween.cancel(target.gameObject);
					target.transform.localScale = defaultScaleMap[partId];
					LeanTween.scale(target.rectTransform, defaultScaleMap[partId], .5f).setEase(LeanTweenType.punch);
				});
			}
			else
			{
				// Setting the default scale before punching stops repeated punches from building
				// up scale drift.
				LeanTween.cancel(target.gameObject);
				target.transform.localScale = defaultScaleMap[partId];
				LeanTween.scale(target.rectTransform, defaultScaleMap[partId], .5f).setEase(LeanTweenType.punch);
			}
		}

		public GameWeapon GetCacheItem()
		{
			return itemCache;
		}

		//======================================Event========================================
		public void OnTouchItself()
		{
			masterScript.OnTouchItem(buildId);
		}

		public void OnUpgradeClick ()
		{
			masterScript.OnLevelUpClick(buildId);
		}
	}
}

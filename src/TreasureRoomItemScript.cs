using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scroller cell for one treasure-room building: its name, the player's level of it (or the locked
/// label), the cube cost of the next level and an upgrade button that is enabled only when the
/// player has the cubes.
/// </summary>
public class TreasureRoomItemScript : EnhancedScrollerCellView
{
	public TextInputter TI;
	public Button levelUpButton;

	private GameWeapon CasheData;
	private int dataIndex;

	public void Setup(int id, GameWeapon _gw)
	{
		dataIndex = id;
		CasheData = _gw;
		// Z is forced to 0 so the recycled cell stays on the canvas plane.
		var ui = this.gameObject.GetComponent<RectTransform>().anchoredPosition3D;
		this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(ui.x, ui.y, 0);
		// Building ids are 1-based while the name table is 0-based.
		TI.PutText(0, GameText.getInstance().TreasureRoom_Items[(int)(_gw.getGameWeaponId() - 1)]);
		RefreshData();
	}

	/// <summary>
	/// Reads the level from the player's item library, so a cell refreshed after an upgrade or a
	/// cube change shows the current state.
	/// </summary>
	public void RefreshData()
	{
		if (CasheData == null) {
			return;
		}
		GameProfile gProfile = StaticDataManager.getInstance().GetGameProfile();
		ObscuredDouble level = 0;
		if (gProfile.getUserItemLibrary().ContainsKey((int)CasheData.getGameWeaponId())) {
			level = gProfile.getUserItemLibrary()[(int)CasheData.getGameWeaponId()].getGameWeaponLevel();
		}
		if (level > 0) {
			TI.PutText(1, "Lv." + level.ToString());
		} else {
			TI.PutText(1, GameText.getInstance().Common_Locked);
		}
		ObscuredInt cost = FormulaUtils.GetCostOfUpgradeForBuildItem(CasheData.getGameWeaponNextLevelUpCost(), level);
		TI.PutText(2, FormatUtils.FormatCostNoSign(cost));
		if (levelUpButton != null) {
			levelUpButton.interactable = (double)gProfile.getUserCoinExpo() >= cost;
		}
	}

	/// <summary>
	/// The level-up button: unlocks or upgrades this building with cubes through the loot room, as
	/// the detail panel's button (TreasureInfoScript.upLevel) does.
	/// </summary>
	public void upLevel()
	{
		LootCollectionScript.GetInstance().OnUnlockItem(CasheData);
	}

	public GameWeapon GetTool()
	{
		return CasheData;
	}
}

using System;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using DataObject;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The older loot room from the start's scene: the view Scene/LootRoom under BigUI,
	/// a saved profile resumed, the taps delivered as input lines, the profile, the save file and
	/// the labels read.
	/// </summary>
	[Collection("Engine")]
	public class LootTests : GameTestBase
	{
		public LootTests() : base("loot-tests-") { }

		static string Label(string path) => GameObject.Find(path).GetComponent<Text>().text;

		static string Item(int id) => GameText.getInstance().TreasureRoom_Items[id - 1];

		/// <summary>A new profile at mission 100 with the given cubes, saved; then the start resumes it.</summary>
		void Start(double cubes, Action<GameProfile> more = null) => ResumeSaved(p => {
			p.setUserCurrentMissionId(100d);
			p.setUserCoinExpo(cubes);
			p.setUserLastExitTime(DateTime.Now.ToOADate());
			more?.Invoke(p);
		}, 2f);

		[Fact]
		public void LootRoomList_UnlocksAndUpgradesWithCubes()
		{
			Start(10);
			// The list: the owned treasures and six locked ones; the first is shown in the panel.
			Assert.Equal("(0/16)", Label("LootRoom/LootItemNumber"));
			Assert.Equal(6, TreasureController.GetInstance().myScroller.GetActiveCellView().Count);
			Assert.Equal(Item(1), Label("LootRoom/LootInfo/Labels/L0"));
			Assert.Equal(GameText.getInstance().Common_Unlock, Label("LootRoom/LootInfo/Labels/L4"));
			var loot = LootCollectionScript.GetInstance().lootCollections;
			Assert.All(loot, l => Assert.Equal(Array.IndexOf(loot, l) < 6, l.activeSelf));

			// A tap on a cell, then on loot item 3 in the room: the panel shows that treasure.
			var cell2 = TreasureController.GetInstance().myScroller.GetActiveCellView().Cast<TreasureObjectScript>()
				.First(c => c.GetCache().getGameWeaponId() == 2);
			cell2.Pressed();
			Assert.Equal(Item(2), Label("LootRoom/LootInfo/Labels/L0"));
			Deliver("LootRoom/LootCamera/Loot3 OnClickItem");
			Assert.Equal(Item(3), Label("LootRoom/LootInfo/Labels/L0"));
			Assert.Equal(FormatUtils.FormatCostNoSign(2), Label("LootRoom/LootInfo/Labels/L2"));

			// Unlock: 2 cubes, level 1, saved at once; the item lights up in the room.
			File.Delete(SaveFile());
			Deliver("LootRoom/LootInfo upLevel");
			NoErrors();
			Assert.Equal(1d, (double)Profile().getUserItemLibrary()[3].getGameWeaponLevel());
			Assert.Equal(8d, (double)Profile().getUserCoinExpo());
			Assert.Equal("(1/16)", Label("LootRoom/LootItemNumber"));
			Assert.Equal(GameText.getInstance().BtnCommon_levelUp, Label("LootRoom/LootInfo/Labels/L4"));
			Assert.Equal("Lv.1\n" + Item(3), loot[2].GetComponent<LootItemScripts>().name.text);

			// Upgrade: level 1 to 2 costs 2 + 2 = 4 cubes, through the building list's cell this time.
			var room = TreasureRoomControllerScript.GetInstance().myScroller.GetActiveCellView().Cast<TreasureRoomItemScript>()
				.First(c => c.GetTool().getGameWeaponId() == 3);
			Assert.Equal("Lv.1", room.TI.TextItems[1].GetComponent<Text>().text);
			room.upLevel();
			Engine.Step(1f);
			Assert.Equal(2d, (double)Profile().getUserItemLibrary()[3].getGameWeaponLevel());
			Assert.Equal(4d, (double)Profile().getUserCoinExpo());
			Assert.Equal("Lv.2\n" + Item(3), loot[2].GetComponent<LootItemScripts>().name.text);

			// Level 2 to 3 costs 6: the button is off and a tap takes nothing.
			Assert.False(GameObject.Find("LootRoom/LootInfo/Parts/UpgradeButton").GetComponent<Button>().interactable);
			Deliver("LootRoom/LootInfo BtnDown");
			Deliver("LootRoom/LootInfo upLevel");
			Assert.Equal(2d, (double)Profile().getUserItemLibrary()[3].getGameWeaponLevel());
			Assert.Equal(4d, (double)Profile().getUserCoinExpo());
			NoErrors();

			GameProfile saved = Saved();
			Assert.Equal(1d, (double)saved.getUserItemLibrary()[3].getGameWeaponLevel());
		}

		[Fact]
		public void CameraStepsThroughTheItemsAndTheCashView()
		{
			Start(0, p => StaticDataManager.setUserSettingMapValue(122, 3));
			Text name = GameObject.Find("LootRoom/LootNameLabel").GetComponent<Text>();
			Text effect = GameObject.Find("LootRoom/LootEffectLabel").GetComponent<Text>();
			var camera = LootCollectionScript.GetInstance();
			camera.MoveNextItem(name, effect);
			Assert.Equal("No.1 " + Item(1), name.text);
			camera.MovePreviousItem(name, effect);
			Assert.StartsWith(GameText.getInstance().Common_Total_Assets + " Rank. 3", name.text);
			camera.MovePreviousItem(name, effect);
			Assert.Equal("No.16 " + Item(16), name.text);
			// The coin bag shows one pack per money level (setting 122).
			var packs = TreasureMoneyLevel.GetInstance().moneyPacks;
			Assert.Equal(new[] { true, true, true, false }, packs.Take(4).Select(p => p.activeSelf));
			Assert.Equal("Ann - " + GameText.getInstance().Common_Total_Assets, TreasureMoneyLevel.GetInstance().bankNameLabel.text);
			NoErrors();
		}
	}
}

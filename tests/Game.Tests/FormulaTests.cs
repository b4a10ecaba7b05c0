using System;
using AssemblyCSharp;
using DataObject;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// FormulaUtils' level-up prices and attack growth on a new profile (no weapon, building or
	/// ability bonus), and FormatUtils' label texts.
	/// </summary>
	[Collection("Engine")]
	public class FormulaTests : GameTestBase
	{
		public FormulaTests() : base("formula-")
		{
			UseDataFolder();
			StaticDataManager.BuildNewProfile("Ann", 0);
		}

		static GameCharacter Hero(int id, double level)
		{
			GameCharacter hero = StaticDataManager.getInstance().GetGameProfile().getUserHeroMap()[id];
			hero.setLevel(level);
			return hero;
		}

		static GameCharacter MainHero(double level)
		{
			GameCharacter hero = StaticDataManager.getInstance().GetGameProfile().getMainHeroMap()[1];
			hero.setLevel(level);
			return hero;
		}

		[Fact]
		public void LevelUpCostsRiseWithTheLevel()
		{
			// A helper: the unlock price at level 0, then 1/1.3 of it growing 6.5% a level (the
			// archer at level 10 costs about 173.3).
			Assert.Equal(120.00002, (double)FormulaUtils.Hero_NextLevelUpCost(Hero(1, 0)), 6);
			double at10 = FormulaUtils.Hero_NextLevelUpCost(Hero(1, 10));
			Assert.Equal(173.3, at10, 1);
			double at11 = FormulaUtils.Hero_NextLevelUpCost(Hero(1, 11));
			Assert.Equal(1.065, at11 / at10, 9);
			Assert.Equal(at11, (double)FormulaUtils.Hero_NextLevelUpCost(Hero(1, 10), 1), 6);
			Assert.True(FormulaUtils.Hero_Next10LevelUpCost(Hero(1, 10)) > 10 * at11);
			Assert.True(FormulaUtils.Hero_NextLevelUpCost(Hero(2, 10)) > at10);   // a later hero is dearer

			// The main hero: 5 coins at level 1, +45% a level up to 10, then +12%.
			Assert.Equal(5d, (double)FormulaUtils.MainHero_NextLevelUpCost(MainHero(1)), 9);
			Assert.Equal(7.25, (double)FormulaUtils.MainHero_NextLevelUpCost(MainHero(2)), 9);
			double main10 = FormulaUtils.MainHero_NextLevelUpCost(MainHero(10));
			Assert.Equal(1.12, FormulaUtils.MainHero_NextLevelUpCost(MainHero(11)) / main10, 9);
		}

		[Fact]
		public void AttackGrowsWithTheLevel()
		{
			// The archer: its base attack at level 0, a 6% geometric series above, times 1.3 per
			// star (level 10 has one star: about 342.7).
			Assert.Equal(20.00002, (double)FormulaUtils.SmallHero_TotalAttackByLevel(Hero(1, 0)), 6);
			double at10 = FormulaUtils.SmallHero_TotalAttackByLevel(Hero(1, 10));
			Assert.Equal(342.7, at10, 1);
			double at11 = FormulaUtils.SmallHero_TotalAttackByLevel(Hero(1, 10), 1);
			Assert.True(at11 > at10);
			Assert.Equal(Math.Floor(at11 - at10), (double)FormulaUtils.Hero_NextLevelAddDPS(Hero(1, 10)));
			Assert.True(FormulaUtils.Hero_NextLevelAdd10DPS(Hero(1, 10)) > FormulaUtils.Hero_NextLevelAddDPS(Hero(1, 10)));

			// The main hero: 1 at level 1, then +1 growing 40% a level.
			Assert.Equal(1.00002, (double)FormulaUtils.MainHero_TotalAttackByLevel(MainHero(1)), 6);
			Assert.Equal(2.40002, (double)FormulaUtils.MainHero_TotalAttackByLevel(MainHero(2)), 6);
			double main10 = FormulaUtils.MainHero_TotalAttackByLevel(MainHero(10));
			Assert.True(FormulaUtils.MainHero_TotalAttackByLevel(MainHero(10), 1) > main10);
			Assert.True(FormulaUtils.MainHero_TotalAttackByLevel(MainHero(100)) > FormulaUtils.MainHero_TotalAttackByLevel(MainHero(11)));
		}

		[Fact]
		public void NumbersAreFormattedForTheLabels()
		{
			// Small numbers whole (or with one decimal for damage), large ones shortened with the
			// suffix of their power of 1000, cut (not rounded) to two decimals.
			Assert.Equal("0", FormatUtils.FormatCoins(0));
			Assert.Equal("999", FormatUtils.FormatCoins(999.9));
			Assert.Equal("1.23K", FormatUtils.FormatCoins(1234));
			Assert.Equal("999.99K", FormatUtils.FormatCoins(999999));
			Assert.Equal("5.6M", FormatUtils.FormatCoins(5600000));
			Assert.Equal("7B", FormatUtils.FormatCoins(7e9));
			Assert.Equal("1T", FormatUtils.FormatCoins(1e12));
			Assert.Equal("1aa", FormatUtils.FormatCoins(1e15));
			Assert.Equal("2.5ab", FormatUtils.FormatCoins(2.5e18));
			Assert.Equal("3ba", FormatUtils.FormatCoins(3e93));
			Assert.Equal("1ba", FormatUtils.FormatCoins(1e93));
			Assert.Equal("4.1T", FormatUtils.FormatCoins(4.1e12));
			Assert.Equal("-1.5K", FormatUtils.FormatCoins(-1500));
			Assert.Equal("+12", FormatUtils.FormatPickCoin(12));
			Assert.Equal("12.5", FormatUtils.FormatDPS(12.56));
			Assert.Equal("1.5K", FormatUtils.FormatDPS(1500));
			Assert.Equal("2", FormatUtils.FormatHP(1.2));

			// Whole numbers with separators, shortened only when very large.
			Assert.Equal("1,234,567", FormatUtils.FormatNoDecimal(1234567.8));
			Assert.Equal("1,234,567", FormatUtils.FormatLongCostNoSign(1234567));
			Assert.Equal("2.5T", FormatUtils.FormatLongCostNoSign(2.5e12));
			Assert.Equal("1,234.5", FormatUtils.FormatOneDecimal(1234.56));
			Assert.Equal("1.50", FormatUtils.FormatTwoDecimal(1.5));

			// Times.
			Assert.Equal("05.25", FormatUtils.FormatTimeInSSss(5.256));
			Assert.Equal("00.29", FormatUtils.FormatTimeInSSss(0.29));
			Assert.Equal("01:15", FormatUtils.TimeInMin(75));
			Assert.Equal("01:02:05", FormatUtils.TimeInMinHour(3725));
			Assert.Equal("00:00", FormatUtils.TimeInMin(-3));
		}
	}
}

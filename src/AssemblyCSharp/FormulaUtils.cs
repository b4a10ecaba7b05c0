/*
 * Holds the tuning numbers and formulas of an idle hero game. It covers per-level attack and
 * upgrade price for the main hero and the other heroes, enemy and boss HP by mission, coin
 * rewards, skill cooldowns, tool upgrades and random drops. Nearly every formula ends by
 * multiplying or dividing by bonus factors from GetBuildingEffect, GetHeroSpecificAbilityEffect,
 * GetMainWeaponEffectInValue and GetSuperTool_TotalEffectInValue, which read the shared profile
 * from StaticDataManager and give 1 when no bonus applies (GetBuildingEffect gives the bare bonus,
 * 0, for types 28 and 30). The hero-ability factor reads the static AbilityMap cache, so
 * ReCalculateHeroAbilityMap, run from CalculateTheAbility, must come first for current abilities
 * to count. The Refresh methods write computed prices and attacks back onto the character objects,
 * and several totals then read those stored values instead of recomputing them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class FormulaUtils
	{
		// fixed time for releasing hero

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Fixed_DeadTime_Archer = 600.552;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Fixed_DeadTime_Wizard = 1200.352;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Fixed_DeadTime_AxeFighter = 1800.652;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Fixed_DeadTime_Ninja = 360.152;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Fixed_DeadTime_Hunter = 720.752;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Fixed_DeadTime_Devil = 840.052;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Fixed_DeadTime_Others = 660.052;

		/// <summary>
		/// When true, GetSkillRechargeTime divides cooldowns by 7 and GetCoinsValueForBoss divides
		/// boss coins by 10, in both cases only from mission 55 on.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isTestMode = false;

		/// <summary>
		/// Character ids. The same numbers key the profile's hero maps and drive the id chains
		/// below. The main hero is always read from getMainHeroMap() under HeroId_Archer (1), the
		/// same key that GetSkillRechargeTime and GetTotalDamageFromMainHero write as a literal 1.
		/// </summary>
		public static int HeroId_Archer = 1;
		public static int HeroId_Wizard = 2;
		public static int HeroId_AxeFighter = 3;
		public static int HeroId_Ninja = 4;
		public static int HeroId_Hunter = 5;
		public static int HeroId_Devil = 6;
		public static int HeroId_Barbarian = 7;
		public static int HeroId_TinyArrow = 8;
		public static int HeroId_TinyMagic = 9;
		public static int HeroId_TinyHero = 10;
		public static int HeroId_Ghost = 11;
		public static int HeroId_StoneTitan = 12;
		public static int HeroId_GreenDragon = 13;
		public static int HeroId_DarkDragon = 14;
		public static int HeroId_DarkKnight = 15;

		/// <summary>
		/// Per-level attack growth rates for the non-main heroes. SmallHero_TotalAttackByLevel
		/// picks one by hero id and level and sums a geometric series with ratio 1 + rate. The
		/// _after_300 rate replaces all the others from level 300.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble small_hero_atk_growth = 0.06;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble small_hero_atk_growth_after_NJ = 0.045;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble small_hero_atk_growth_after_GreenDragon = 0.03;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble small_hero_atk_growth_after_NJ_after_100 = 0.055;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble small_hero_atk_growth_after_300 = 0.065;

		/// <summary>
		/// Per-level price growth shared by every non-main hero: Hero_NextLevelUpCostByLevel
		/// multiplies the starting price by 1.065 to the power of the level.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble small_hero_cost_growth = 0.065;

		/// <summary>
		/// Main-hero attack growth per level band, used by MainHero_TotalAttackByLevel: G1 up to
		/// level 10, G2 to 80, G3 to 250 and G4 above.
		/// </summary>
		static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Growth_G1 = 0.4;
		static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Growth_G2 = 0.155;
		static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Growth_G3 = 0.17;
		static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Growth_G4 = 0.15;

		/// <summary>
		/// Main-hero price growth per band, used by MainHero_NextLevelUpCost: G1 for at most 9
		/// steps, G2 for levels 10 to 150, G3 for 150 to 250 and G4 above.
		/// </summary>
		static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Growth_Cost_G1 = 0.45;
		static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Growth_Cost_G2 = 0.12;
		static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Growth_Cost_G3 = 0.16;
		static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Growth_Cost_G4 = 0.14;

		/// <summary>
		/// Each hero's attack at level 1, the first term of the series in
		/// SmallHero_TotalAttackByLevel. For the main hero it is instead an additive floor in
		/// MainHero_TotalAttackByLevel.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_MainHero = 1.00002;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_Archer = 20.00002;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_Wizard = 180.00001;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_AxeFighter = 2500.000012;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_Barbarian = 25000.00021;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_TinyArrow = 500000.00021;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_TinyMagic = 1200000.00021;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_Ninja = 30000000.001;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_TinyHero = 1400000000.00021;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_Ghost = 225000000000.0002;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_Titan = 2.4e+13;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_Hunter = 1.1e+16;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_GreenDragon = 5.3e+21;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_DarkDragon = 1.8e+24;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_DarkKnight = 3.6e+30;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BaseATK_Devil = 2.4e+39;

		/// <summary>
		/// A hero's price at level 0. Hero_NextLevelUpCostByLevel starts from this value and
		/// divides it by 1.3 once for any level above 0.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_Archer = 120.00002;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_Wizard = 1000.00001;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_AxeFighter = 5000.000012;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_Barbarian = 30000.00021;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_TinyArrow = 220000.00021;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_TinyMagic = 900000.00021;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_Ninja = 3600000.00021;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_TinyHero = 150000000.00021;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_Ghost = 9000000000.00021;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_Titan = 1200000000000.0002;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_Hunter = 2.5e+14;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_GreenDragon = 6e+19;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_DarkDragon = 1.4e+22;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_DarkKnight = 8e+27;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble UnlockCost_Devil = 1.2e+36;

		/// <summary>
		/// CostInc_MainHero is the leading factor of MainHero_NextLevelUpCost, and it is the value
		/// RefreshMainHero stores with setBaseCost.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_MainHero = 5;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_Archer = 10;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_Wizard = 20;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_AxeFighter = 40000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_Ninja = 3000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_Hunter = 40000000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_Devil = 20000000000000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_Barbarian = 3000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_TinyArrow = 4000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_TinyMagic = 5000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_TinyHero = 6000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_Ghost = 8000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_Titan = 10000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_GreenDragon = 13000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_DarkDragon = 23000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CostInc_DarkKnight = 33000000;

		/// <summary>
		/// ATKInc_MainHero scales the growth term in MainHero_TotalAttackByLevel.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_MainHero = 1;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_Archer = 3;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_Wizard = 5;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_AxeFighter = 20000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_Ninja = 1500000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_Hunter = 20000000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_Devil = 10000000000000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_Barbarian = 20000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_TinyArrow = 50000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_TinyMagic = 88000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_TinyHero = 120000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_Ghost = 320000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_Titan = 452000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_GreenDragon = 2020000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_DarkDragon = 3330000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble ATKInc_DarkKnight = 4420000;

		/// <summary>
		/// Ability type and per-star base effect for each character, handed out by
		/// AddAbilityForHero. The type is the AbilityMap key that effects are summed under, so
		/// heroes sharing a type add up: type 2 for AxeFighter, Hunter and Titan, type 4 for Archer
		/// and DarkKnight. Types 5 and 6 are read through Math.Abs, so the negative TinyHero and
		/// TinyArrow bases still act as bonuses.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt MainHero_AbilityId = 1;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_AbilityEffect = 30.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Archer_AbilityId = 4;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Archer_AbilityEffect = 50.012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Wizard_AbilityId = 30;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Wizard_AbilityEffect = 15.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt AxeFighter_AbilityId = 2;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble AxeFighter_AbilityEffect = 20.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Ninja_AbilityId = 14;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Ninja_AbilityEffect = 20.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Hunter_AbilityId = 2;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Hunter_AbilityEffect = 30.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Devil_AbilityId = 13;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Devil_AbilityEffect = 60.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Barbarian_AbilityId = 15;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Barbarian_AbilityEffect = 0.502;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TinyArrow_AbilityId = 6;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble TinyArrow_AbilityEffect = -2.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TinyMagic_AbilityId = 36;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble TinyMagic_AbilityEffect = 30.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TinyHero_AbilityId = 5;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble TinyHero_AbilityEffect = -1.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Ghost_AbilityId = 34;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Ghost_AbilityEffect = 1.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Titan_AbilityId = 2;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Titan_AbilityEffect = 40.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GreenDragon_AbilityId = 31;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GreenDragon_AbilityEffect = 1.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DarkDragon_AbilityId = 35;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble DarkDragon_AbilityEffect = 35.0012;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DarkKnight_AbilityId = 4;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble DarkKnight_AbilityEffect = 80.0012;

		/// <summary>
		/// Maps an ability type to the summed percent effect of every character holding it. It
		/// stays empty until ReCalculateHeroAbilityMap first runs, so until then
		/// GetHeroSpecificAbilityEffect gives 1 for every type. Each later rebuild overwrites types
		/// 1 to 37.
		/// </summary>
		static Dictionary<int, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble> AbilityMap = new Dictionary<int, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble> ();

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillUnlock_Skill_1 = 200;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillUnlock_Skill_2 = 50000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillUnlock_Skill_3 = 200000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillUnlock_Skill_4 = 800000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillUnlock_Skill_5 = 3000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillUnlock_Skill_6 = 50000000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillUnlock_Skill_7 = 80000000000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillUnlock_Skill_8 = 6e+19;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillCost_Skill_1 = 400;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillCost_Skill_2 = 8000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillCost_Skill_3 = 100000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillCost_Skill_4 = 500000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillCost_Skill_5 = 1000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillCost_Skill_6 = 100000000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillCost_Skill_7 = 40000000000000;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SkillCost_Skill_8 = 3e+19;

		/// <summary>
		/// Starting values that InitializeActiveSkill copies into skill combos 1 to 8: a base
		/// effect and a per-level add. Skill 4 also gets a base duration and a per-level duration
		/// add.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill1_Base_Effect = 180;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill1_Effect_Add = 30;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill2_Base_Effect = 15;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill2_Effect_Add = 3;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill3_Base_Effect = 100;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill3_Effect_Add = 50;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill4_Base_Effect_DMG = 30;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill4_Add_Effect_DMG = 3;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill4_Base_Time = 5;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill4_Add_Time = 1;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill5_Base_Effect = 20;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill5_Effect_Add = 2;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill6_Effect_Time = 30;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill6_Effect_Add = 3;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill7_Effect_Time = 30;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill7_Add_Time = 3;

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill8_Effect_Time = 20;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill8_Effect_Add = 2;

		/// <summary>
		/// Base cooldown per skill id for GetSkillRechargeTime. Any other id falls back to 300
		/// there.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill1_CoolDownTime = 600;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill2_CoolDownTime = 900;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill3_CoolDownTime = 480;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill4_CoolDownTime = 1500;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill5_CoolDownTime = 1200;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill6_CoolDownTime = 600;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill7_CoolDownTime = 1800;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Skill8_CoolDownTime = 3600;


		/// <summary>
		/// Per-mission HP multipliers, each compounded over its own band of missions by
		/// CalculatePureEnemyHp and CalculateEnemyHp. The band widths are the Min caps inside those
		/// formulas.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_20 = 1.2;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_40 = 1.14;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_60 = 1.155;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_80 = 1.16;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_100 = 1.17;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_120 = 1.16;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_150 = 1.16;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_200 = 1.16;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_250 = 1.15;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_300 = 1.135;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_350 = 1.135;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_400 = 1.13;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_450 = 1.13;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_500 = 1.13;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_550 = 1.13;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_600 = 1.14;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_650 = 1.14;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_700 = 1.145;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_750 = 1.145;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_800 = 1.145;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_850 = 1.145;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_900 = 1.145;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_1000 = 1.145;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Enemy_Growth_1100 = 1.15;

		/// <summary>
		/// Coin growth per mission in the GetCoinsValueFor* methods, all starting from Base_Coins:
		/// rate 1 covers the first 40 steps, rate 2 runs from mission 40 to 250, and rate 3 applies
		/// past 250.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Coins_GrowRate1 = 1.07;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Coins_GrowRate2 = 1.1;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Coins_GrowRate3 = 1.11;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Coins_GrowRate4 = 1.12;
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Base_Coins = 1;

		/// <summary>
		/// Sums the stored final attack of every user hero, whatever its level, plus the main
		/// hero's. It then adds 1000 to the power of each main-hero skill level, so levels 0, 1 and
		/// 2 add 1, 1000 and 1,000,000. The total goes to user setting 121 and is returned. It
		/// reads stored values, so it is current only after the refresh methods have run.
		/// </summary>
		public static double GameAchiOrStatis_TotalGradedPower ()
		{
			DataObject.GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();

			// The dictionary indexer throws if the main hero map has no key 1.
			DataObject.GameCharacter mainHero = profile.getMainHeroMap () [FormulaUtils.HeroId_Archer];
			double heroPowers = 0;

			foreach (DataObject.GameCharacter hero in profile.getUserHeroMap().Values) {
				heroPowers += hero.getFinalAttackValue ();
			}

			heroPowers += mainHero.getFinalAttackValue ();
			//부분합
			double taptapPower = 0;

			// Every combo in the main hero's skill map counts here, including one stored under key
			// 100 by AddAbilityForHero.
			foreach (DataObject.GameCombo combo in profile.getMainHeroMap()[FormulaUtils.HeroId_Archer].getSkillMap().Values) {
				taptapPower += Math.Pow (1000, combo.getGameComboLevel ());
			}
		
			double totalPower = heroPowers + taptapPower;
			StaticDataManager.setUserSettingMapValue (121, totalPower);
			return totalPower;
		}
		//cash per min
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateCoinPerMin ()
		{
			// The returned value is the enemy coin value at the current mission times the type-26
			// building factor, which is 1 when no such building applies.
			DataObject.GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		
		
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble boost = FormulaUtils.GetBuildingEffect (26);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble coinsCost = FormulaUtils.GetCoinsValueForEnemy (StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId ());
			double cashPerMin = (double)coinsCost * (double)boost;

			return cashPerMin;
		}
		/// <summary>
		/// Adds two optional sources: the Wizard's attack scaled by the type-30 hero bonus, and
		/// total damage scaled by the type-28 building bonus. It returns 0 when neither applies.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetCoinPerSecondGenerate ()
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble heroEffect = FormulaUtils.GetHeroSpecificAbilityEffect (30) - 1;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble buildingEffect = 0;

			// GetHeroSpecificAbilityEffect returns 1 + sum/100, so the neutral 1 is taken off and
			// this is above 0 only when an effect-30 ability adds a bonus. The generator then adds
			// effect × the Wizard's attack.
			if (heroEffect > 0) {
				// Reads the hero under the Wizard id from the user hero map. That key exists when
				// this branch runs, as only the Wizard's ability has effect 30.
				DataObject.GameCharacter sateHero = StaticDataManager.getInstance ().GetGameProfile ().getUserHeroMap () [FormulaUtils.HeroId_Wizard];
				result += heroEffect * sateHero.getFinalAttackValue ();
			}
			// GetBuildingEffect already removes the neutral 1 for type 28, so this is the bonus
			// fraction itself. One leveled type-28 item with effect 20 gives 0.2, which adds 0.2 ×
			// CalculateTotalDMG().
			buildingEffect += FormulaUtils.GetBuildingEffect (28); 
			if (buildingEffect > 0) {
				result += FormulaUtils.CalculateTotalDMG () * buildingEffect;
			}
			return result;
		}

		/// <summary>
		/// Prices the level that lies _offset steps above the current one. The sum methods call
		/// this with offsets counting up from 1.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Hero_NextLevelUpCost (DataObject.GameCharacter gameCharacter, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _offset)
		{
			return Hero_NextLevelUpCostByLevel (gameCharacter, (int)_offset + (double)gameCharacter.getLevel ());
		}
		/// <summary>
		/// Prices the hero at its current level, with no offset.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Hero_NextLevelUpCost (DataObject.GameCharacter gameCharacter)
		{

			return Hero_NextLevelUpCostByLevel (gameCharacter, gameCharacter.getLevel ());
		}
		/// <summary>
		/// Takes the hero's level-0 price, divides it by 1.3 once the level is above 0, grows it by
		/// 6.5% per level, then divides by the type-6 factors from main weapons, buildings and hero
		/// abilities. With neutral factors the Archer costs 120 at level 0 and 120 / 1.3 × 1.065 ≈
		/// 98.3 at level 1. An id outside 1 to 15 starts from 1.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Hero_NextLevelUpCostByLevel (DataObject.GameCharacter gameCharacter, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _level)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble level = _level;
	
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 1;

			if (gameCharacter.getCharacterId () == 1) {
				result = UnlockCost_Archer;
			} else if (gameCharacter.getCharacterId () == 2) {
				result = UnlockCost_Wizard;
			} else if (gameCharacter.getCharacterId () == 3) {
				result = UnlockCost_AxeFighter;
			} else if (gameCharacter.getCharacterId () == 4) {
				result = UnlockCost_Ninja;
			} else if (gameCharacter.getCharacterId () == 5) {
				result = UnlockCost_Hunter;
			} else if (gameCharacter.getCharacterId () == 6) {
				result = UnlockCost_Devil;
			} else if (gameCharacter.getCharacterId () == 7) {
				result = UnlockCost_Barbarian;
			} else if (gameCharacter.getCharacterId () == 8) {
				result = UnlockCost_TinyArrow;
			} else if (gameCharacter.getCharacterId () == 9) {
				result = UnlockCost_TinyMagic;
			} else if (gameCharacter.getCharacterId () == 10) {
				result = UnlockCost_TinyHero;
			} else if (gameCharacter.getCharacterId () == 11) {
				result = UnlockCost_Ghost;
			} else if (gameCharacter.getCharacterId () == 12) {
				result = UnlockCost_Titan;
			} else if (gameCharacter.getCharacterId () == 13) {
				result = UnlockCost_GreenDragon;
			} else if (gameCharacter.getCharacterId () == 14) {
				result = UnlockCost_DarkDragon;
			} else if (gameCharacter.getCharacterId () == 15) {
				result = UnlockCost_DarkKnight;
			}

			// The division happens once for any level above 0, so every level from 1 up is priced
			// from the reduced starting value.
			if (level > 0) {
				result = result / 1.3;
			} 

			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result2 = result * (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)System.Math.Pow (1 + small_hero_cost_growth, level);
		
			// Type-6 bonuses lower the price. The hero and building factors add absolute effect
			// values, so for those two a larger effect always means a cheaper level.
			result2 = result2
			/ FormulaUtils.GetMainWeaponEffectInValue (6)
			/ FormulaUtils.GetBuildingEffect (6)
			/ GetHeroSpecificAbilityEffect (6);

			return result2;
		}
		/// <summary>
		/// The attack gained by one more level, found as the difference of two full
		/// SmallHero_TotalAttackByLevel results and rounded down. Both results use the star count
		/// of the current level, because GetHeroStarLevel reads getLevel() and ignores the offset.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Hero_NextLevelAddDPS (DataObject.GameCharacter gameCharacter)
		{
			double a = SmallHero_TotalAttackByLevel (gameCharacter);
			double b = SmallHero_TotalAttackByLevel (gameCharacter, 1);
			return System.Math.Floor (b - a);
		}
		/// <summary>
		/// The same difference, taken over 10 levels and rounded down.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Hero_NextLevelAdd10DPS (DataObject.GameCharacter gameCharacter)
		{

			double a = SmallHero_TotalAttackByLevel (gameCharacter);
			double b = SmallHero_TotalAttackByLevel (gameCharacter, 10);
			return System.Math.Floor (b - a);
	
		}
		/// <summary>
		/// The same difference, taken over 50 levels and rounded down.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Hero_NextLevelAdd50DPS (DataObject.GameCharacter gameCharacter)
		{
			double a = SmallHero_TotalAttackByLevel (gameCharacter);
			double b = SmallHero_TotalAttackByLevel (gameCharacter, 50);
			return System.Math.Floor (b - a);
		}
		/// <summary>
		/// Adds the prices at offsets 1 to 10 above the current level, each from
		/// Hero_NextLevelUpCost.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Hero_Next10LevelUpCost (DataObject.GameCharacter gameCharacter)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			for (int i = 1; i <= 10; i++) {
				result = result + Hero_NextLevelUpCost (gameCharacter, i);
			}
			return result;
		}
		/// <summary>
		/// Adds the prices at offsets 1 to 50 above the current level. RefreshHeroCost stores the
		/// result with setCostOfNext100Level.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Hero_Next100LevelUpCost (DataObject.GameCharacter gameCharacter)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			for (int i = 1; i <= 50; i++) {
				result = result + Hero_NextLevelUpCost (gameCharacter, i);
			}
			return result;
		}
		/// <summary>
		/// Attack at the current level, with no offset.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SmallHero_TotalAttackByLevel (DataObject.GameCharacter gameCharacter)
		{
			return SmallHero_TotalAttackByLevel (gameCharacter, 0);
		}

		/// <summary>
		/// Computes a hero's attack at level + offSetLevel as a geometric sum, baseAtk × (r^level −
		/// 1) / (r − 1) with r = 1 + growth, which equals baseAtk at level 1. The growth rate
		/// depends on the level and on two flags set per hero id. The raw sum is then multiplied by
		/// the hero-ability and building factors for types 2 and 13, the main-weapon factor for
		/// type 13, and 1.3 per star. An id outside 1 to 15 leaves baseAtk at 0, so the result is
		/// 0.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SmallHero_TotalAttackByLevel (DataObject.GameCharacter gameCharacter, int offSetLevel)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble level = gameCharacter.getLevel () + offSetLevel;

			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble baseAtk = 0;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble incATK = 0;
			bool usingNJFormula = false;
			bool usingFistFormula = false;
		
			if (gameCharacter.getCharacterId () == 1) {
				baseAtk = BaseATK_Archer;
				incATK = ATKInc_Archer;
			} else if (gameCharacter.getCharacterId () == 2) {
				baseAtk = BaseATK_Wizard;
				incATK = ATKInc_Wizard;
			} else if (gameCharacter.getCharacterId () == 3) {
				baseAtk = BaseATK_AxeFighter;
				incATK = ATKInc_AxeFighter;
			} else if (gameCharacter.getCharacterId () == 4) {
				baseAtk = BaseATK_Ninja;
				incATK = ATKInc_Ninja;
				usingNJFormula = true;
			} else if (gameCharacter.getCharacterId () == 5) {
				baseAtk = BaseATK_Hunter;
				incATK = ATKInc_Hunter;
				usingNJFormula = true;
				usingFistFormula = true;
			} else if (gameCharacter.getCharacterId () == 6) {
				baseAtk = BaseATK_Devil;
				incATK = ATKInc_Devil;
				usingFistFormula = true;
				usingNJFormula = false;
			} else if (gameCharacter.getCharacterId () == 7) {
				baseAtk = BaseATK_Barbarian;
				incATK = ATKInc_Barbarian;
			} else if (gameCharacter.getCharacterId () == 8) {
				baseAtk = BaseATK_TinyArrow;
				incATK = ATKInc_TinyArrow;
			} else if (gameCharacter.getCharacterId () == 9) {
				baseAtk = BaseATK_TinyMagic;
				incATK = ATKInc_TinyMagic;
			} else if (gameCharacter.getCharacterId () == 10) {
				baseAtk = BaseATK_TinyHero;
				incATK = ATKInc_TinyHero;
				usingNJFormula = true;
			} else if (gameCharacter.getCharacterId () == 11) {
				baseAtk = BaseATK_Ghost;
				incATK = ATKInc_Ghost;
				usingNJFormula = true;
			} else if (gameCharacter.getCharacterId () == 12) {
				baseAtk = BaseATK_Titan;
				incATK = ATKInc_Titan;
				usingNJFormula = true;
			} else if (gameCharacter.getCharacterId () == 13) {
				baseAtk = BaseATK_GreenDragon;
				incATK = ATKInc_GreenDragon;
				usingNJFormula = true;
				usingFistFormula = true;
			} else if (gameCharacter.getCharacterId () == 14) {
				baseAtk = BaseATK_DarkDragon;
				incATK = ATKInc_DarkDragon;
				usingNJFormula = true;
				usingFistFormula = true;
			} else if (gameCharacter.getCharacterId () == 15) {
				baseAtk = BaseATK_DarkKnight;
				incATK = ATKInc_DarkKnight;
				usingNJFormula = true;
				usingFistFormula = true;
			}
		
			// Branch order sets the rate. From level 300 every hero uses 0.065. Below that the
			// fist flag is tested before the NJ flag, so the Hunter, which sets both, uses 0.03 up
			// to level 100. Above 100 both flags give 0.055. Example: the Archer at level 10 uses
			// 0.06, giving 20 × (1.06^10 − 1) / 0.06 ≈ 20 × 13.18 ≈ 263.6.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble x = 0;
			if (level >= 300) {
				x = baseAtk * ((1 - System.Math.Pow (1 + small_hero_atk_growth_after_300, level)) / (1 - (1 + small_hero_atk_growth_after_300)));
			} else if (usingFistFormula) {
				if (level > 100) {
					x = baseAtk * ((1 - System.Math.Pow (1 + small_hero_atk_growth_after_NJ_after_100, level)) / (1 - (1 + small_hero_atk_growth_after_NJ_after_100)));
				} else {
					x = baseAtk * ((1 - System.Math.Pow (1 + small_hero_atk_growth_after_GreenDragon, level)) / (1 - (1 + small_hero_atk_growth_after_GreenDragon)));
				}
			} else if (usingNJFormula) {
				if (level > 100) {
					x = baseAtk * ((1 - System.Math.Pow (1 + small_hero_atk_growth_after_NJ_after_100, level)) / (1 - (1 + small_hero_atk_growth_after_NJ_after_100)));
				} else {
					x = baseAtk * ((1 - System.Math.Pow (1 + small_hero_atk_growth_after_NJ, level)) / (1 - (1 + small_hero_atk_growth_after_NJ)));
				}
			} else {
				x = baseAtk * ((1 - System.Math.Pow (1 + small_hero_atk_growth, level)) / (1 - (1 + small_hero_atk_growth)));
			}
		
			// At level 0 the series would sum to 0, so the level-1 value replaces it. Levels 0 and
			// 1 therefore give the same attack.
			if (level == 0) {
				x = baseAtk;
			}
		
			// Level 10 gives 1 star, a ×1.3 factor. Level 100 gives 6 stars, a factor of 1.3^6 ≈
			// 4.83.
			int totalStar = GetHeroStarLevel (gameCharacter);
			result = x
			* GetHeroSpecificAbilityEffect (2)
			* GetHeroSpecificAbilityEffect (13)
			* GetBuildingEffect(2)
			* GetBuildingEffect(13)
			* GetMainWeaponEffectInValue(13)
			* System.Math.Pow(1.3, totalStar);

			return result;
		}

		/// <summary>
		/// Reads the skill from the main hero (key 1) and throws if skillId is not in its skill
		/// map. Each full 10 skill levels divides the cooldown by a further 0.1 step. The type-32
		/// hero factor and type-9 building factor then divide it, each clamped to at least 1 so
		/// they can only shorten it. Example: skill 1 at level 25 gives 600 / 1.2 = 500 with
		/// neutral factors.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetSkillRechargeTime (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt skillId)
		{
			DataObject.GameCombo combo = StaticDataManager.getInstance ().GetGameProfile ().getMainHeroMap () [(1)].getSkillMap () [skillId];
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble skillLevel = combo.getGameComboLevel ();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble baseCoolDownTime = 300;
			if (skillId == 1) {
				baseCoolDownTime = Skill1_CoolDownTime;
			}
			if (skillId == 2) {
				baseCoolDownTime = Skill2_CoolDownTime;
			}
			if (skillId == 3) {
				baseCoolDownTime = Skill3_CoolDownTime;
			}
			if (skillId == 4) {
				baseCoolDownTime = Skill4_CoolDownTime;
			}
			if (skillId == 5) {
				baseCoolDownTime = Skill5_CoolDownTime;
			}
			if (skillId == 6) {
				baseCoolDownTime = Skill6_CoolDownTime;
			}
			if (skillId == 7) {
				baseCoolDownTime = Skill7_CoolDownTime;
			}
			if (skillId == 8) {
				baseCoolDownTime = Skill8_CoolDownTime;
			}
			// Rounds the level down to whole tens: levels 20 to 29 give 2, which makes the divisor
			// 1.2.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble incPerTen = System.Math.Floor ((double)skillLevel / 10);
			baseCoolDownTime = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)(baseCoolDownTime / (1 + incPerTen * 0.1))
			/ System.Math.Max (1, FormulaUtils.GetHeroSpecificAbilityEffect (32))
			/ System.Math.Max (1, FormulaUtils.GetBuildingEffect (9));

			// The test-mode shortcut applies only from mission 55 on.
			if (FormulaUtils.isTestMode && ((double)StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId () >= 55)) {
				baseCoolDownTime /= 7;
			}

			return baseCoolDownTime;
		}

		/// <summary>
		/// Price of the main hero's current level, with no offset.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_NextLevelUpCost (DataObject.GameCharacter gameCharacter)
		{

			return MainHero_NextLevelUpCost (gameCharacter, 0);
		}
		/// <summary>
		/// Compounds the base price 5 through four bands: 45% for at most 9 steps, 12% for levels
		/// 10 to 150, 16% for 150 to 250 and 14% above. Before discounts, level 1 costs 5, level 10
		/// costs 5 × 1.45^9 ≈ 141.7 and level 20 costs about 141.7 × 1.12^10 ≈ 440. At level 0 the
		/// first exponent is −1, giving 5 / 1.45.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_NextLevelUpCost (DataObject.GameCharacter gameCharacter, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt levelOffset)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble level = gameCharacter.getLevel () + levelOffset;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = CostInc_MainHero
			* System.Math.Pow (1 + Growth_Cost_G1, System.Math.Min (level - 1, 9))
			* System.Math.Pow (1 + Growth_Cost_G2, System.Math.Min (140, System.Math.Max (0, level - 10)))
			* System.Math.Pow (1 + Growth_Cost_G3, System.Math.Min (100, System.Math.Max (0, level - 150)))
			* System.Math.Pow (1 + Growth_Cost_G4, System.Math.Max (0, level - 250));

			// The same three type-6 discounts as in Hero_NextLevelUpCostByLevel, so one bonus
			// lowers both kinds of price.
			result = result
			/ FormulaUtils.GetMainWeaponEffectInValue (6)
			/ GetHeroSpecificAbilityEffect (6)
			/ FormulaUtils.GetBuildingEffect (6);
				
			return result;
		}
		/// <summary>
		/// The attack gained by the next main-hero level. Unlike the hero version, it is not
		/// rounded down.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_NextLevelAddDPS (DataObject.GameCharacter gameCharacter)
		{
			double a = MainHero_TotalAttackByLevel (gameCharacter);
			double b = MainHero_TotalAttackByLevel (gameCharacter, 1);
			return b - a;

		}
		/// <summary>
		/// The main-hero gain over 10 levels, not rounded.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_NextLevelAdd10DPS (DataObject.GameCharacter gameCharacter)
		{
			double a = MainHero_TotalAttackByLevel (gameCharacter);
			double b = MainHero_TotalAttackByLevel (gameCharacter, 10);
			return b - a;
		}
		/// <summary>
		/// The main-hero gain over 50 levels, not rounded.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_NextLevelAdd50DPS (DataObject.GameCharacter gameCharacter)
		{
			double a = MainHero_TotalAttackByLevel (gameCharacter);
			double b = MainHero_TotalAttackByLevel (gameCharacter, 50);
			return b - a;
		}
		/// <summary>
		/// Sum of the main-hero prices at offsets 1 to 10 above the current level.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_NextLevel10UpCost (DataObject.GameCharacter gameCharacter)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			for (int i = 1; i <= 10; i++) {
				result = result + MainHero_NextLevelUpCost (gameCharacter, i);
			}
			return result;

		}
		/// <summary>
		/// Sum of the main-hero prices at offsets 1 to 50. RefreshMainHero stores it with
		/// setCostOfNext100Level.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_NextLevel50UpCost (DataObject.GameCharacter gameCharacter)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			for (int i = 1; i <= 50; i++) {
				result = result + MainHero_NextLevelUpCost (gameCharacter, i);
			}
			return result;
		}
		/// <summary>
		/// Maps a level to a star count from 0 to 50. Stars step at level 10, then every 20 levels
		/// up to 100, then mostly every 50, with 250 leading straight to 350 and 2300 straight to
		/// 2400. Level 99 gives 5 stars and level 275 gives 9. The count feeds the 1.3^stars attack
		/// factor, setOverLimit and GetCurrentRatio.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetHeroStarLevel (DataObject.GameCharacter CasheHeroData)
		{        
			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt result = 0;
			if (CasheHeroData.getLevel () >= 2400) {
				result = 50;
			} else if (CasheHeroData.getLevel () >= 2300) {
				result = 49;
			} else if (CasheHeroData.getLevel () >= 2250) {
				result = 48;
			} else if (CasheHeroData.getLevel () >= 2200) {
				result = 47;
			} else if (CasheHeroData.getLevel () >= 2150) {
				result = 46;
			} else if (CasheHeroData.getLevel () >= 2100) {
				result = 45;
			} else if (CasheHeroData.getLevel () >= 2050) {
				result = 44;
			} else if (CasheHeroData.getLevel () >= 2000) {
				result = 43;
			} else if (CasheHeroData.getLevel () >= 1950) {
				result = 42;
			} else if (CasheHeroData.getLevel () >= 1900) {
				result = 41;
			} else if (CasheHeroData.getLevel () >= 1850) {
				result = 40;
			} else if (CasheHeroData.getLevel () >= 1800) {
				result = 39;
			} else if (CasheHeroData.getLevel () >= 1750) {
				result = 38;
			} else if (CasheHeroData.getLevel () >= 1700) {
				result = 37;
			} else if (CasheHeroData.getLevel () >= 1650) {
				result = 36;
			} else if (CasheHeroData.getLevel () >= 1600) {
				result = 35;
			} else if (CasheHeroData.getLevel () >= 1550) {
				result = 34;
			} else if (CasheHeroData.getLevel () >= 1500) {
				result = 33;
			} else if (CasheHeroData.getLevel () >= 1450) {
				result = 32;
			} else if (CasheHeroData.getLevel () >= 1400) {
				result = 31;
			} else if (CasheHeroData.getLevel () >= 1350) {
				result = 30;
			} else if (CasheHeroData.getLevel () >= 1300) {
				result = 29;
			} else if (CasheHeroData.getLevel () >= 1250) {
				result = 28;
			} else if (CasheHeroData.getLevel () >= 1200) {
				result = 27;
			} else if (CasheHeroData.getLevel () >= 1150) {
				result = 26;
			} else if (CasheHeroData.getLevel () >= 1100) {
				result = 25;
			} else if (CasheHeroData.getLevel () >= 1050) {
				result = 24;
			} else if (CasheHeroData.getLevel () >= 1000) {
				result = 23;
			} else if (CasheHeroData.getLevel () >= 950) {
				result = 22;
			} else if (CasheHeroData.getLevel () >= 900) {
				result = 21;
			} else if (CasheHeroData.getLevel () >= 850) {
				result = 20;
			} else if (CasheHeroData.getLevel () >= 800) {
				result = 19;
			} else if (CasheHeroData.getLevel () >= 750) {
				result = 18;
			} else if (CasheHeroData.getLevel () >= 700) {
				result = 17;
			} else if (CasheHeroData.getLevel () >= 650) {
				result = 16;
			} else if (CasheHeroData.getLevel () >= 600) {
				result = 15;
			} else if (CasheHeroData.getLevel () >= 550) {
				result = 14;
			} else if (CasheHeroData.getLevel () >= 500) {
				result = 13;
			} else if (CasheHeroData.getLevel () >= 450) {
				result = 12;
			} else if (CasheHeroData.getLevel () >= 400) {
				result = 11;
			} else if (CasheHeroData.getLevel () >= 350) {
				result = 10;
			} else if (CasheHeroData.getLevel () >= 250) {
				result = 9;
			} else if (CasheHeroData.getLevel () >= 200) {
				result = 8;
			} else if (CasheHeroData.getLevel () >= 150) {
				result = 7;
			} else if (CasheHeroData.getLevel () >= 100) {
				result = 6;
			} else if (CasheHeroData.getLevel () >= 80) {
				result = 5;
			} else if (CasheHeroData.getLevel () >= 60) {
				result = 4;
			} else if (CasheHeroData.getLevel () >= 40) {
				result = 3;
			} else if (CasheHeroData.getLevel () >= 20) {
				result = 2;
			} else if (CasheHeroData.getLevel () >= 10) {
				result = 1;
			} else {
				result = 0;
			}

			return result;
		}
		/// <summary>
		/// The cost is at least 5, and otherwise one unit per 30 of secLeft: 600 costs 20 and 90
		/// costs 5.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateReviveCost (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble secLeft)
		{
			return System.Math.Max (5, secLeft / 30);
		}

		/// <summary>
		/// Product of the type-11 building and super-tool factors, which is 1 when neither applies.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetHeroReviveTimeEffect ()
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 1;
			result = result
			* GetBuildingEffect (11)
			* GetSuperTool_TotalEffectInValue (11);
			return result;
		}

		/// <summary>
		/// Returns a level boundary for a star count. GetCurrentRatio uses the value for the
		/// current count as its target and the value for one count less as its start. Counts of 0
		/// or below return 10, and counts of 49 or more return 2400.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble DetermineCurrentBaseLevelForOverLimit (int overLimit)
		{
			if (overLimit <= 0) {
				return 10;
			} else if (overLimit == 1) {
				return 20;
			} else if (overLimit == 2) {
				return 40;
			} else if (overLimit == 3) {
				return 60;
			} else if (overLimit == 4) {
				return 80;
			} else if (overLimit == 5) {
				return 100;
			} else if (overLimit == 6) {
				return 150;
			} else if (overLimit == 7) {
				return 200;
			} else if (overLimit == 8) {
				return 250;
			} else if (overLimit == 9) {
				return 300;
			} else if (overLimit == 10) {
				return 350;
			} else if (overLimit == 11) {
				return 400;
			} else if (overLimit == 12) {
				return 450;
			} else if (overLimit == 13) {
				return 500;
			} else if (overLimit == 14) {
				return 550;
			} else if (overLimit == 15) {
				return 600;
			} else if (overLimit == 16) {
				return 700;
			} else if (overLimit == 17) {
				return 750;
			} else if (overLimit == 18) {
				return 800;
			} else if (overLimit == 19) {
				return 850;
			} else if (overLimit == 20) {
				return 900;
			} else if (overLimit == 21) {
				return 950;
			} else if (overLimit == 22) {
				return 1000;
			} else if (overLimit == 23) {
				return 1050;
			} else if (overLimit == 24) {
				return 1100;
			} else if (overLimit == 25) {
				return 1150;
			} else if (overLimit == 26) {
				return 1200;
			} else if (overLimit == 27) {
				return 1250;
			} else if (overLimit == 28) {
				return 1300;
			} else if (overLimit == 29) {
				return 1350;
			} else if (overLimit == 30) {
				return 1400;
			} else if (overLimit == 31) {
				return 1450;
			} else if (overLimit == 32) {
				return 1500;
			} else if (overLimit == 33) {
				return 1550;
			} else if (overLimit == 34) {
				return 1600;
			} else if (overLimit == 35) {
				return 1650;
			} else if (overLimit == 36) {
				return 1700;
			} else if (overLimit == 37) {
				return 1750;
			} else if (overLimit == 38) {
				return 1800;
			} else if (overLimit == 39) {
				return 1850;
			} else if (overLimit == 40) {
				return 1900;
			} else if (overLimit == 41) {
				return 1950;
			} else if (overLimit == 42) {
				return 2000;
			} else if (overLimit == 43) {
				return 2050;
			} else if (overLimit == 44) {
				return 2100;
			} else if (overLimit == 45) {
				return 2150;
			} else if (overLimit == 46) {
				return 2200;
			} else if (overLimit == 47) {
				return 2250;
			} else if (overLimit == 48) {
				return 2300;
			} else if (overLimit == 49) {
				return 2400;
			} else if (overLimit >= 50) {
					return 2400;
			}
			return 2200;
		}

		/// <summary>
		/// Gives progress toward the next boundary as a float. Below level 25 it is level /
		/// boundary, so level 15 with 1 star gives 15 / 20 = 0.75. From level 25 both terms are
		/// measured from the previous boundary, so level 30 with 2 stars gives (30 − 20) / (40 −
		/// 20) = 0.5.
		/// </summary>
		public static float GetCurrentRatio (DataObject.GameCharacter hero)
		{
			int overLimitLevel = (int) GetHeroStarLevel (hero);
			double currentConvertedLevel = hero.getLevel ();
			double baseLevelOfCurrentLimit = DetermineCurrentBaseLevelForOverLimit (overLimitLevel);
			// The shift starts at level 25, the first level where the previous boundary is not 0
			// or below. Level 25 itself gives (25 − 20) / 20 = 0.25.
			if (hero.getLevel () >= 25) {
				currentConvertedLevel = currentConvertedLevel - DetermineCurrentBaseLevelForOverLimit (overLimitLevel - 1);
				baseLevelOfCurrentLimit = baseLevelOfCurrentLimit - DetermineCurrentBaseLevelForOverLimit (overLimitLevel - 1);
			}
			return (float)(currentConvertedLevel / baseLevelOfCurrentLimit);
		}

		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Hero_SkillNextLevelUpCost (DataObject.GameCombo gameCombo, bool isPassiveSkill)
		{
			return 0;
		}

		/// <summary>
		/// Main-hero attack at the current level, with no offset.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_TotalAttackByLevel (DataObject.GameCharacter gameCharacter)
		{
			return MainHero_TotalAttackByLevel (gameCharacter, 0);
		}
		/// <summary>
		/// Builds the raw attack from BaseATK_MainHero plus a growth term compounded through four
		/// bands: 40% per level up to 10, 15.5% to 80, 17% to 250 and 15% above. Each higher band
		/// reuses the full product of the bands below it, so the curve joins up at 10, 80 and 250.
		/// Example: level 10 gives 1.00002 + 1.4^9 ≈ 21.66, and level 1 or lower gives 1.00002.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_TotalAttackByLevel (DataObject.GameCharacter gameCharacter, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt offSet)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble level = gameCharacter.getLevel () + offSet;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			if (level > 250) {
				result = BaseATK_MainHero
				+ ATKInc_MainHero * System.Math.Pow (1 + Growth_G1, 9)
					* System.Math.Pow (1 + Growth_G2, 70)
					* System.Math.Pow (1 + Growth_G3, 170)
					* System.Math.Pow (1 + Growth_G4, level - 250);					
			} else if (level > 80) {
				result = BaseATK_MainHero
				+ ATKInc_MainHero * System.Math.Pow (1 + Growth_G1, 9)
					* System.Math.Pow (1 + Growth_G2, 70)
					* System.Math.Pow (1 + Growth_G3, level - 80);
			} else if (level > 10) {
				result = BaseATK_MainHero
				+ ATKInc_MainHero * System.Math.Pow (1 + Growth_G1, 9)
					* System.Math.Pow (1 + Growth_G2, level - 10);
			} else if (level > 1) {
				result = BaseATK_MainHero
				+ ATKInc_MainHero * System.Math.Pow (1 + Growth_G1, level - 1);
			} else {
				result = BaseATK_MainHero;
			}

			// This reads heroes' stored final attack through GetTotalDamageFromHeros. Run each
			// hero's RefreshHeroCost before this for the total to be current.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble totalHero = GetTotalDamageFromHeros ();

			// Only the raw attack is multiplied by the type-1 and type-13 factors; the two added
			// terms stay outside that product. Each added term is the heroes' total times the part
			// of a type-29 factor above 1, clamped at 0. A hero factor of 1.1 adds 10% of that
			// total.
			result = result
			* GetHeroSpecificAbilityEffect (MainHero_AbilityId)
			* GetHeroSpecificAbilityEffect (13)
			* GetBuildingEffect (MainHero_AbilityId)
			* GetBuildingEffect (13)
			* GetMainWeaponEffectInValue (MainHero_AbilityId)
			* GetMainWeaponEffectInValue (13)
			+ totalHero * System.Math.Max (0, GetHeroSpecificAbilityEffect (29) - 1)
			+ totalHero * System.Math.Max (0, GetBuildingEffect (29) - 1);
			return result;
		}
		/// <summary>
		/// Rolls for a critical hit and returns the damage multiplier, which is 1 on a miss. The
		/// chance is 5 times the type-3 weapon, super-tool and building factors. It is stored in
		/// user setting 103 on every call, hit or miss.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble MainHero_CriticalHit ()
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble criticalHitChance = 5
			* GetMainWeaponEffectInValue (3)
			* GetSuperTool_TotalEffectInValue (3)
			* GetBuildingEffect (3);

			StaticDataManager.setUserSettingMapValue (103, criticalHitChance);
			// The roll is a float from 0 to 99.99, so any chance of 99.99 or more always hits.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble realNumber = UnityEngine.Random.Range (0f, 99.99f);

			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 1;
			if (realNumber <= criticalHitChance) {
				// A hit starts at 6. The type-4 hero bonus adds its excess over 1 once, the
				// building bonus adds six times its excess, and the weapon factor scales the sum.
				// A type-4 building factor of 1.5 with nothing else gives 6 + 3 = 9. User setting
				// 112 is raised by 1 on each hit.
				result = (6 + result * (GetHeroSpecificAbilityEffect (4) - 1) + 6 * (GetBuildingEffect (4) - 1))
				* GetMainWeaponEffectInValue (4);
				StaticDataManager.addUserSettingMapValue (112, 1);
			}
			return result;
		}

		/// <summary>
		/// Adds one point per full 50 missions to a base of 2, capped at 5. Mission 120 gives 4,
		/// and mission 150 and up give 5.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateCrushBoxHp (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = System.Math.Min (2 + System.Math.Floor (missionId / 50), 5);
			return result;
		}
		/// <summary>
		/// Starts from 20 and compounds a separate rate over each band of missions. The Min/Max
		/// pair on each exponent limits it to its band, so bands never overlap. The bands are 0 to
		/// 20 at 1.2 and 20 to 60 at 1.14, then 20-wide bands to 120, one 30-wide to 150, 50-wide
		/// bands to 900, 100-wide bands to 1100 and 1.15 beyond. Mission 10 gives 20 × 1.2^10 ≈
		/// 123.8.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculatePureEnemyHp (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{
        
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble hp = 20
			* System.Math.Pow (Enemy_Growth_20, System.Math.Min (20, missionId))
			* System.Math.Pow (Enemy_Growth_40, System.Math.Min (System.Math.Max (missionId - 20, 0), 40))
			* System.Math.Pow (Enemy_Growth_60, System.Math.Min (System.Math.Max (missionId - 60, 0), 20))
			* System.Math.Pow (Enemy_Growth_80, System.Math.Min (System.Math.Max (missionId - 80, 0), 20))
			* System.Math.Pow (Enemy_Growth_100, System.Math.Min (System.Math.Max (missionId - 100, 0), 20))
			* System.Math.Pow (Enemy_Growth_120, System.Math.Min (System.Math.Max (missionId - 120, 0), 30))
			* System.Math.Pow (Enemy_Growth_150, System.Math.Min (System.Math.Max (missionId - 150, 0), 50))
			* System.Math.Pow (Enemy_Growth_200, System.Math.Min (System.Math.Max (missionId - 200, 0), 50))
			* System.Math.Pow (Enemy_Growth_250, System.Math.Min (System.Math.Max (missionId - 250, 0), 50))
			* System.Math.Pow (Enemy_Growth_300, System.Math.Min (System.Math.Max (missionId - 300, 0), 50))
			* System.Math.Pow (Enemy_Growth_350, System.Math.Min (System.Math.Max (missionId - 350, 0), 50))
			* System.Math.Pow (Enemy_Growth_400, System.Math.Min (System.Math.Max (missionId - 400, 0), 50))
			* System.Math.Pow (Enemy_Growth_450, System.Math.Min (System.Math.Max (missionId - 450, 0), 50))
			* System.Math.Pow (Enemy_Growth_500, System.Math.Min (System.Math.Max (missionId - 500, 0), 50))
			* System.Math.Pow (Enemy_Growth_550, System.Math.Min (System.Math.Max (missionId - 550, 0), 50))
			* System.Math.Pow (Enemy_Growth_600, System.Math.Min (System.Math.Max (missionId - 600, 0), 50))
			* System.Math.Pow (Enemy_Growth_650, System.Math.Min (System.Math.Max (missionId - 650, 0), 50))
			* System.Math.Pow (Enemy_Growth_700, System.Math.Min (System.Math.Max (missionId - 700, 0), 50))
			* System.Math.Pow (Enemy_Growth_750, System.Math.Min (System.Math.Max (missionId - 750, 0), 50))
			* System.Math.Pow (Enemy_Growth_800, System.Math.Min (System.Math.Max (missionId - 800, 0), 50))
			* System.Math.Pow (Enemy_Growth_850, System.Math.Min (System.Math.Max (missionId - 850, 0), 50))
			* System.Math.Pow (Enemy_Growth_900, System.Math.Min (System.Math.Max (missionId - 900, 0), 100))
			* System.Math.Pow (Enemy_Growth_1000, System.Math.Min (System.Math.Max (missionId - 1000, 0), 100))
			* System.Math.Pow (Enemy_Growth_1100, System.Math.Max (missionId - 1100, 0));

			return hp;
		}
		/// <summary>
		/// Regular-enemy HP, passing isBoss as false.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateEnemyHp (DataObject.GameEnemy enemy, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{
			return CalculateEnemyHp (enemy, missionId, false);
		}

		/// <summary>
		/// Uses the same banded curve as CalculatePureEnemyHp, but starts from the enemy's base HP
		/// raised to at least 5. The checks after the curve run in a fixed order, and each early
		/// return skips the rest.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateEnemyHp (DataObject.GameEnemy enemy, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId, bool isBoss)
		{        
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble hp = System.Math.Max (5, enemy.getBaseHp ())
			* System.Math.Pow (Enemy_Growth_20, System.Math.Min (20, missionId))
			* System.Math.Pow (Enemy_Growth_40, System.Math.Min (System.Math.Max (missionId - 20, 0), 40))
			* System.Math.Pow (Enemy_Growth_60, System.Math.Min (System.Math.Max (missionId - 60, 0), 20))
			* System.Math.Pow (Enemy_Growth_80, System.Math.Min (System.Math.Max (missionId - 80, 0), 20))
			* System.Math.Pow (Enemy_Growth_100, System.Math.Min (System.Math.Max (missionId - 100, 0), 20))
			* System.Math.Pow (Enemy_Growth_120, System.Math.Min (System.Math.Max (missionId - 120, 0), 30))
			* System.Math.Pow (Enemy_Growth_150, System.Math.Min (System.Math.Max (missionId - 150, 0), 50))
			* System.Math.Pow (Enemy_Growth_200, System.Math.Min (System.Math.Max (missionId - 200, 0), 50))
			* System.Math.Pow (Enemy_Growth_250, System.Math.Min (System.Math.Max (missionId - 250, 0), 50))
			* System.Math.Pow (Enemy_Growth_300, System.Math.Min (System.Math.Max (missionId - 300, 0), 50))
			* System.Math.Pow (Enemy_Growth_350, System.Math.Min (System.Math.Max (missionId - 350, 0), 50))
			* System.Math.Pow (Enemy_Growth_400, System.Math.Min (System.Math.Max (missionId - 400, 0), 50))
			* System.Math.Pow (Enemy_Growth_450, System.Math.Min (System.Math.Max (missionId - 450, 0), 50))
			* System.Math.Pow (Enemy_Growth_500, System.Math.Min (System.Math.Max (missionId - 500, 0), 50))
			* System.Math.Pow (Enemy_Growth_550, System.Math.Min (System.Math.Max (missionId - 550, 0), 50))
			* System.Math.Pow (Enemy_Growth_600, System.Math.Min (System.Math.Max (missionId - 600, 0), 50))
			* System.Math.Pow (Enemy_Growth_650, System.Math.Min (System.Math.Max (missionId - 650, 0), 50))
			* System.Math.Pow (Enemy_Growth_700, System.Math.Min (System.Math.Max (missionId - 700, 0), 50))
			* System.Math.Pow (Enemy_Growth_750, System.Math.Min (System.Math.Max (missionId - 750, 0), 50))
			* System.Math.Pow (Enemy_Growth_800, System.Math.Min (System.Math.Max (missionId - 800, 0), 50))
			* System.Math.Pow (Enemy_Growth_850, System.Math.Min (System.Math.Max (missionId - 850, 0), 50))
			* System.Math.Pow (Enemy_Growth_900, System.Math.Min (System.Math.Max (missionId - 900, 0), 100))
			* System.Math.Pow (Enemy_Growth_1000, System.Math.Min (System.Math.Max (missionId - 1000, 0), 100))
			* System.Math.Pow (Enemy_Growth_1100, System.Math.Max (missionId - 1100, 0));
			// From mission 102 on, all HP, boss or not, is 10% higher.
			if (missionId > 101) {
				hp = hp * 1.1;
			}

			// Mission type 53 returns a fifth of the HP for bosses and regular enemies alike,
			// before the isBoss test.
			if ((int)MissionBoard.GetInstance ().GetCurrentMissionType () == 53) {
				return hp / 5;
			}

			if (isBoss) {
				return hp;
			}
			// Regular-enemy factors: mission 1 is divided by 1.3, missions 6 to 39 are multiplied
			// by 1.3, and every other mission, including 2 to 5 and 40 up, by 1.2. A base of 5 at
			// mission 1 gives 5 × 1.2 / 1.3 ≈ 4.6.
			if (missionId == 1) {
				return hp / 1.3;
			} else if (missionId > 5 && missionId <= 10) {
				return hp * 1.3;
			} else if (missionId > 10 && missionId < 40) {
				return hp * 1.3;
			} else {
				return hp * 1.2;
			}

		}
		/// <summary>
		/// Multiplies the boss-curve HP by 3 + x and divides by the type-5 hero and building
		/// factors, each clamped to at least 1 so they can only lower it. x is 10 × mission / 300,
		/// capped at 10. During a devil challenge a separate path returns first.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateBossHp (DataObject.GameEnemy enemy, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{

			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble x = System.Math.Min (10 * missionId / 300, 10);
			// Devil path: HP is taken at mission 150 × devil level and multiplied by 15, and
			// missionId is ignored. The devil level is 1 unless DevilReady reports more.
			if (MissionBoard.GetInstance ().IsChallengeDevil () == 1) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble level = 1;
				if (DevilReady.GetInstance ().GetCurrentLevel () > 1) {
					level = (int)DevilReady.GetInstance ().GetCurrentLevel ();
				}
				//Devil
				return CalculateEnemyHp (enemy, level * 150, true) * 15 / System.Math.Max (1, FormulaUtils.GetHeroSpecificAbilityEffect (5))
				/ System.Math.Max (1, FormulaUtils.GetBuildingEffect (5));
			}

			// Above mission 100, multiples of 50 get 4 + 2 × ceil(mission / 50) more. Mission 150
			// gives x = 5 + 4 + 6 = 15, a factor of 18.
			if (missionId > 100) {
				if (((int)missionId % 100 == 0) || ((int)missionId % 50 == 0)) {
					x += (4 + 2 * System.Math.Ceiling (missionId / 50));
				}
			}
			// Two fixed bumps. Mission 50 has x ≈ 1.67 + 1, a factor of about 5.67. Mission 80 has
			// x ≈ 2.67 + 2, a factor of about 7.67.
			if (missionId == 50) {
				x += 1;
			} else if (missionId == 80) {
				x += 2;
			}
			// Passing isBoss as true skips the regular-enemy factors. It still keeps the 1.1 step
			// past mission 101 and the mission-type-53 division.
			return CalculateEnemyHp (enemy, missionId, true) * (3 + x) / System.Math.Max (1, FormulaUtils.GetHeroSpecificAbilityEffect (5))
			/ System.Math.Max (1, FormulaUtils.GetBuildingEffect (5));
		}
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CheckBossMultiple (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble j = missionId % 10;
			if (j == 0) {
				j = 5;
			}
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = System.Math.Min (2, 5);
			return result;
		}
		/// <summary>
		/// Multiplies the base coin curve for the mission by 8000 and by the type-14 and type-37
		/// factors from super tools, hero abilities and buildings. Up to mission 250 the curve
		/// grows 1.07 per mission for 40 steps and 1.1 per mission past 40. Above 250 it holds
		/// those at 1.07^40 × 1.1^210 and continues at 1.11, so the two branches meet at 250.
		/// </summary>
		public static double GetCoinsValueForPaidBonusBox (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			if (missionId > 250) {
				result = Base_Coins
				* System.Math.Max (1, System.Math.Pow (Coins_GrowRate1, 40))
					* System.Math.Max (1, System.Math.Pow (Coins_GrowRate2, 210))
					* System.Math.Max (1, System.Math.Pow (Coins_GrowRate3, missionId - 250));
			} else
				result = Base_Coins
				* System.Math.Pow (Coins_GrowRate1, System.Math.Min (40, missionId - 1))
				* System.Math.Max (1, System.Math.Pow (Coins_GrowRate2, System.Math.Max (0, missionId - 40)));
			result = result * 8000
			* GetSuperTool_TotalEffectInValue (14)
			* GetHeroSpecificAbilityEffect (14)
			* GetBuildingEffect (14)
			* GetSuperTool_TotalEffectInValue (37)
			* GetHeroSpecificAbilityEffect (37)
			* GetBuildingEffect (37);

			return (double)result;
		}
		/// <summary>
		/// The same base curve, times a quantity, times 12 and the same six factors, rounded to a
		/// whole number at the end.
		/// </summary>
		public static double GetCoinsValueForAdsBonusBox (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			if (missionId > 250) {
				result = Base_Coins
				* System.Math.Max (1, System.Math.Pow (Coins_GrowRate1, 40))
					* System.Math.Max (1, System.Math.Pow (Coins_GrowRate2, 210))
					* System.Math.Max (1, System.Math.Pow (Coins_GrowRate3, missionId - 250));
			} else
				result = Base_Coins
				* System.Math.Pow (Coins_GrowRate1, System.Math.Min (40, missionId - 1))
				* System.Math.Max (1, System.Math.Pow (Coins_GrowRate2, System.Math.Max (0, missionId - 40)));

			// The quantity grows 1% per mission from 1 and is capped at 2.2: mission 50 gives 1.5,
			// and mission 120 and up give 2.2.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble quantity = System.Math.Min (System.Math.Max (1, 1 + missionId * 0.01), 2.2);
			result = result * quantity * 12
			* GetSuperTool_TotalEffectInValue (14)
			* GetHeroSpecificAbilityEffect (14)
			* GetBuildingEffect (14)
			* GetSuperTool_TotalEffectInValue (37)
			* GetHeroSpecificAbilityEffect (37)
			* GetBuildingEffect (37);
		
			result = System.Math.Round (result);

			return (double)result;
		}
		/// <summary>
		/// The same base curve times 1.5 and the same six factors, not rounded.
		/// </summary>
		public static double GetCoinsValueForNormalBonusBox (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{        
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			if (missionId > 250) {
				result = Base_Coins
				* System.Math.Max (1, System.Math.Pow (Coins_GrowRate1, 40))
					* System.Math.Max (1, System.Math.Pow (Coins_GrowRate2, 210))
					* System.Math.Max (1, System.Math.Pow (Coins_GrowRate3, missionId - 250));
			} else
				result = Base_Coins
				* System.Math.Pow (Coins_GrowRate1, System.Math.Min (40, missionId - 1))
				* System.Math.Max (1, System.Math.Pow (Coins_GrowRate2, System.Math.Max (0, missionId - 40)));
			result = result * 1.5
			* GetSuperTool_TotalEffectInValue (14)
			* GetHeroSpecificAbilityEffect (14)
			* GetBuildingEffect (14)
			* GetSuperTool_TotalEffectInValue (37)
			* GetHeroSpecificAbilityEffect (37)
			* GetBuildingEffect (37);

			return (double)result;
		}
		/// <summary>
		/// Uses the lower-mission curve for every missionId and applies no bonus factors. Mission 1
		/// gives Base_Coins, and mission 10 gives 1.07^9 ≈ 1.84.
		/// </summary>
		public static double GetPureCoinsValueForEnemy (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{
			return Base_Coins
			* System.Math.Pow (Coins_GrowRate1, System.Math.Min (40, missionId - 1))
			* System.Math.Max (1, System.Math.Pow (Coins_GrowRate2, System.Math.Max (0, missionId - 40)));
		}
		/// <summary>
		/// The same base curve and banding as the bonus boxes. Type 14 comes only from hero
		/// abilities and buildings here, while type 37 comes from all three sources.
		/// </summary>
		public static double GetCoinsValueForEnemy (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			if (missionId > 250) {
				result = Base_Coins
				* System.Math.Max (1, System.Math.Pow (Coins_GrowRate1, 40))
					* System.Math.Max (1, System.Math.Pow (Coins_GrowRate2, 210))
					* System.Math.Max (1, System.Math.Pow (Coins_GrowRate3, missionId - 250));
			} else
				result = Base_Coins
				* System.Math.Pow (Coins_GrowRate1, System.Math.Min (40, missionId - 1))
				* System.Math.Max (1, System.Math.Pow (Coins_GrowRate2, System.Math.Max (0, missionId - 40)));

			// From mission 4 on, 1 is added before any factor, so the minimum before bonuses is 2.
			if (missionId > 3) {
				result = (result + 1);
			}

			return (double)result
			* GetHeroSpecificAbilityEffect (14)
			* GetBuildingEffect (14)
			* GetSuperTool_TotalEffectInValue (37)
			* GetHeroSpecificAbilityEffect (37)
			* GetBuildingEffect (37);
		}
		/// <summary>
		/// Multiplies the enemy coin value by twice the mission's place within a group of five,
		/// with a remainder of 0 counted as 5. Mission 23 pays ×6, and mission 25 pays ×10.
		/// </summary>
		public static double GetCoinsValueForBoss (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble missionId)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble modResult = missionId % 5;

			if (modResult == 0) {
				modResult = 5;
			}
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = GetCoinsValueForEnemy (missionId) * modResult * 2;
			if (FormulaUtils.isTestMode && missionId >= 55) {
				result /= 10;
			}
			return (double)result;
		}
		/// <summary>
		/// Linear in level: level 0 gives 100, and level 3 gives 190.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetSkillAttackTimeXBaseOnLevel (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble level)
		{           
			return 100 + level * 30;
		}
		/// <summary>
		/// Refreshes the main hero, passing isInit as false.
		/// </summary>
		public static void RefreshMainHero (DataObject.GameProfile profile)
		{
			RefreshMainHero (profile, false);
		}

		/// <summary>
		/// Recomputes and stores the main hero's base price, price sums, next-level gain, attack
		/// and stars. It returns at once for a null profile or an empty main-hero map, but a map
		/// without key 1 still throws. The attack reads heroes' stored attack, so refresh the
		/// heroes before this.
		/// </summary>
		public static void RefreshMainHero (DataObject.GameProfile profile, bool isInit)
		{
			if (profile == null || profile.getMainHeroMap ().Count < 1) {
				return;
			}
			DataObject.GameCharacter mainHero = profile.getMainHeroMap () [FormulaUtils.HeroId_Archer];
			mainHero.setBaseCost (CostInc_MainHero);
			mainHero.setCostOfNextLevel (MainHero_NextLevelUpCost (mainHero));
			mainHero.setCostOfNext10Level (MainHero_NextLevel10UpCost (mainHero));
			mainHero.setCostOfNext100Level (MainHero_NextLevel50UpCost (mainHero));
			mainHero.setNextLevelAddValue (MainHero_NextLevelAddDPS (mainHero));
			mainHero.setFinalAttackValue (MainHero_TotalAttackByLevel (mainHero));
			mainHero.setOverLimit (GetHeroStarLevel(mainHero));
		}

		/// <summary>
		/// Rebuilds each owned item's values from its row in the main building table, keyed by item
		/// id; items with no row are left as they are. The effect is base + add × (level − 1), and
		/// item types 1, 2, 4 and 13 also get (level + 1) × level / 4.
		/// </summary>
		public static void RefreshAllTreasure (DataObject.GameProfile profile)
		{
			foreach (DataObject.GameWeapon gameWeapon in profile.getUserItemLibrary().Values) {
				if (AchievementDatabase.getInstatnce ().getMainBuildingTable ().ContainsKey (gameWeapon.getGameWeaponId ())) 
				{
					DataObject.GameWeapon sampleData = AchievementDatabase.getInstatnce ().getMainBuildingTable () [gameWeapon.getGameWeaponId ()];
					gameWeapon.setGameWeaponNextLevelAddValue (sampleData.getGameWeaponNextLevelAddValue ());
					gameWeapon.setGameWeaponNextLevelUpCost (sampleData.getGameWeaponNextLevelUpCost ());
					if (gameWeapon.getGameWeaponType () == 1 || gameWeapon.getGameWeaponType () == 4 || gameWeapon.getGameWeaponType () == 2 || gameWeapon.getGameWeaponType () == 13)
					{
						// Example: base 10, add 5 and level 3 give 20, or 20 + 4 × 3 / 4 = 23 for
						// those four types.
						gameWeapon.setGameWeaponEffectValue (sampleData.getGameWeaponNextLevelAddValue () * (gameWeapon.getGameWeaponLevel () - 1) 
							+ sampleData.getGameWeaponEffectValue ()
							+ (gameWeapon.getGameWeaponLevel () + 1) * gameWeapon.getGameWeaponLevel () / 4
						);
					} else 
					{
						gameWeapon.setGameWeaponEffectValue (sampleData.getGameWeaponNextLevelAddValue () * (gameWeapon.getGameWeaponLevel () - 1) 
						+ sampleData.getGameWeaponEffectValue ());
					}

					// The second effect works out to the row's second effect times the item level.
					gameWeapon.setGameWeaponEffectValue2 (sampleData.getGameWeaponEffectValue2 () * (gameWeapon.getGameWeaponLevel () - 1) 
						+ sampleData.getGameWeaponEffectValue2 ());
				}
			}
		}
		/// <summary>
		/// Refreshes each hero in turn. With needName set, it also takes the display name from
		/// Hero_Name at index id − 1, so id 1 reads entry 0.
		/// </summary>
		public static void RefreshAllHeroCost (DataObject.GameProfile profile, bool needName = false)
		{
			foreach (DataObject.GameCharacter hero in profile.getUserHeroMap().Values) {
				RefreshHeroCost (hero);
				if (needName) {
					hero.setCharacterDisplayName (GameText.getInstance ().Hero_Name [hero.getCharacterId () - 1]);
				}
			}
		}

		/// <summary>
		/// Stores one hero's stars, attack, next-level price, 10- and 50-level price sums and
		/// next-level gain. Every value depends on the shared bonus factors, so after a building,
		/// weapon or ability changes they stay stale until this runs again.
		/// </summary>
		public static void RefreshHeroCost (DataObject.GameCharacter hero)
		{
			hero.setOverLimit (GetHeroStarLevel (hero));
			hero.setFinalAttackValue (SmallHero_TotalAttackByLevel (hero));
			hero.setCostOfNextLevel (Hero_NextLevelUpCost (hero));
			hero.setCostOfNext10Level (Hero_Next10LevelUpCost (hero));
			hero.setCostOfNext100Level (Hero_Next100LevelUpCost (hero));
			hero.setNextLevelAddValue (Hero_NextLevelAddDPS (hero));
		}
		/// <summary>
		/// Sums the stored final attack of heroes whose level is above 0 and whose getHp() is 0 or
		/// below. It returns 0 without a profile. Heroes are read by keys 1 to Count, so the user
		/// hero map must hold exactly those keys, and a missing one throws.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetTotalDamageFromHeros ()
		{
			DataObject.GameProfile StaticDataProfile = StaticDataManager.getInstance ().GetGameProfile ();
			if (StaticDataProfile != null) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble totalDmg = 0;
				for (int i = 1; i <= StaticDataProfile.getUserHeroMap ().Count; i++) {
					DataObject.GameCharacter hero = StaticDataProfile.getUserHeroMap () [i];
					if (hero.getLevel () > 0 && hero.getHp () <= 0) {
						totalDmg = totalDmg + hero.getFinalAttackValue ();
					}
				}
				return totalDmg;
			}
			return 0;
		}

		/// <summary>
		/// Stored final attack of the main hero under key 1, or 0 when the profile or the key is
		/// missing.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetTotalDamageFromMainHero ()
		{
			DataObject.GameProfile StaticDataProfile = StaticDataManager.getInstance ().GetGameProfile ();
			if (StaticDataProfile != null && StaticDataProfile.getMainHeroMap ().ContainsKey (1)) {
				DataObject.GameCharacter archer = StaticDataProfile.getMainHeroMap () [1];
				return archer.getFinalAttackValue ();
			}
			return 0;
		}

		/// <summary>
		/// A base of 20 times the type-18 building and super-tool factors.
		/// </summary>
		public static double GetDropMaterialChance ()
		{
			return 20 * GetBuildingEffect (18)
			* GetSuperTool_TotalEffectInValue (18);
		}

		/// <summary>
		/// Draws 2 to 4 ids and counts repeats, so the result maps each id to its quantity.
		/// UnityEngine.Random.Range with int bounds leaves out the upper bound, which is why 2 to 5
		/// yields at most 4.
		/// </summary>
		public static Dictionary<int, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble> RandomRareMaterialGift ()
		{
			Dictionary<int, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble> result = new Dictionary<int, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble> ();		
			DataObject.GameProfile StaticDataProfile = StaticDataManager.getInstance ().GetGameProfile ();

			int droppedSuperToolQuantity = UnityEngine.Random.Range (2, 5);

			int MaxAllowSuperTool = 0;
			// Finds the highest key whose map value does not exceed the current mission id. Draws
			// then cover 1 to that key, which is raised to at least 1.
			foreach (KeyValuePair<int, int> pair in SuperToolsDataBase.getInstance().getSuperToolResourceMap()) {
				if (pair.Value <= StaticDataProfile.getUserCurrentMissionId ()) {
					MaxAllowSuperTool = Math.Max (pair.Key, MaxAllowSuperTool);
				}
			}
			MaxAllowSuperTool = Math.Max (MaxAllowSuperTool, 1);

			for (int i = 1; i <= droppedSuperToolQuantity; i++) {
				int Id = UnityEngine.Random.Range (1, MaxAllowSuperTool + 1);
				if (result.ContainsKey (Id)) {
					result [Id] = result [Id] + 1;
				} else {
					result [Id] = 1;
				}
			}
			return result;
		}

		/// <summary>
		/// Draws keyValue ids from 1 to the number of entries in the super-tool resource map and
		/// counts repeats. A keyValue of 0 or less gives an empty dictionary.
		/// </summary>
		public static Dictionary<int, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble> RandomRareMaterialBox (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt keyValue)
		{
			Dictionary<int, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble> result = new Dictionary<int, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble> ();		

			int MaxAllowSuperTool = SuperToolsDataBase.getInstance().getSuperToolResourceMap().Count;

			for (int i = 1; i <= keyValue; i++) {
				int Id = UnityEngine.Random.Range (1, MaxAllowSuperTool + 1);
				if (result.ContainsKey (Id)) {
					result [Id] = result [Id] + 1;
				} else {
					result [Id] = 1;
				}
			}
			return result;
		}
		/// <summary>
		/// Stored attack of every hero with level above 0, plus the main hero's. Unlike
		/// GetTotalDamageFromHeros, it does not filter on getHp().
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateTotalDMG ()
		{
			DataObject.GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
	
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble totalDmg = 0;

			foreach (DataObject.GameCharacter gameCharacter in profile.getUserHeroMap().Values) {			
				if (gameCharacter.getLevel () > 0) {
					totalDmg += gameCharacter.getFinalAttackValue ();
				}
			}

			totalDmg += profile.getMainHeroMap () [FormulaUtils.HeroId_Archer].getFinalAttackValue ();

			return totalDmg;
		}
		//revive time 
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CalReiveRemainTime (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _hp)
		{
			// Reads _hp as an OLE Automation date and returns whole seconds between it and the
			// current time from UnbiasedTime. The result is positive while the date lies ahead and
			// negative once it has passed. The cast truncates, so 90.7 seconds ahead gives 90 and
			// 90.7 seconds past gives −90.
			DateTime date = DateTime.FromOADate (_hp);
			DateTime now = UnbiasedTime.Instance.Now ();

			TimeSpan timeSpan = new TimeSpan (0, 0, 0);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt remainSecond = 0;
			if (now.CompareTo (date) < 0) {
				timeSpan = date.Subtract (now);
				remainSecond = (int)timeSpan.TotalSeconds;
			} else {
				timeSpan = now.Subtract (date);
				remainSecond = (int)timeSpan.TotalSeconds;
				remainSecond = 0 - (int)remainSecond;

			}

			return remainSecond;
		}

		/// <summary>
		/// 1 times the type-15 hero and building factors; a hero factor of 1.2 alone gives 1.2.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetChestMonsterChanceInPercent ()
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result
			= 1
			* GetHeroSpecificAbilityEffect (15)
			* GetBuildingEffect (15);
			return result;
		}

		/// <summary>
		/// Returns the base cost at level 0. Above that it is the base plus the base doubled per
		/// level, so base 100 at level 3 gives 100 + 100 × 4 = 500. The int cast drops any
		/// fraction.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetCostOfUpgradeForBuildItem (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble baseCost, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble currentLevel)
		{
			if (currentLevel > 0) {
				return (int)((double)baseCost + (double)baseCost * Math.Pow (2, (double)currentLevel - 1));
			}
			return (int)(double)baseCost;
		}

		/// <summary>
		/// Counts owned items with a level above 0.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetCurrentOpenedBuildItem ()
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt openedItemQuantity = 0;
			foreach (DataObject.GameWeapon gameBuildItem in StaticDataManager.getInstance ().GetGameProfile ().getUserItemLibrary().Values) {			
				if (gameBuildItem.getGameWeaponLevel () > 0) {
					openedItemQuantity++;
				}
			}
			return openedItemQuantity;
		}
		/// <summary>
		/// Number of rows in the main building table.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetTotalBuildItem ()
		{
			return (int)AchievementDatabase.getInstatnce ().getMainBuildingTable ().Count;
		}
		/// <summary>
		/// Starts at 1 and, for each owned item with level above 0 whose type equals effectID, adds
		/// its effect value / 100. Two type-3 items of 10 and 20 give 1.3. Types 5 and 6 add the
		/// absolute value, and type 10 subtracts it, so one type-10 item of 20 gives 0.8.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetBuildingEffect (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt effectID)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 1;

			DataObject.GameProfile userData = StaticDataManager.getInstance ().GetGameProfile ();
	
			// Only keys 1 to Count are visited, and missing ones are skipped. An error on one item
			// is logged, and the loop moves on to the next.
			for (int i = 1; i <= userData.getUserItemLibrary().Count; i++) {
				try {
					if (userData.getUserItemLibrary().ContainsKey(i)) {
						DataObject.GameWeapon item = userData.getUserItemLibrary()[i];
						if (item.getGameWeaponLevel () > 0) {
							if (item.getGameWeaponType () == effectID) {
								if (effectID == 14 && item.getGameWeaponType () == 37) {
									result = result + item.getGameWeaponEffectValue () / 100 * userData.getUserLv ();
								} else if (effectID == 13) {
									result = result + item.getGameWeaponEffectValue () / 100;
								} else if (effectID == 5) {
									result = result + System.Math.Abs (item.getGameWeaponEffectValue ()) / 100;
								} else if (effectID == 6) {
									result = result + System.Math.Abs (item.getGameWeaponEffectValue ()) / 100;
								} else if (effectID == 10) {
									result = result - System.Math.Abs (item.getGameWeaponEffectValue ()) / 100;
								} else {
									result = result + item.getGameWeaponEffectValue () / 100;
								}
							}
							// For type 13, every leveled item also adds its second effect / 100,
							// whatever the item's own type.
							if (effectID == 13) {
								result = result + item.getGameWeaponEffectValue2 () / 100;
							}
						}
					}
				} catch (Exception e) {
					Debug.LogError (e);
				}
			}
			// Types 28 and 30 return the bare bonus, 0 with no item, which
			// GetCoinPerSecondGenerate tests with > 0.
			if (effectID == 30 || effectID == 28) {
				return result - 1;
			}
			return result;
		}

		/// <summary>
		/// Raw percent sum of the super tools whose second type is 1, not turned into a factor.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetTapDamageEffectFromOparts ()
		{
			return GetSuperTool_TotalEffect_ByID (1, 0, true);
		}

		/// <summary>
		/// Raw sum for effectType over all super tools, whatever their apply-to target.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetSuperTool_TotalEffect_ByID (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt effectType)
		{
			return GetSuperTool_TotalEffect_ByID (effectType, 0, true);
		}

		/// <summary>
		/// Adds getGameWeaponEffectValue2 of each super tool whose second type matches. With
		/// ignoreApply false, only tools applying to targetTo or to 9 count. Tool level is not
		/// checked, and a null profile gives 0.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetSuperTool_TotalEffect_ByID (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt effectType, int targetTo, bool ignoreApply)
		{
			DataObject.GameProfile userData = StaticDataManager.getInstance ().GetGameProfile ();
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;
			if (userData != null) {
				foreach (DataObject.GameWeapon item in userData.getSuperToolMap().Values) {
					if (item.getGameWeaponType2 () == effectType) {
						if (ignoreApply || item.getGameWeaponApplyTo () == targetTo || item.getGameWeaponApplyTo () == 9) {
							result = result + item.getGameWeaponEffectValue2 ();
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Turns the raw sum into a factor: tools totaling 25 give 1.25.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetSuperTool_TotalEffectInValue (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt effectID)
		{
			return 1 + GetSuperTool_TotalEffect_ByID (effectID, 0, true) / 100;
		}
		/// <summary>
		/// Factor form for one target, counting tools aimed at targetTo or at 9.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetSuperTool_TotalEffectInValue (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt effectID, int targetTo)
		{
			return 1 + GetSuperTool_TotalEffect_ByID (effectID, targetTo, false) / 100;
		}
		/// <summary>
		/// Sums the effect values of the main hero's weapons that have level above 0 and the given
		/// type. It gives 0 without a profile or main hero.
		/// </summary>
		public static double GetMainWeaponEffect(int effectType)
		{
			DataObject.GameProfile userData = StaticDataManager.getInstance().GetGameProfile();
			double result = 0;

			if (userData != null && userData.getMainHeroMap().ContainsKey(FormulaUtils.HeroId_Archer))
			{
				foreach (DataObject.GameWeapon item in userData.getMainHeroMap()[FormulaUtils.HeroId_Archer].getWeaponMap().Values)
				{
					if (item.getGameWeaponLevel() > 0 && item.getGameWeaponType() == effectType)
					{
						result += item.getGameWeaponEffectValue();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Factor form, 1 + sum / 100, so weapons totaling 15 give 1.15.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetMainWeaponEffectInValue (int effectID)
		{
			return 1 + GetMainWeaponEffect (effectID) / 100;
		}
		/// <summary>
		/// Counts the main hero's weapons that apply to type and have level above 0, starting from
		/// −1. Three such weapons give 2, and none gives −1. Throws if the main hero map lacks key
		/// 1.
		/// </summary>
		public static int GetTotalUnlockedMainWeapon (int type)
		{
			DataObject.GameProfile userData = StaticDataManager.getInstance ().GetGameProfile ();
			int total = -1;
			foreach (DataObject.GameWeapon item in userData.getMainHeroMap()[FormulaUtils.HeroId_Archer].getWeaponMap().Values) {
				if (item.getGameWeaponApplyTo () == type && item.getGameWeaponLevel () > 0) {
					total++;
				}
			}
			return total;
		}

		/// <summary>
		/// Counts super tools with a level above 0.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetTotalUnlockedSuperTool ()
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble total = 0;
			foreach (DataObject.GameWeapon item in StaticDataManager.getInstance ().GetGameProfile ().getSuperToolMap().Values) {
				if (item.getGameWeaponLevel () > 0) {
					total = total + 1;
				}
			}
			return total;
		}

		/// <summary>
		/// Sets the combo's effect to base effect × overLimit, so 0 stars gives 0, then rebuilds
		/// AbilityMap so the new value counts at once. Example: the Archer's 50.012 at 3 stars
		/// gives 150.036, and with no other type-4 ability GetHeroSpecificAbilityEffect(4) becomes
		/// 2.50036. For type 30 the per-second coin generator is restarted so it uses the new
		/// value.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble CalculateTheAbility (int overLimit, DataObject.GameCombo combo)
		{
			double result = (double)combo.getGameBaseComboEffect () * overLimit;
			combo.setGameComboEffect (result);
			ReCalculateHeroAbilityMap();
			// recalculate CashPerSecondGenerate
			if (combo.getGameComboType () == 30) {
				MainCoinManager.GetInstance ().ActivatePerSecondGenerateCoin ();
			}

			return combo.getGameComboEffect();
		}

		/// <summary>
		/// Turns the summed percent in AbilityMap into the factor 1 + sum / 100, and an absent type
		/// gives 1. Types 5 and 6 use the absolute sum. TinyArrow's −2.0012 at 5 stars sums to
		/// −10.006 and reads as 1.10006, which divides prices down.
		/// </summary>
		public static double GetHeroSpecificAbilityEffect (int effectType)
		{
			if (AbilityMap.ContainsKey (effectType)) {
				if (effectType == 5) {
					return 1 + (Math.Abs (AbilityMap [effectType]) / 100);
				} else if (effectType == 6) {
					return 1 + (Math.Abs (AbilityMap [effectType]) / 100);
				} else {
					return 1 + (AbilityMap [effectType] / 100);
				}
			}
			return 1;
		}

		/// <summary>
		/// Rebuilds every entry from scratch, replacing the old sums. For each type it adds the
		/// key-100 combo of every user hero whose combo type matches. AxeFighter's 20.0012 and
		/// Hunter's 30.0012 at one star each sum to 50.0024 for type 2.
		/// </summary>
		public static void ReCalculateHeroAbilityMap ()
		{
			DataObject.GameProfile userData = StaticDataManager.getInstance ().GetGameProfile ();
			// Only types 1..37 are written. Any other combo type is never stored, so
			// GetHeroSpecificAbilityEffect always returns 1 for it.
			for (int i = 1; i <= 37; i++) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble sum = 0;
				if (i == 1) {
					// Type 1 also takes the main hero's key-100 combo, whatever its type. The
					// indexer throws if the main hero map lacks key 1.
					if (userData.getMainHeroMap () [FormulaUtils.HeroId_Archer].getSkillMap ().ContainsKey (100)) {
						sum += userData.getMainHeroMap () [FormulaUtils.HeroId_Archer].getSkillMap () [100].getGameComboEffect ();
					}
				}
				foreach (DataObject.GameCharacter hero in userData.getUserHeroMap().Values) {
					if (hero.getSkillMap ().ContainsKey (100)) {
						DataObject.GameCombo heroAbilityCombo = hero.getSkillMap () [100];
						if (heroAbilityCombo.getGameComboType () == i) {
							sum += heroAbilityCombo.getGameComboEffect ();
						}
					}
				}

				if (AbilityMap.ContainsKey (i)) {
					AbilityMap [i] = sum;
				} else {
					AbilityMap.Add (i, sum);
				}
			}
		}

		/// <summary>
		/// Marks the combo with id 100, the key under which the ability code looks in a skill map.
		/// It then gives the combo the ability type and per-star base for heroId, where 0 is the
		/// main hero and 1 to 15 are the character ids. Other heroId values set only the id. The
		/// effect itself is left for CalculateTheAbility.
		/// </summary>
		public static void AddAbilityForHero (int heroId, DataObject.GameCombo combo)
		{
			combo.setGameComboId (100);
			//0 -> mainHero 1 -> archer ....
			if (heroId == 0) {
				combo.setGameComboType (MainHero_AbilityId);
				combo.setGameBaseComboEffect (MainHero_AbilityEffect);
			} else if (heroId == 1) {
				combo.setGameComboType (Archer_AbilityId);
				combo.setGameBaseComboEffect (Archer_AbilityEffect);
			} else if (heroId == 2) {
				combo.setGameComboType (Wizard_AbilityId);
				combo.setGameBaseComboEffect (Wizard_AbilityEffect);
			} else if (heroId == 3) {
				combo.setGameComboType (AxeFighter_AbilityId);
				combo.setGameBaseComboEffect (AxeFighter_AbilityEffect);
			} else if (heroId == 4) {
				combo.setGameComboType (Ninja_AbilityId);
				combo.setGameBaseComboEffect (Ninja_AbilityEffect);
			} else if (heroId == 5) {
				combo.setGameComboType (Hunter_AbilityId);
				combo.setGameBaseComboEffect (Hunter_AbilityEffect);
			} else if (heroId == 6) {
				combo.setGameComboType (Devil_AbilityId);
				combo.setGameBaseComboEffect (Devil_AbilityEffect);
			} else if (heroId == 7) {
				combo.setGameComboType (Barbarian_AbilityId);
				combo.setGameBaseComboEffect (Barbarian_AbilityEffect);
			} else if (heroId == 8) {
				combo.setGameComboType (TinyArrow_AbilityId);
				combo.setGameBaseComboEffect (TinyArrow_AbilityEffect);
			} else if (heroId == 9) {
				combo.setGameComboType (TinyMagic_AbilityId);
				combo.setGameBaseComboEffect (TinyMagic_AbilityEffect);
			} else if (heroId == 10) {
				combo.setGameComboType (TinyHero_AbilityId);
				combo.setGameBaseComboEffect (TinyHero_AbilityEffect);
			} else if (heroId == 11) {
				combo.setGameComboType (Ghost_AbilityId);
				combo.setGameBaseComboEffect (Ghost_AbilityEffect);
			} else if (heroId == 12) {
				combo.setGameComboType (Titan_AbilityId);
				combo.setGameBaseComboEffect (Titan_AbilityEffect);
			} else if (heroId == 13) {
				combo.setGameComboType (GreenDragon_AbilityId);
				combo.setGameBaseComboEffect (GreenDragon_AbilityEffect);
			} else if (heroId == 14) {
				combo.setGameComboType (DarkDragon_AbilityId);
				combo.setGameBaseComboEffect (DarkDragon_AbilityEffect);
			} else if (heroId == 15) {
				combo.setGameComboType (DarkKnight_AbilityId);
				combo.setGameBaseComboEffect (DarkKnight_AbilityEffect);
			}
		}
		/// <summary>
		/// Loads starting values for skill ids 1 to 8 from the Skill* fields; any other id is left
		/// as it is. Skill 4's damage gets a per-level add of 0, and its duration starts at 5 with
		/// a per-level add of 1.
		/// </summary>
		public static void InitializeActiveSkill (DataObject.GameCombo combo)
		{
			if (combo.getGameComboId () == 1) {
				combo.setGameBaseComboEffect (FormulaUtils.Skill1_Base_Effect);
				combo.setGameComboNextLevelAddValue (FormulaUtils.Skill1_Effect_Add);
				combo.setGameComboEffect (FormulaUtils.Skill1_Base_Effect);
			} else if (combo.getGameComboId () == 2) {
				combo.setGameBaseComboEffect (FormulaUtils.Skill2_Base_Effect);
				combo.setGameComboNextLevelAddValue (FormulaUtils.Skill2_Effect_Add);
				combo.setGameComboEffect (FormulaUtils.Skill2_Base_Effect);
			} else if (combo.getGameComboId () == 3) {
				combo.setGameBaseComboEffect (FormulaUtils.Skill3_Base_Effect);
				combo.setGameComboNextLevelAddValue (FormulaUtils.Skill3_Effect_Add);
			} else if (combo.getGameComboId () == 4) {
				combo.setGameBaseComboEffect (FormulaUtils.Skill4_Base_Effect_DMG);
				combo.setGameComboNextLevelAddValue (0);
				combo.setGameComboEffect (FormulaUtils.Skill4_Base_Effect_DMG);
				combo.setGameBaseComboEffectTime (FormulaUtils.Skill4_Base_Time);
				combo.setGameComboNextLevelAddTime (FormulaUtils.Skill4_Add_Time);
				combo.setGameComboEffectTime (FormulaUtils.Skill4_Base_Time);
			} else if (combo.getGameComboId () == 5) {
				combo.setGameBaseComboEffect (FormulaUtils.Skill5_Base_Effect);
				combo.setGameComboNextLevelAddValue (FormulaUtils.Skill5_Effect_Add);
				combo.setGameComboEffect (FormulaUtils.Skill5_Base_Effect);
			} else if (combo.getGameComboId () == 6) {
				combo.setGameBaseComboEffect (FormulaUtils.Skill6_Effect_Time);
				combo.setGameComboNextLevelAddValue (FormulaUtils.Skill6_Effect_Add);
				combo.setGameComboEffect (FormulaUtils.Skill6_Effect_Time);
			} else if (combo.getGameComboId () == 7) {
				combo.setGameBaseComboEffect (FormulaUtils.Skill7_Effect_Time);
				combo.setGameComboNextLevelAddValue (FormulaUtils.Skill7_Add_Time);
				combo.setGameComboEffect (FormulaUtils.Skill7_Effect_Time);
			} else if (combo.getGameComboId () == 8) {
				combo.setGameBaseComboEffect (FormulaUtils.Skill8_Effect_Time);
				combo.setGameComboNextLevelAddValue (FormulaUtils.Skill8_Effect_Add);
				combo.setGameComboEffect (FormulaUtils.Skill8_Effect_Time);
			}
		}

		/// <summary>
		/// Picks the description at index id − 1 and replaces &lt;VALUE&gt; with the effect time
		/// for skill 4 and with the effect for every other skill.
		/// </summary>
		public static string ConstructActiveSkillDesc (DataObject.GameCombo combo)
		{
			if (combo.getGameComboId () == 4) {
				string desc = GameText.getInstance ().MainSkill_Des [combo.getGameComboId () - 1];
				return desc.Replace ("<VALUE>", "" + combo.getGameComboEffectTime ());
			}
			string str2 = GameText.getInstance ().MainSkill_Des [combo.getGameComboId () - 1];
			return str2.Replace ("<VALUE>", "" + combo.getGameComboEffect ());
		}
		/// <summary>
		/// Returns 0 below mission 100. Otherwise it rounds the mission down to a multiple of 20,
		/// builds a factor from that round number and multiplies the real mission id by it. Mission
		/// 175 gives round 160, factor 2.2 and result 385. Mission 250 gives round 240, factor 3.8
		/// + 0.1 = 3.9 and result 975.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetRebornCube ()
		{
			DataObject.GameProfile userData = StaticDataManager.getInstance ().GetGameProfile ();

			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble result = 0;

			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt stage = (int)userData.getUserCurrentMissionId ();
			if (stage < 100) {
				stage = 100;
			}
			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt current = (int)stage % 20;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentRound = stage - current; //ex: current stage 163, then this stage = 160. 

			// The factor rises by 2% of each mission above 100 in the round number, plus 0.1 for
			// each started 50 missions past 199.
			CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat multiple = 1 + 2f * (currentRound - 100) / 100f;
			multiple = multiple + Mathf.CeilToInt (Mathf.Max (0, currentRound - 199) / 50f) * 0.1f;

			result = userData.getUserCurrentMissionId () * multiple;

			if (userData.getUserCurrentMissionId () < 100) {
				result = 0;
			}

			return result;			
		}
		/// <summary>
		/// Looks up a cube count by the current model id: 1 for 0 or below, then a fixed table that
		/// reaches 100000 at model 25 and stays there beyond.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CalculateNextUnlockCube ()
		{		
			int currentModel = (int)StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentModelId ();

			if (currentModel <= 0) {
				return 1;
			} else if (currentModel == 1) {
				return 5;
			} else if (currentModel == 2) {
				return 10;
			} else if (currentModel == 3) {
				return 40;
			} else if (currentModel == 4) {
				return 80;
			} else if (currentModel == 5) {
				return 120;
			} else if (currentModel == 6) {
				return 250;
			} else if (currentModel == 7) {
				return 300;
			} else if (currentModel == 8) {
				return 400;
			} else if (currentModel == 9) {
				return 500;
			} else if (currentModel == 10) {
				return 1000;
			} else if (currentModel == 11) {
				return 1200;
			} else if (currentModel == 12) {
				return 2000;
			} else if (currentModel == 13) {
				return 4000;
			} else if (currentModel == 14) {
				return 5000;
			} else if (currentModel == 15) {
				return 6000;
			} else if (currentModel == 16) {
				return 7000;
			} else if (currentModel == 17) {
				return 8000;
			} else if (currentModel == 18) {
				return 9000;
			} else if (currentModel == 19) {
				return 10000;
			} else if (currentModel == 20) {
				return 20000;
			} else if (currentModel == 21) {
				return 30000;
			} else if (currentModel == 22) {
				return 40000;
			} else if (currentModel == 23) {
				return 60000;
			} else if (currentModel == 24) {
				return 80000;
			} else if (currentModel == 25) {
				return 100000;
			} else {
				return 100000;			
			}
		}
		/// <summary>
		/// Adds each factor's excess over 1 for type 35: a building factor of 1.2 and a hero factor
		/// of 1.1 give 0.3.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetCubeDropAdditionalEffect ()
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble EffectForBuilding = GetBuildingEffect (35) - 1;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble EffectForHero = GetHeroSpecificAbilityEffect (35) - 1;
			return (EffectForBuilding + EffectForHero);
		}
		/// <summary>
		/// The same sum of excesses for type 33.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GetCubeConversionAdditionalEffect ()
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble EffectForHero = GetHeroSpecificAbilityEffect (33) - 1;
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble EffectForBuilding = GetBuildingEffect (33) - 1;
			return (EffectForHero + EffectForBuilding);

		} 

		/// <summary>
		/// Returns 1 when checker is strictly above atLeast, else 0. It switches the terms of
		/// Tool_GetUpgradeCost on.
		/// </summary>
		static double ZeroOrOne (int checker, int atLeast)
		{
			if (checker > atLeast) {
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Level 0 or below costs 250. From level 1 the cost doubles per level from 500, and extra
		/// power terms switch on one by one once the level passes 4, 7, 10, 12, 14, 15, 18, 22 and
		/// 25. Level 3 costs 2000, and level 5 costs 8000 + 4^7 = 24384.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Tool_GetUpgradeCost (int toolId, int level)
		{
			CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble cost = 500;
			if (level <= 0) {
				cost = 250;
			} else {
				cost = 500 * System.Math.Pow (2, level - 1)
				+ ZeroOrOne (level, 4) * System.Math.Pow (4, level * 1.4)
				+ ZeroOrOne (level, 7) * System.Math.Pow (3.2, level * 1.3)
				+ ZeroOrOne (level, 10) * System.Math.Pow (3, level * 1.5)
				+ ZeroOrOne (level, 12) * System.Math.Pow (4, level * 1.6)
				+ ZeroOrOne (level, 14) * System.Math.Pow (7, level)
				+ ZeroOrOne (level, 15) * System.Math.Pow (4.5, level * 1.7)
				+ ZeroOrOne (level, 18) * System.Math.Pow (5, level * 1.7)
				+ ZeroOrOne (level, 22) * System.Math.Pow (6, level * 2.2)
				+ ZeroOrOne (level, 25) * System.Math.Pow (6.5, level * 2.5);
			}

			// Tool ids 700 to 705 scale the cost by fixed factors, and 701 and 705 use the smaller
			// factor only at level exactly 0. Any other id is divided by the type-6 discount,
			// clamped to at least 1 so it can only lower the cost.
			switch (toolId) {
			case 700:
				return cost;
			case 701:
				if (level == 0) {
					return cost * 2;
				}
				return cost * 5;
			case 705:
				if (level == 0) {
					return cost * 3;
				}
				return cost * 10;
			case 702:
				return cost * 30;
			case 703:
				return cost * 50;
			case 704:
				return cost * 100;
			default:
				CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble discount = GetMainWeaponEffectInValue (6)
				* GetBuildingEffect (6)
				* GetHeroSpecificAbilityEffect (6);
				return cost / System.Math.Max (1, discount);
			}
		}

		/// <summary>
		/// Diamonds are charged only at levels 5, 8, 11 and so on, where level + 1 is a multiple of
		/// 3: 10 at level 5, 15 at 8 and 20 at 11. Every other level costs 0.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Tool_GetUpgradeDiamond (int toolId, int level)
		{
			if (level >= 5 && (level + 1) % 3 == 0) {
				return 10 + ((level + 1) / 3 - 2) * 5;
			}
			return 0;
		}

		/// <summary>
		/// Level 0 is treated as level 1, and each tool id then grows linearly from its own start,
		/// so tool 700 at level 5 gives 50 + 20 = 70. Unknown ids return the level.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Tool_GetCurrentPower (int toolId, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble level)
		{
			if (level == 0) {
				level = 1;
			}
			switch (toolId) {
			case 700:
				return 50 + 5 * (level - 1);
			case 701:
				return 2 + 0.3 * (level - 1);
			case 702:
				return 100 + 5 * (level - 1);
			case 703:
				return 25 + 3 * (level - 1);
			case 704:
				return 3 + 0.5 * (level - 1);
			case 705:
				return 200 + 10 * (level - 1);
			default:
				return 1 * level;
			}
		}

		/// <summary>
		/// Level 0 is treated as level 1. Tools 700, 703 and 705 return 0, and the others grow
		/// linearly. Unknown ids give 4 + level, which is 5 at level 1.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Tool_GetCurrentTime (int toolId, double level)
		{
			if (level == 0) {
				level = 1;
			}
			switch (toolId) {
			case 700:
				return 0;
			case 701:
				return 8 + 0.2 * (level - 1);
			case 702:
				return 5 + 0.2 * (level - 1);
			case 703:
				return 0;
			case 704:
				return 15 + 0.5 * (level - 1);
			case 705:
				return 0;
			default:
				return 4 + 1 * level;
			}
		}

		/// <summary>
		/// Adds one per full three levels (per two for tool 702) to a base that differs per tool:
		/// tool 700 at level 7 gives 5 + 2 = 7. Level 0 is not remapped here.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Tool_GetMaxCapacity (int toolId, double level)
		{
			switch (toolId) {
			case 700:
				return 5 + 1 * System.Math.Floor (level / 3);
			case 701:
				return 8 + 1 * System.Math.Floor (level / 3);
			case 702:
				return 10 + 1 * System.Math.Floor (level / 2);
			case 703:
				return 3 + 1 * System.Math.Floor (level / 3);
			case 704:
				return 5 + 1 * System.Math.Floor (level / 3);
			case 705:
				return 5 + 1 * System.Math.Floor (level / 3);
			default:
				return 5 + System.Math.Floor (level / 3);
			}
		}

		/// <summary>
		/// Rolls with a chance multiplier of 1.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetRandomDropTool (DataObject.GameProfile profile)
		{
			return GetRandomDropTool(profile, 1);
		}

		/// <summary>
		/// Returns 0 for no drop, or the tool index from 1 to 6. A lucky-draw index of 0 means no
		/// drop at all; otherwise an index is picked uniformly from 1 to that value.
		/// </summary>
		public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetRandomDropTool (DataObject.GameProfile profile, CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble chanceParam)
		{
			int lucky = (int)profile.getUserLuckyDrawIdx ();
			if (lucky == 0) {
				return 0;
			}
			int idxTo = 0;
			if (lucky == 1) {
				idxTo = 1;
			} else {
				idxTo = UnityEngine.Random.Range (1, lucky + 1);
			}
			// The int roll covers 0 to 99, so 55 rolls in 100 end here with no drop.
			if (UnityEngine.Random.Range (0, 100) < 55) {
				return 0;
			}

			if (idxTo == 1) {
				// Each index's chance is a base of 6.5 to 6.9, plus 90 points per unit of its own
				// building bonus capped at 50 extra, times chanceParam. Index 1 with a type-38
				// factor of 1.2 gets 6.9 + 18 = 24.9, so its overall odds are about 0.45 × 0.249 ≈
				// 11%.
				CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble rear1 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)6.9 + Math.Min (50, Math.Max (0, ((double)GetBuildingEffect (38) - 1) * 90));
				if (UnityEngine.Random.Range (0f, 100f) <= 1 * (double)rear1 * (double)chanceParam) {
					return idxTo;
				}
			} else if (idxTo == 2) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble rear2 = (CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble)6.6 + Math.Min (50, Math.Max (0, ((double)GetBuildingEffect (39) - 1) * 90));
				if (UnityEngine.Random.Range (0f, 100f) <= 1 * (double)rear2 * (double)chanceParam) {
					return idxTo;
				}
			} else if (idxTo == 3) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble rear3 = 6.6 + Math.Min (50, Math.Max (0, ((double)GetBuildingEffect (43) - 1) * 90));
				if (UnityEngine.Random.Range (0f, 100f) <= 1 * (double)rear3 * (double)chanceParam) {
					return idxTo;
				}
			} else if (idxTo == 4) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble rear4 = 6.5 + Math.Min (50, Math.Max (0, ((double)GetBuildingEffect (40) - 1) * 90));
				if (UnityEngine.Random.Range (0f, 100f) <= 1 * (double)rear4 * (double)chanceParam) {
					return idxTo;
				}
			} else if (idxTo == 5) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble rear5 = 6.5 + Math.Min (50, Math.Max (0, ((double)GetBuildingEffect (41) - 1) * 90));
				if (UnityEngine.Random.Range (0f, 100f) <= 1 * (double)rear5 * (double)chanceParam) {
					return idxTo;
				}
			} else if (idxTo == 6) {
				CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble rear6 = 6.5 + Math.Min (50, Math.Max (0, ((double)GetBuildingEffect (42) - 1) * 90));
				if (UnityEngine.Random.Range (0f, 100f) <= 1 * (double)rear6 * (double)chanceParam) {
					return idxTo;
				}
			}
			// Reached on a failed chance roll or when the picked index is above 6.
			return 0;
		}
	}
}

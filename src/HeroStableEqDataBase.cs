using System.Collections.Generic;
using DataObject;

/// <summary>
/// Each hero's three pieces of equipment (bow, shield, jewel) and three skills, level by level,
/// read on first use from Resources/Data/HeroStableEqDataBase.txt. The level tables are shared
/// by every hero; a hero row picks the effect texts and the skills' effects.
/// </summary>
public class HeroStableEqDataBase
{
	public const string FILE_NAME = "HeroStableEqDataBase";

	private static HeroStableEqDataBase instance = new HeroStableEqDataBase();

	/// <summary>
	/// Hero id → equipment level → the step up to that level.
	/// </summary>
	private Dictionary<int, Dictionary<int, GameWeapon>> stableEqMap;
	/// <summary>
	/// Hero id → skill 1..3 → skill level 1..6.
	/// </summary>
	private Dictionary<int, Dictionary<int, Dictionary<int, GameCombo>>> stableSkillMap;

	private HeroStableEqDataBase()
	{
	}

	public static HeroStableEqDataBase getInstance()
	{
		return instance;
	}

	public Dictionary<int, Dictionary<int, GameWeapon>> getStableEqMap()
	{
		checkLoaded();
		return stableEqMap;
	}

	public Dictionary<int, Dictionary<int, Dictionary<int, GameCombo>>> getStableSkillMap()
	{
		checkLoaded();
		return stableSkillMap;
	}

	private void checkLoaded()
	{
		if (stableEqMap == null) {
			fill(DatabaseFile.ReadRows(FILE_NAME));
		}
	}

	/// <summary>
	/// E rows: level, bow bonus, bow needed level, shield reduction, shield needed level, jewel
	/// bonus, jewel needed level. H rows: hero, bow text, jewel text, skill 1..3 effect ids.
	/// S rows: skill, level, effect per level, needed hero level, cost multiplier.
	/// The equipment fields are the ones HeroStatusScript reads: bow NextLevelUpCostR1 and
	/// NextLevelAddValueE1, shield EffectValue and NextLevelUpCost, jewel NextLevelUpCostR2 and
	/// NextLevelAddValueE2, texts EffectValue2 and EffectValue3. The skill fields: effect id
	/// GameBaseComboEffect, effect GameComboEffect, needed level GameBaseComboEffectTime, cost
	/// multiplier GameComboEffectTime.
	/// </summary>
	private void fill(List<string[]> rows)
	{
		List<string[]> levelRows = new List<string[]>();
		List<string[]> heroRows = new List<string[]>();
		List<string[]> skillRows = new List<string[]>();
		foreach (string[] row in rows) {
			if (row[0] == "E") {
				levelRows.Add(row);
			} else if (row[0] == "H") {
				heroRows.Add(row);
			} else if (row[0] == "S") {
				skillRows.Add(row);
			}
		}

		Dictionary<int, Dictionary<int, GameWeapon>> eqMap = new Dictionary<int, Dictionary<int, GameWeapon>>();
		Dictionary<int, Dictionary<int, Dictionary<int, GameCombo>>> skillMap = new Dictionary<int, Dictionary<int, Dictionary<int, GameCombo>>>();

		foreach (string[] hero in heroRows) {
			int heroId = DatabaseFile.Int(hero[1]);

			Dictionary<int, GameWeapon> levels = new Dictionary<int, GameWeapon>();
			foreach (string[] row in levelRows) {
				GameWeapon gw = new GameWeapon();
				int level = DatabaseFile.Int(row[1]);
				gw.setGameWeaponId(level);
				gw.setGameWeaponLevel((double)level);
				gw.setGameWeaponNextLevelUpCostR1(DatabaseFile.Double(row[2]));
				gw.setGameWeaponNextLevelAddValueE1(DatabaseFile.Double(row[3]));
				gw.setGameWeaponEffectValue(DatabaseFile.Double(row[4]));
				gw.setGameWeaponNextLevelUpCost(DatabaseFile.Double(row[5]));
				gw.setGameWeaponNextLevelUpCostR2(DatabaseFile.Double(row[6]));
				gw.setGameWeaponNextLevelAddValueE2(DatabaseFile.Double(row[7]));
				gw.setGameWeaponEffectValue2(DatabaseFile.Double(hero[2]));
				gw.setGameWeaponEffectValue3(DatabaseFile.Double(hero[3]));
				levels.Add(level, gw);
			}
			eqMap.Add(heroId, levels);

			Dictionary<int, Dictionary<int, GameCombo>> skills = new Dictionary<int, Dictionary<int, GameCombo>>();
			foreach (string[] row in skillRows) {
				int skillNo = DatabaseFile.Int(row[1]);
				int level = DatabaseFile.Int(row[2]);
				GameCombo combo = new GameCombo();
				combo.setGameComboId(skillNo);
				combo.setGameComboLevel((double)level);
				combo.setGameBaseComboEffect(DatabaseFile.Double(hero[3 + skillNo]));
				combo.setGameComboEffect(DatabaseFile.Double(row[3]));
				combo.setGameBaseComboEffectTime(DatabaseFile.Double(row[4]));
				combo.setGameComboEffectTime(DatabaseFile.Double(row[5]));
				if (!skills.ContainsKey(skillNo)) {
					skills.Add(skillNo, new Dictionary<int, GameCombo>());
				}
				skills[skillNo].Add(level, combo);
			}
			skillMap.Add(heroId, skills);
		}

		stableSkillMap = skillMap;
		stableEqMap = eqMap;
	}
}

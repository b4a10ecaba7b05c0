/*
 * Eighteen UI state names as string constants, each equal to its field name, covering None plus
 * the menus and boards. Being const, the values are copied into calling code at compile time.
 */
using UnityEngine;

namespace StringDef {
	public class UiCondition {
		public const string None = "None";
		public const string Hero = "Hero";
		public const string Skill = "Skill";
		public const string Ooparts = "Ooparts";
		public const string Shop = "Shop";
		/// <summary>
		/// The value keeps this spelling, so any string compared against it must use the same
		/// spelling.
		/// </summary>
		public const string Archievement = "Archievement";
        public const string WeaponBoard = "WeaponBoard";
        public const string OptionMenu = "OptionMenu";
        public const string FriendMenu = "FriendMenu";
        public const string MonsterCollection = "MonsterCollection";
		public const string ElementStage = "ElementStage";
		public const string DailyMission = "DailyMission";
		public const string Tournament = "Tournament";
		public const string StarProgress = "StarProgress";
        public const string DropOff = "DropOff";
        public const string HiFriend = "HiFriend";
        public const string SuperBossInfo = "SuperBossInfo";
        public const string SuperBossInfo_Pop = "SuperBossInfo_Pop";
    }
}

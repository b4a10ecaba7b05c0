/*
 * Named string constants whose values match their field names, grouped under EqPage, from Weapon
 * to Effect.
 */
using UnityEngine;

namespace StringDef {
	public class EqPage {
		public const string Weapon = "Weapon";
		public const string Hat = "Hat";
		public const string Clothes = "Clothes";
		public const string Hair = "Hair";
        public const string GirlHair = "GirlHair";
        public const string Aura = "Aura";
        public const string Armor = "Armor";
        public const string Effect = "Effect";
    }
}

/*
 * Twelve language names as string constants, each value equal to its field name; Chinese and
 * Chinese_Simp are separate keys.
 */
using UnityEngine;

namespace StringDef {
	public class Language {
		public const string Chinese = "Chinese";
		public const string English = "English";
		public const string Japanese = "Japanese";
        public const string German = "German";
        public const string Italian = "Italian";
        public const string French = "French";
        public const string Spanish = "Spanish";
        public const string Korean = "Korean";
        public const string Thai = "Thai";
        public const string Chinese_Simp = "Chinese_Simp";
        public const string Portuguese = "Portuguese";
        public const string Russian = "Russian";
    }
}

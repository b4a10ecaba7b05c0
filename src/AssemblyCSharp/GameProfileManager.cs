/*
 * Scene component that looks up the battle manager on the main camera and the HeroHelperManager on
 * the "CharacterHelpers" object in Start. Its hero methods read the shared game profile from
 * StaticDataManager. LevelUpMainHero needs Start to have run first, because battleManager is only
 * assigned there.
 */
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using LitJson;
using UnityEngine;

namespace AssemblyCSharp {
    public class GameProfileManager : MonoBehaviour {
        private BattleManager battleManager;
        private HeroHelperManager characterManager;

        // Use this for initialization
        void Start () {
            battleManager = Camera.main.GetComponent<BattleManager>();
            characterManager = GameObject.Find("CharacterHelpers").GetComponent<HeroHelperManager>();
        }

        // 升級目標英雄
        public void LevelUpTargetHero(int targetHeroId, int numbeOfLevelUp) {
            GameProfile gameProfile = StaticDataManager.getInstance().GetGameProfile();
        }

        // 升級主角
        public void LevelUpMainHero(int mainHeroId, int numbeOfLevelUp) {
            GameProfile gameProfile = StaticDataManager.getInstance().GetGameProfile();

            battleManager.LevelUpMainEffect();
        }

        // 返回对应id的角色数据
        public GameCharacter GetCharacterDataById(int targetHeroId) {
            GameProfile gameProfile = StaticDataManager.getInstance().GetGameProfile();
            // Indexes the profile's hero map directly by the given id.
            return gameProfile.getUserHeroMap()[targetHeroId];
        }
    }
}

/*
 * Holds the game's shared identifiers as constants in nested classes. There are integer ids for
 * entries in the user setting map, string key names for settings and stored data, and integer
 * effect type ids. There are also string message names for community and multiplayer traffic, and
 * one zip password string. Nothing here runs; what matters is the value other code passes on, as
 * InAppPurchase_IOS does when it hands UserSettingMapItem ids to
 * StaticDataManager.addUserSettingMapValue. Renumbering or retexting a constant changes which
 * entry or message every caller reaches, even though the name stays the same.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp {
    /// <summary>
    /// Container with no members of its own; every constant lives in one of the nested classes
    /// below.
    /// </summary>
    public class GameKey {
        /// <summary>
        /// Ids for the user setting map, grouped by hundreds: 1xx statistics and achievement
        /// counters, 2xx function settings, 3xx unlock and first-time flags, 7xx item counts, 8xx
        /// tournament values and 9xx purchase and reward state. The ids are sparse; inside the 1xx
        /// block, 100, 101, 107, 119, 125, 139 and 142 are not defined. Code that walks a numeric
        /// range will therefore meet numbers with no constant.
        /// </summary>
        public class UserSettingMapItem {
            public const  int  GameAchiOrStatis_TotalHeroLevels                = 102;   // 總等級                                                                      => GameProfile.getTotalHeroLevel()
            public const  int  GameAchiOrStatis_CirticalTapChance              = 103;   // 爆擊機率                                                                    => GameProfile.getCriticalStrikePercentage()
            public const  int  GameAchiOrStatis_ATK_Multiplier                 = 104;   // 攻擊力
            public const  int  GameAchiOrStatis_CriticalHitMultiplier          = 105;   // 爆擊率                                                              => GameProfile.critchanceGetfortap
            public const  int  GameAchiOrStatis_TotalGoidMultiplier            = 106;   // 撿金幣加倍                                                          => GameProfile.getGoldCooldown
            public const  int  GameAchiOrStatis_TotalGold                      = 108;   // 總金幣                                                             => user_info.Gold
            public const  int  GameAchiOrStatis_TotalHits                      = 109;   // 數點擊次數                                                           => GameProfile.getMonsterKillCounter
            public const  int  GameAchiOrStatis_TotalMonsterKills              = 110;   // 數小怪
            public const  int  GameAchiOrStatis_TotalBossKills                 = 111;   // 數怪王                                                              => GameProfile.getBossKillCounter
            public const  int  GameAchiOrStatis_TotalCriticals                 = 112;   // 數爆擊次數                                                          => GameProfile.getCriticalStrokeCounter
            public const  int  GameAchiOrStatis_ChestsOpened                   = 113;   // 數已開寶箱
            public const  int  GameAchiOrStatis_MaxMissionReach                = 114;   // 冒險值                                                              => Chapter
            public const  int  GameAchiOrStatis_DaysSinceFirstPlay             = 115;   // 第一次遊戲天數                                                      => GetGameProfile2.GameStartDate
            public const  int  GameAchiOrStatis_PlayTime                       = 116;   // 數小時, 總遊玩時間(秒)
            /// <summary>
            /// Separate entry from GameAchiOrStatis_TotalGradedPower (121), although both notes
            /// describe a sum of tool levels; updating one does not touch the other.
            /// </summary>
            public const  int  GameAchiOrStatis_TotalOnScreenItemLevel         = 117;   // 工具升等總和 ex.10級的藥水就是10分
            public const  int  GameAchiOrStatis_TotalOnScreenItemUsed          = 118;   // 螢幕下方執行工具的總數
            public const  int  GameAchiOrStatis_DiscoveredEnemy                = 120;   // 總怪數                                                               => GameProfile.getDiscoverMonsterCounter
            /// <summary>
            /// Distinct from GameAchiOrStatis_TotalOnScreenItemLevel (117); keep writes and reads
            /// on the same id, or a statistic will read back as unchanged.
            /// </summary>
            public const  int  GameAchiOrStatis_TotalGradedPower               = 121;   // 工具Level總和                                                        => E.G 有十種工具每種等級都為5 -> 5*10 = 50
            public const  int  GameAchiOrStatis_MoneyLevel                     = 122;   // 金幣袋等級
            /// <summary>
            /// GameAchiOrStatis_TotalCritcal (123) and GameAchiOrStatis_TotalCriticals (112) are
            /// two separate map entries despite the near-identical names. Picking the wrong one
            /// reads or updates a different counter.
            /// </summary>
            public const  int  GameAchiOrStatis_TotalCritcal                   = 123;   // 爆擊次數
            public const  int  GameAchiOrStatis_UseSkill1                      = 124;   // 主角被動技能次數
            public const  int  GameAchiOrStatis_UpgradeHero                    = 126;   // 升級英雄次數
            public const  int  GameAchiOrStatis_ActiveSkillUnlock             = 127;   // 英雄解鎖技能數量
            public const  int  GameAchiOrStatis_PassiveSkillUnlock            = 128;   // 主角解鎖被動技能數量
            public const  int  GameAchiOrStatis_OopartsUnlock                 = 129;   // 神器解鎖數量
            public const  int  GameAchiOrStatis_FacilityUnlock                = 130;   // 神殿解鎖設施數量
            public const  int  GameAchiOrStatis_SwordUnlock                   = 131;   // 劍解鎖數量
            public const  int  GameAchiOrStatis_HairUnlock                    = 132;   // 髮型解鎖數量
            public const  int  GameAchiOrStatis_HatUnlock                     = 133;   // 帽子解鎖數量
            public const  int  GameAchiOrStatis_AuraUnlock                    = 134;   // 光環解鎖數量
            public const  int  GameAchiOrStatis_SwordWindUnlock               = 135;   // 劍氣解鎖數量
            public const  int  GameAchiOrStatis_AdsViewd                      = 136;   // 觀看廣告數量
            /// <summary>
            /// InAppPurchase_IOS adds the number after "magiccrystal_" in the product id, not the
            /// crystals emitted. For example, magiccrystal_200 adds 200 to this entry while 20
            /// crystals are emitted.
            /// </summary>
            public const  int  GameAchiOrStatis_DiamondPurchased              = 137;   // 魔石購買數量
            /// <summary>
            /// Separate from GameAchiOrStatis_TeasureRoom_CudeGot (145), which has its own id for
            /// cubes picked up in the treasure room.
            /// </summary>
            public const  int  GameAchiOrStatis_CubeCollected                 = 138;   // 立方體收集數量    => GameProfile.getGoldCubeCounter       
            public const  int  GameAchiOrStatis_QuestStar						        = 140;   // 完成主線任務取得星星數量
            public const  int  GameAchiOrStatis_TotalMissionCompleted         = 141;   // 總主線任務關數
            /// <summary>
            /// Treasure room ids run 143 to 148 in a row; the sky temple count for the same area is
            /// 151, outside that run.
            /// </summary>
            public const  int  GameAchiOrStatis_TeasureRoom_Level             = 143;   // 寶庫等級
            public const  int  GameAchiOrStatis_TeasureRoom_TeasureOpened    = 144;   // 寶箱開啟次數
            public const  int  GameAchiOrStatis_TeasureRoom_CudeGot          = 145;   // 寶庫中的立方體被撿起次數
            public const  int  GameAchiOrStatis_TeasureRoom_TeausresTotalLevel = 146; // 寶物升級總和
            public const  int  GameAchiOrStatis_TeasureRoom_KingZoneOpened    = 147;   // 王驗間開啟旋轉寶箱的次數
            public const  int  GameAchiOrStatis_TeasureRoom_UnderGroundOpened = 148;   // 王家陵寢開啟旋轉寶箱的次數
            /// <summary>
            /// Uses the Game_ prefix, yet sits inside the 1xx statistics block at 149, between the
            /// treasure room ids and 150.
            /// </summary>
            public const  int  Game_TimeTravelRound                           = 149;   // 時間旅行
            public const  int  GameAchiOrStatis_TotalTapDamage                = 150;   // 總點擊攻擊力
            public const  int  GameAchiOrStatis_TeasureRoom_SkyTempleOpened   = 151;   // 時空神殿開啟寶箱的次數
            
            /// <summary>
            /// Only id in the 2xx range.
            /// </summary>
            public const  int  Function_AutoTapTime                           = 201;   // 連點幾秒 

            /// <summary>
            /// Flag ids; 304 to 310 are not defined, so the block jumps from 303 to 311 and then
            /// runs without gaps to 317.
            /// </summary>
            public const  int  Unlocked_MonsterCollection                     = 301;   // 是否解鎖 怪物紀錄設施
            public const  int  Unlocked_AchievementIcon                       = 302;   // 是否老殺成就 icon 已經亮了
            public const  int  Unlocked_MultiplePlayIcon                      = 303;   // 是否解鎖多人遊戲   => 0.0節目, 1.1.1
            public const  int  Unlocked_MainHeroUpLv                          = 311;   // 是否解鎖手動升級主角
            public const  int  Unlocked_OpenHeroCust                          = 312;   // 是否解鎖換裝介面
            public const  int  Unlocked_OpenHeroStatus                        = 313;   // 是否解鎖開啟主角狀態
            public const  int  Unlocked_OpenSkillMenu                         = 314;   // 是否解鎖技能icon
            public const  int  Unlocked_BuySuperTools                         = 315;   // 是否解鎖購買超級道具
            public const  int  FirstTime_ChallengeFailed                      = 316;   // 是否首次挑戰失敗
            public const  int  RetreatButton_Intro                            = 317;   // 是否查看撤退按紐

            /// <summary>
            /// Held-count ids run 700 to 705, and each item's usage id below is its held id plus
            /// 50. For example, Gun is 701 held and 751 used, and EnergyBall is 705 held and 755
            /// used.
            /// </summary>
            public const  int  OnHandItem_Bomb                                = 700;   // 炸彈物品擁有數量
            public const  int  OnHandItem_Gun                                 = 701;   // 槍物品擁有數量
            public const  int  OnHandItem_Money                               = 702;   // 錢袋物品擁有數量
            public const  int  OnHandItem_Drink                               = 703;   // 高飲料物品擁有數量
            public const  int  OnHandItem_Food                                = 704;   // 超級食物物品擁有數量
            public const  int  OnHandItem_EnergyBall                          = 705;   // 超級氣功彈物品擁有數量
            /// <summary>
            /// Same item order as 700 to 705, offset by 50; adding an item means taking the next
            /// number in both blocks.
            /// </summary>
            public const  int  OnHandItem_Bomb_Usage                          = 750;   // 炸彈物品使用數量
            public const  int  OnHandItem_Gun_Usage                           = 751;   // 槍物品使用數量
            public const  int  OnHandItem_Money_Usage                         = 752;   // 錢袋物品使用數量
            public const  int  OnHandItem_Drink_Usage                         = 753;   // 高飲料物品使用數量
            public const  int  OnHandItem_Food_Usage                          = 754;   // 超級食物物品使用數量
            public const  int  OnHandItem_EnergyBall_Usage                    = 755;   // 超級氣功彈物品使用數量

            /// <summary>
            /// Values for the current tournament, three ids in a row from 801.
            /// </summary>
            public const  int  Tournament_Score                               = 801;   // 目前競技場聚分
            public const  int  Tournament_MonsterKilled                       = 802;   // 目前競技場聚分 => 殺怪伯
            public const  int  Tournament_BossKilled                          = 803;   // 目前競技場聚分 => boss數量

            /// <summary>
            /// InAppPurchase_IOS adds 1 here for each welcome pack purchase whose verification
            /// passes.
            /// </summary>
            public const  int  InAppPurchase_WelcomePack                      = 900;   // 新手禮包購買數量
            public const  int  CurrentHasMovieClip                            = 909;   // 下次存檔前需要給影片的池源 Value初始為-1 => 未觀看狀態
                                                                                                 //  存檔後確認後 : 改成 0 => 願意觀看影片狀態
                                                                                                      // 不願觀看影片 : 將暗結重置 -1
                                                                                                       // 願意觀看影片之後判斷觀看完成與否 : -1 => 表示這次的觀看影片無用, 繼續觀看
                                                                                                        //                                    >1  => 表示這次的觀看影片有效, 給予資源給玩家


            public const  int  MaxGainRewardMission                           = 910;   // 可以獲得獎勵的任務

            /// <summary>
            /// Last id of the map; nothing between 910 and 920 is defined.
            /// </summary>
            public const  int  Special_ChallengeTime                          = 920;   // 額外挑戰機會
        }

        /// <summary>
        /// String key names, where callers receive the text and not the constant name. Several
        /// texts differ from their names: gameVersionKey holds "GameVerionKey". The
        /// StaticDataManger_ keys keep that spelling in both name and text.
        /// </summary>
        public class GameSettingKey {
            public const String gameMusicKey                                  = "GameMusicSetting";
            public const String gameSfxKey                                    = "GameSfxSetting";

            public const String gameVoiceKey                                  = "GameVoiceSetting";
            public const String gameVersionKey                                = "GameVerionKey";
            public const String gameImagePackKey                              = "GameImagePackKey";


            /// <summary>
            /// Upper-case KEY_ texts, unlike the mixed-case texts of the sound and image settings
            /// above.
            /// </summary>
            public const String playerGetInvite                               = "KEY_GOT_INVITE";
            public const String playerFbPageLike                              = "KEY_FBPAGE_LIKE";

            /// <summary>
            /// Each key text repeats its constant name exactly, so the name shows the stored text.
            /// </summary>
            public const String StaticDataManger_GameProfile                  = "StaticDataManger_GameProfile";
            public const String StaticDataManger_AllMission                   = "StaticDataManger_AllMission";
            public const String StaticDataManger_StartMission                 = "StaticDataManger_StartMission";
            public const String StaticDataManger_StartMissionTeam             = "StaticDataManger_StartMissionTeam";
            public const String StaticDataManger_FriendProfile                = "StaticDataManger_FriendProfile";
            public const String StaticDataManger_USER_LIBRARY                 = "StaticDataManger_USER_LIBRARY";

            /// <summary>
            /// StaticDataManger_ALL_MISSION and StaticDataManger_AllMission differ only in case and
            /// underscore. Any exact string comparison treats them as two different keys.
            /// </summary>
            public const String StaticDataManger_ALL_MISSION                  = "StaticDataManger_ALL_MISSION";
            public const String StaticDataManger_TournamentNotificationTime   = "StaticDataManger_TournamentNotificationTime";
        }

        /// <summary>
        /// Effect type ids run from 1 to 43 with no gaps, so every value in that range has a
        /// constant and none outside it does.
        /// </summary>
        public class EffectType {
            public const  int  Tap_Damage									 =  1; // 等價於 TapDamage
            public const  int  All_Hero_Damage								 =  2; // 等價於    ATK
            public const  int  Critical_Hit									 =  3; // 等價於 CriticalHitMultiplier
            public const  int  Critical_Damage								 =  4; // 等價於 CriticalStrikeMultiplierValue	
            public const  int  Boss_HP_Reduction							 =  5; // 等價於 BossHealthMultiplier	
            public const  int  Cost_of_Upgrade								 =  6; // 等價於 UpgradeUnitPrice	
            public const  int  Battle_Time_Plus								 =  7; // 等價於 BattleTime
            public const  int  Active_Skill_Plus							 =  8; // 等價於 bonusSkillList    
            public const  int  Skill_Recharge_Time_Reduce					 =  9; // 等價於 heroActiveSkillRechargeTimer[heroId]
            public const  int  Enemy_Reduction								 = 10; // 等價於 杀怪加速 kill monster faster
            public const  int  Hero_Revive_Time								 = 11; // 等價於 HeroRebornTime    
            public const  int  Damage_To_Boss								 = 12; // 等價於 bannerBossMultiplier
            /// <summary>
            /// Only id among 1 to 19 whose note names two fields, chosen by the current game mode
            /// rather than one fixed field.
            /// </summary>
            public const  int  All_Damage									 = 13; // OnlineWarDamage + DragonWarDamage 根據現在遊戲目前模式而定 => 經典模式, 王戰模式, 開膛模式

            public const  int  Coins_Pick_Plus								 = 14; // 等價於 goldCubeBonus (金幣捕獲加乘)
            public const  int  Chest_Box_Plus								 = 15; // 等價於 ChestProbility (寶箱開啟機率)
            public const  int  Coins_Drop_From_Enemy_Plus					 = 16; // 等價於 monsterGoldRate
            public const  int  Coins_Drop_from_Boss_Plus					 = 17; // 等價於 bossGoldRate      
            public const  int  Rare_Material_Drop_Plus						 = 18; // 等常於 batchDropRate   
            public const  int  Rare_Material_Conversion_Plus				 = 19; // 等價於  ２個稀有素材轉換一個 基香 單位
            public const  int  Slash_Attack_Plus							 = 20;
            public const  int  Hold_Attack_Plus								 = 21;
            public const  int  Pass_CoolDownTime							 = 22;
            public const  int  SpaceShipAttack_Time							 = 23;
            public const  int  HeroPassSkillDMG								 = 24;
            public const  int  SpaceShipDamage								 = 25;
            public const  int  OfflineCoinGeneration						 = 26;
            public const  int  HeroDeathChance								 = 27;
            public const  int  CoinGeneratedEachSecond						 = 28;
            public const  int  TapDamageIncreasedByValueOfHeroDMG            = 29;
            public const  int  IncomePerSecond								 = 30;
            /// <summary>
            /// Ids 31 to 35 carry notes on what each changes; 20 to 30 have none, so their meaning
            /// rests on the names alone.
            /// </summary>
            public const  int  BossDelayTime                                 = 31;//世界怪王的出現時間延後
            public const  int  SkillRechargeSpeed                            = 32;//技能冷卻時間減少n秒
            public const  int  TimeTravelExchangeRate                        = 33;//時間換算成金幣
            public const  int  SpaceCubeAppearChance                         = 34;//金塊出現度增加
            public const  int  SpaceCubeAppearNoIncrease                     = 35;//金塊不隨著遊戲謎底而增加難度

            public const  int  Battle_Props_Power                            = 36; // 手動投擲道具的威力  

            public const  int  Coins_Plus_From_Star							 = 37; // 星星數量影響取得的 金幣量 等於 1 % 的機率
            /// <summary>
            /// Six consecutive drop-rate ids, 38 to 43; the first three follow the same Bomb, Gun,
            /// Money order as the OnHandItem ids 700 to 702.
            /// </summary>
            public const  int  Bomb_Drop_Rate								 = 38; // 炸彈掉寶率 
            public const  int  Gun_Drop_Rate								 = 39;
            public const  int  Money_Bag_Drop_Rate							 = 40;
            public const  int  CockTail_Drop_Rate							 = 41;
            public const  int  HotDog_Drop_Rate								 = 42;
            public const  int  SuperBoost_Drop_Rate							 = 43;   
        }

        /// <summary>
        /// Message names whose text equals the constant name. Friend, team and chat names come
        /// first, followed by multiplayer names. Among those, only JoinRoom has a matching _Reply;
        /// Attack, HandShake, Chat and Start have no reply constant here.
        /// </summary>
        public class Community {
            public const  String Community_FriendRequest      = "Community_FriendRequest";
            public const  String Community_FriendReply        = "Community_FriendReply";
            public const  String Community_FriendDelete       = "Community_FriendDelete";

            public const  String Community_TeamRequest        = "Community_TeamRequest";
            public const  String Community_TeamReply          = "Community_TeamReply";
            public const  String Community_TeamAttack         = "Community_TeamAttack";
            public const  String Community_TeamQuit           = "Community_TeamQuit";
            public const  String Community_TeamMember         = "Community_TeamMember";

            public const  String Community_Chat               = "Community_Chat";

            public const  String MultiPlayer_JoinRoom         = "MultiPlayer_JoinRoom";  // 加入多人連線, 先在這裡以 Docker 名稱以及從 docker 列表
                                                                                           // 或伺服器狀態 Start 得到要Join 的多人房訊號
            public const  String MultiPlayer_JoinRoom_Reply   = "MultiPlayer_JoinRoom_Reply";
            /// <summary>
            /// Multiplayer names share the MultiPlayer_ prefix, so they are distinguishable by
            /// prefix from the Community_ names above.
            /// </summary>
            public const  String MultiPlayer_Attack           = "MultiPlayer_Attack";

            public const  String MultiPlayer_HandShake        = "MultiPlayer_HandShake"; //多人遊戲發送玩家封包確認

            public const  String MultiPlayer_Chat             = "MultiPlayer_Chat";
            public const  String MultiPlayer_Start            = "MultiPlayer_Start";
        }

        /// <summary>
        /// Holds one string constant, named as the password for zip files.
        /// </summary>
        public class UnzipKey {
            public const  String zipFilePassword              = "ZIP_PASSWORD_PLACEHOLDER";
        }
    }
}

/*
 * Manages the helper heroes shown in battle: their models, appear and revive particles, death
 * gravestones and speed changes. One instance registers itself in Awake as the static accessor and
 * subscribes to the mission start. When the mission starts, it shows the hero attack label only if
 * some hero has a level above zero. Helper models and hero objects are indexed by character id
 * minus one, while the gravestone map is keyed by character id. Kills show a cached per-hero
 * gravestone with a countdown, revivals hide it, and both appearance and revival play one of three
 * recycled particle effects.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	public class HeroHelperManager : MonoBehaviour, IReadyListener
	{
	    /// <summary>
	    /// Index into appearParticles; it is advanced before each use, so the first effect uses
	    /// index 1.
	    /// </summary>
	    private int appearPE_Id;
        public ParticleSystem[] appearParticles;

        public HeroHelper[] helperModels;
        public GameObject[] heroGameObjects;
		public GameObject levelUpParticle_ref;

		private GameObject levelUpParticle;
        private static HeroHelperManager instance;
        /// <summary>
        /// Reused buffer of dead heroes passed to the death pop-up in CallKillBox.
        /// </summary>
        private List<GameCharacter> listToDie = new List<GameCharacter>();
		public GameObject graveStone_ref;
        /// <summary>
        /// One gravestone per character id; it is instantiated on the first death and only toggled
        /// active after that.
        /// </summary>
        private Dictionary<int, GameObject> graveStoneMap = new Dictionary<int, GameObject>();

		// Use this for initialization
        private void Awake()
		{
		    instance = this;
		}
        // Use this for initialization
        void Start()
        {
            MissionManager.SubscribeStartGame(this);
        }
        /// <summary>
        /// Called at mission start through the subscription made in Start; it shows the attack
        /// label only if at least one helper hero has a level above zero.
        /// </summary>
        public void OnReady()
        {
            bool isFindHero = false;
	        foreach (GameCharacter gc in StaticDataManager.getInstance ().GetGameProfile ().getUserHeroMap ().Values) {
	            if (gc.getLevel() > 0)
	            {
	                isFindHero = true;
	            }

	        }
            if (isFindHero)
            {
                BigUIScript.GetInstance().heroAttackLabelPart.SetActive(true);
            }
            else
            {
                BigUIScript.GetInstance().heroAttackLabelPart.SetActive(false);
            }
        }
        void OnDestroy()
		{
		    instance = null;
		}
        /// <summary>
        /// Only deactivates the hero objects; helper data is kept, so ResumeAllHero can reactivate
        /// them.
        /// </summary>
        public void PauseAllHero()
        {
            foreach (GameObject helper in heroGameObjects)
            {
                if (helper != null)
                {
                    helper.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Speeds up only living helpers that have a hero with a level above zero, and passes the
        /// same factor to the battle manager. The duration is handed to the special-effect tag.
        /// </summary>
        public void SpeedUpAllHero(ObscuredDouble time, ObscuredDouble power)
        {
            foreach (HeroHelper helper in helperModels)
            {
                if (helper != null && helper.GetHero() != null && helper.GetHero().getLevel() > 0 && !helper.CheckIfDead())
                {
                    helper.SpeedUpHero(power);
                }
            }
            BattleManager.GetInstance().SetSpeedUpFactor(power);
            SpecialEffectTag.GetInstance().StartSpecialEffect("", time, 11,(ObscuredDouble)1.5 );
        }
        public void ResumeSpeedAllHero()
        {
            foreach (HeroHelper helper in helperModels)
            {
                if (helper != null && helper.GetHero() != null && helper.GetHero().getLevel() > 0 && !helper.CheckIfDead())
                {
                    helper.HeroSpeedToNormal();
                }
            }
            // Restores the battle speed factor; only helpers that are alive and leveled are
            // returned to normal speed.
            BattleManager.GetInstance().SetSpeedUpFactor((ObscuredDouble)1.0002);
        }
        public void ResumeAllHero()
        {
            foreach (HeroHelper helper in helperModels)
            {
                if (helper != null && helper.GetHero() != null && helper.GetHero().getLevel() > 0 && !helper.CheckIfDead())
                {
                    // Reactivates the hero object by helperId − 1, so helperId must match the
                    // hero's position in heroGameObjects.
                    heroGameObjects[(int)helper.helperId-1].SetActive(true);
                }
            }
        }
        /// <summary>
        /// Unlike the other loops, this one has no null check: every entry in helperModels must be
        /// assigned. All gravestones are also hidden.
        /// </summary>
        public void ResetAllHero()
        {
            foreach (HeroHelper helper in helperModels)
            {
                helper.gameObject.SetActive(false);
                helper.ClearData();
            }
            foreach (GameObject grave in graveStoneMap.Values)
            {
                grave.SetActive(false);
            }
        }
        public void LookAtBossEnemy(EnemyModel enemy)
        {
            foreach (HeroHelper helper in helperModels)
            {
                if (helper != null) 
                {
                    helper.SetTarget(enemy);
                }
            }
        }
        /// <summary>
        /// A target of 0 is the main hero. Otherwise the target is a helper's character id
        /// (1-based), used only when helperModels has at least that many entries.
        /// </summary>
        public void LevelUpEffect(int targetHero, GameCharacter hero)
        {
            if (targetHero == 0)
            {
                 BattleManager.GetInstance().LevelUpMainEffect( );
            }
            else if ( helperModels.Length >= targetHero )
            {
                  GameObject model = helperModels [targetHero - 1].gameObject;

                 // A single level-up particle is created lazily and moved to each target. Stop
                 // followed by Play restarts it even if it is still playing.
                 if ( levelUpParticle == null )
                    levelUpParticle = Object.Instantiate ( levelUpParticle_ref ) as GameObject ;

                 levelUpParticle.transform.position = model.transform.position;
                 levelUpParticle.GetComponent<ParticleSystem>().Stop();
                 levelUpParticle.GetComponent<ParticleSystem>().Play();

                 // A level-up on a helper whose object is still hidden is treated as its first
                 // appearance: the UI is closed and the hero is shown.
                 if (!heroGameObjects[targetHero-1].activeInHierarchy)
                 {       
				BigUIScript.GetInstance().UiCenter("None");
				LevelUpToAppearHero(hero);
                 }
            }
        }
        /// <summary>
        /// 
        /// To Show the Hero who is not avaiable before.
        /// </summary>
        /// <param name="heroToShow"></param>
        public void ShowUpHero(GameCharacter heroToShow)
        {
            // Unlike LevelUpToAppearHero, this always reinitialises the helper with the given
            // hero.
            GameObject model = heroGameObjects[heroToShow.getCharacterId() - 1];
            model.SetActive(true);
        
			helperModels[heroToShow.getCharacterId() - 1].Init(heroToShow, this);
            PlayRevivePE(model);
        }
		public void LevelUpToAppearHero(GameCharacter targetHero)
		{
			GameObject model = helperModels[targetHero.getCharacterId() - 1].gameObject;
		
			heroGameObjects[targetHero.getCharacterId() - 1].SetActive(true);

			// Init runs only if the helper has no hero yet, so an existing helper keeps its state.
			if (helperModels[targetHero.getCharacterId() - 1].GetHero() == null)
			{
				helperModels[targetHero.getCharacterId() - 1].Init(targetHero, this);
			}
			helperModels[targetHero.getCharacterId() - 1].gameObject.SetActive(true);

			// Plays the camera combo for this character id before the appear effect and the attack
			// label are shown.
			BattleManager.GetInstance().PlayComboCamera(targetHero.getCharacterId());

			PlayRevivePE(model);
            BigUIScript.GetInstance().heroAttackLabelPart.SetActive(true);
			
		}
        /// <summary>
        /// Returns null before Awake runs or after the object is destroyed.
        /// </summary>
        public static HeroHelperManager GetInstance()
        {
            return instance;
        }
        /// <summary>
        /// Shows this hero's gravestone, either reusing the cached one or creating it at the
        /// helper's position under this object. The absolute value of the remaining time is passed
        /// to its countdown label.
        /// </summary>
        public void KillHeroWithTimeLeft(ObscuredInt heroId, GameObject helperToKill, ObscuredDouble timeLeftInSec)
		{
			GameObject grave = null;
		
			if (graveStoneMap.ContainsKey((int)heroId) == true)
			{
				graveStoneMap[(int)heroId].SetActive(true);
                grave = graveStoneMap[(int)heroId];
            }
			else
			{
				grave = Instantiate(graveStone_ref) as GameObject;
				grave.transform.parent = gameObject.transform;
				grave.transform.position = helperToKill.transform.position;
				grave.transform.localRotation = Quaternion.Euler(0, helperToKill.transform.localRotation.y, helperToKill.transform.localRotation.z);

				graveStoneMap.Add((int)heroId, grave);
			}
		    grave.GetComponent<GraveStoneScript>().timeLabel.AssignTime((ObscuredDouble)System.Math.Abs((double)timeLeftInSec), heroId);    
		}
        /// <summary>
        /// Picks one living, leveled helper uniformly, since Random.Range with ints excludes the
        /// upper bound. It kills that helper and shows its gravestone with the time returned by
        /// GetKilled. Returns null when no helper qualifies.
        /// </summary>
        public HeroHelper KillHeroRandomly()
		{     
			List<HeroHelper> activeHero = new List<HeroHelper>();
            foreach (HeroHelper helper in helperModels)
            {
				if (helper != null && helper.GetHero() != null && helper.GetHero().getLevel() > 0 && !helper.CheckIfDead()) {
					activeHero.Add (helper);
				}
            }
            
			HeroHelper helperToKill = null;
            if (activeHero.Count > 0) 
			{
				ObscuredInt heroIDToKill = (ObscuredInt)(Random.Range (0, activeHero.Count));
				helperToKill = activeHero[heroIDToKill];
				ObscuredInt targetID = (ObscuredInt)helperToKill.GetHero().getCharacterId();
				
                if (!helperToKill.CheckIfDead())
                {
                    ObscuredDouble timeLeftInSec = helperToKill.GetKilled();
				    GameObject grave = null;
				
				    if (graveStoneMap.ContainsKey((int)targetID) == true)
				    {
					    graveStoneMap[(int)targetID].SetActive(true);
                        grave = graveStoneMap[(int)targetID];
                    }
				    else
				    {
					    grave = Instantiate(graveStone_ref) as GameObject;
					    grave.transform.parent = gameObject.transform;
					    grave.transform.position = helperToKill.transform.position;
					    grave.transform.localRotation = Quaternion.Euler(0, helperToKill.transform.localRotation.y, helperToKill.transform.localRotation.z);

					    graveStoneMap.Add((int)targetID, grave);
				    }
				    grave.GetComponent<GraveStoneScript>().timeLabel.AssignTime((ObscuredDouble)System.Math.Abs((double)timeLeftInSec), targetID);
                }

				
			}
            activeHero.Clear();
            
            return helperToKill;
		}
        /// <summary>
        /// Shows the gravestone without killing the helper, using the absolute value of the hero's
        /// HP as the countdown time.
        /// </summary>
        public void KillForDisplayOnly(GameCharacter target)
        {
            GameObject grave = null;
			HeroHelper helper = helperModels[target.getCharacterId()-1];

			if (graveStoneMap.ContainsKey(target.getCharacterId()) == true)
            {
                graveStoneMap[target.getCharacterId()].SetActive(true);
                grave = graveStoneMap[target.getCharacterId()];
            }
            else
            {
                grave = Instantiate(graveStone_ref) as GameObject;
                grave.transform.parent = gameObject.transform;
				grave.transform.position = helper.transform.position;
				grave.transform.localRotation = Quaternion.Euler(0, helper.transform.localRotation.y, helper.transform.localRotation.z);
                graveStoneMap.Add(target.getCharacterId(), grave);
            }
			grave.GetComponent<GraveStoneScript>().timeLabel.AssignTime((ObscuredDouble)System.Math.Abs((double)target.getHp()), target.getCharacterId());
        }
		public void KillHeroInList(GameCharacter _gc)
		{
            // Does nothing when no "Hero_Canvas" object exists in the scene; otherwise it walks
            // the fixed child path to the list controller.
            if (GameObject.Find("Hero_Canvas") != null)
            {
			    GameObject group = GameObject.Find("Hero_Canvas").transform.Find("ObjectList").Find("ObjectListController").gameObject;
			    group.GetComponent<HeroListControllerScript>().KillHero(_gc);
            }
		}
        /// <summary>
        /// Collects up to 7 dead helpers whose extra slot 1 is still 0. Each one is marked with 1,
        /// so later calls skip heroes already listed. The pop-up opens only if at least one hero
        /// was collected.
        /// </summary>
        public void CallKillBox()
        {
            listToDie.Clear();
            int tempCount = 0;
            foreach (HeroHelper helper in helperModels)
            {
                GameCharacter gc = helper.GetHero();
                if (gc != null && helper.CheckIfDead() && tempCount < 7 && gc.getExtraSlot1() == 0)
                {
                    gc.setExtraSlot1(1);
                    listToDie.Add(helper.GetHero());
                    tempCount++;
                }
            }
            if (listToDie.Count > 0)
            {
                PopUpBoardScript.CallHeroDieBox(listToDie);
            }
        }
        public void CallReiveBox(GameCharacter _gc)
        {
            PopUpBoardScript.CallHeroReiveBox(_gc);
        }


		
		/// <summary>
		/// heroId is 1-based. The revive runs only if the helper is dead, but the gravestone is
		/// hidden and the effect plays either way. An open "Hero" screen is closed, and the attack
		/// label is refreshed.
		/// </summary>
		public void ReviveHero(ObscuredInt heroId)
        {
			if (helperModels[heroId - 1].CheckIfDead())
			{
            	helperModels[heroId - 1].Revive();
			}
			if (graveStoneMap.ContainsKey(heroId) == true)
			{
				graveStoneMap[heroId].SetActive(false);
            }
			PlayRevivePE(helperModels[heroId - 1].gameObject);
			if (BigUIScript.GetInstance().GetCurrrentUI() == "Hero")
			    BigUIScript.GetInstance().UiCenter("None");
            BigUIScript.GetInstance().RefreshAttackLabel();
		
		}
        /// <summary>
        /// Rotates through three particle systems, so up to three effects can overlap;
        /// appearParticles needs at least three entries. Each effect is rewound, replayed at the
        /// target, and deactivated later.
        /// </summary>
        private void PlayRevivePE(GameObject targetHero)
        {
            appearPE_Id = (appearPE_Id + 1)%3;
            appearParticles[appearPE_Id].gameObject.SetActive(true);
            appearParticles[appearPE_Id].transform.position = targetHero.transform.position;
            appearParticles[appearPE_Id].Clear();
            appearParticles[appearPE_Id].Stop();
            appearParticles[appearPE_Id].time = 0;
            appearParticles[appearPE_Id].Play();
            DisableLater(appearParticles[appearPE_Id]);
        }

        private void DisableLater(ParticleSystem ps)
        {
            // The delay of 3 is given to DispatchAfter together with this component as owner.
            StaticHelper.DispatchAfter
                (this, () =>
                {
                    ps.gameObject.SetActive(false);
                }, 3);
        }

        public void RunSkillCombo(ObscuredInt skillId, BattleManager manager)
        {
            // Maps skill ids onto helpers starting at 3: skill 3 uses helperModels[0], and skill 4
            // uses helperModels[1].
            HeroHelper helper = helperModels[skillId - 3];
            helper.RunCombo(skillId, manager);
        }
	}
}

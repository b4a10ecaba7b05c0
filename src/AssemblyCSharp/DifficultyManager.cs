/*
 * Simulates the mission curve offline to check game balance, and supplies on-screen plus/minus
 * meter widgets. On Start, DifficultyManager reads a target mission count and rebuilds a fresh
 * profile. It then walks the missions in order, granting simulated coins for each one and spending
 * them through LevelUpAndGain, which buys hero levels greedily by power gained per coin. Each
 * mission adds one line to a text report, and the whole report goes to the Unity log once. After
 * that the profile's current mission is set to the target and saved locally. SetupMeter spawns
 * DifficultMeter widgets from a Resources prefab, and each widget forwards its button presses to
 * the callbacks it was given.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using MarchingBytes;
using System;

/// <summary>
/// Callback used by both meter buttons; each call receives the DifficultMeter that raised it.
/// </summary>
public delegate void ActionMeter(DifficultMeter meter);

namespace AssemblyCSharp
{
/// <summary>
/// Widget with a text label and two buttons; OnPlus and OnNeg must be wired to the buttons
/// externally, and they only forward to whichever callbacks Setup stored.
/// </summary>
public class DifficultMeter : MonoBehaviour
{
    public UnityEngine.UI.Text difficulty;

    public UnityEngine.UI.Button plus;
    public UnityEngine.UI.Button neg;

    public ActionMeter actionToPlus;
    public ActionMeter actionToNeg;


    /// <summary>
    /// Stores the callbacks and then runs each one once, plus first and then neg, before any click.
    /// A handler that changes a value therefore applies both changes at setup, while a handler that
    /// only refreshes the label draws it straight away.
    /// </summary>
    public void Setup(ActionMeter _p, ActionMeter _n)
    {
        actionToPlus = _p;
        actionToNeg = _n;

        actionToPlus(this);
        actionToNeg(this);
    }

    /// <summary>
    /// Throws a NullReferenceException if clicked before Setup has assigned actionToPlus.
    /// </summary>
    public void OnPlus()
    {
        actionToPlus(this);
    }

    public void OnNeg()
    {
        actionToNeg(this);
    }
}

public class DifficultyManager : MonoBehaviour {
    public DifficultMeter[] meters;

    public UnityEngine.UI.Button plus;
    public UnityEngine.UI.Button neg;

    /// <summary>
    /// The starting value 120 holds only until Start replaces it. The value is the exclusive upper
    /// bound of the simulated missions and becomes the saved current mission id.
    /// </summary>
    int TESTMISSION = 120;

    // Use this for initialization
    void Start () 
    {
        // The target must be read before the simulation, because SimulateAllMission loops up to
        // TESTMISSION.
        TESTMISSION = ShortNoticeWordManager.GetInstance().MISSION_REF;
        SimulateAllMission();

        // This runs after the simulation on purpose: SimulateAllMission builds a new profile, so
        // setting the mission id earlier would be lost. The id is written onto the simulated
        // profile, which is then saved.
        GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
        gp.setUserCurrentMissionId(TESTMISSION);
        StaticDataManager.SaveGameProfile_Locally();

	}

    /// <summary>
    /// Loads the prefab on every call and parents the new meter under this manager at x = -420 and
    /// the given y. Setup therefore fires both callbacks as soon as the meter exists.
    /// </summary>
    public void SetupMeter(ActionMeter p, ActionMeter n, float y)
    {
        GameObject g_ref = Resources.Load("Admin/DiffMeter") as GameObject;
        GameObject newObj = Instantiate(g_ref) as GameObject;

        newObj.transform.SetParent(this.transform);
        newObj.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-420,y,0);
        newObj.GetComponent<DifficultMeter>().Setup(p, n);
    }

    public void Exit()
    {
        Destroy(gameObject);
    }


    public void SimulateAllMission()
    {  
        // Starts from a freshly built profile, so the results do not depend on the player's saved
        // progress; every later step mutates this profile.
        StaticDataManager.BuildNewProfile("", 0);

        GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
        // Key 1 of the main-hero map is the tapping hero whose attack value drives the time
        // estimate.
        GameCharacter mainHero = gp.getMainHeroMap()[1];
        
        string report = "";
        // Covers missions 1 through TESTMISSION − 1; with 120 that is 119 missions, each buying
        // levels with coins accumulated from all earlier ones.
        for (int i = 1; i < TESTMISSION ; i ++) 
        {
            
            EnemyInventory.GetInstance().GenerateMission ( i );
            ObscuredDouble adsValue = 0;
            // Bonus-box coins apply only from mission 20 onward on multiples of 5. Those are
            // exactly the missions taking the boss branch, and only that branch adds adsValue. For
            // example, i = 20 gets the bonus, while i = 15 and i = 21 do not.
            if (i > 18 && i % 5 == 0)
            {
                adsValue  = (FormulaUtils.GetCoinsValueForAdsBonusBox(i) * 20);
            }
            
            //Enemy
            if (i % 10 != 5 && i % 10 != 0)
            {
                
                // Normal mission (last digit not 0 or 5): wave 0 is generated, and the enemy's HP
                // is multiplied by 10.
                GameEnemy enemy = EnemyInventory.GetInstance().GetNextWave (i, 0);
                double enemyHp = FormulaUtils.CalculateEnemyHp(enemy, i) * 10;
                
                double tap = mainHero.getFinalAttackValue();
                double hero = FormulaUtils.GetTotalDamageFromHeros();
                double second = 0;
                // Estimated seconds to kill = ceil(HP / (tap × 5 + hero damage)). Example: HP
                // 1000, tap 20, hero 50 → 1000 / 150 = 6.67 → 7.
                second = Math.Ceiling(enemyHp / (tap * 5 + hero));
                
                //Setup the Gold - ( 10X)
                double fullGold = ( FormulaUtils.GetCoinsValueForEnemy( i ) * 5 * 10 );
                // Normal-mission income per enemy coin value c is 50c from fullGold plus 10c here,
                // for 60c in total.
                double maxAim = FormulaUtils.GetCoinsValueForEnemy( i ) * 10;

                //Add Money
                gp.setUserCoins(fullGold + gp.getUserCoins() + maxAim);

                //Levelup and get the Hero Amount
                int heroCount = LevelUpAndGain(gp, i);
                
                // Records the state after this mission's purchases, so the level and hero count
                // already include coins earned in this mission. The ratio divides total hero
                // damage by tap attack.
                report += "Mission " + i + " = MainLv:" + mainHero.getLevel() + " Hero(" + heroCount + ") " + "TAP/HeroRatio:" + FormatUtils.FormatTwoDecimal(hero / tap) + " sec:" + second + System.Environment.NewLine;
            }
            else
            {
                // Boss mission (every fifth mission): wave 4 is used, and unlike normal enemies
                // the boss HP is not multiplied by 10.
                GameEnemy enemy = EnemyInventory.GetInstance ().GetNextWave (i, 4);
                
                double bossHp = FormulaUtils.CalculateBossHp(enemy, i);
                
                double tap = mainHero.getFinalAttackValue();
                double hero = FormulaUtils.GetTotalDamageFromHeros();
                double second = 0;
                second = Math.Ceiling(bossHp / (tap * 5 + hero));
                
                
                //Setup the Gold - ( 10X)
                double fullGold = ( FormulaUtils.GetCoinsValueForBoss( i ) * 10 * (double)FormulaUtils.CheckBossMultiple( i ) );
                // Boss income = boss coins × 10 × boss multiple, plus 15 × the enemy coin value,
                // plus the bonus-box coins when they apply.
                double maxAim = FormulaUtils.GetCoinsValueForEnemy( i ) * 15 ;
                
                //Add Money
                gp.setUserCoins(fullGold + gp.getUserCoins() + maxAim + adsValue);

                //Levelup and get the Hero Amount
                int heroCount = LevelUpAndGain(gp, i);
                

                report += "Mission " + i + " = MainLv:" + mainHero.getLevel() + " Hero(" + heroCount + ") " + "TAP/HeroRatio:" + FormatUtils.FormatTwoDecimal(hero / tap) + " sec:" + second + System.Environment.NewLine;
            } 

        }
        // The report is logged once, as a single string, after all missions have run.
        Debug.Log(report);
    }
    

    /// <summary>
    /// Spends the profile's coins in two identical passes and returns how many helper heroes have a
    /// level above zero. Each pass buys at most one level per affordable candidate. Between the
    /// passes, costs and abilities are refreshed so the second pass sees the new prices.
    /// </summary>
    public int LevelUpAndGain(GameProfile gp, double missionId)
    {
        // Costs and abilities must be current before the next-level cost and add value are read
        // below.
        FormulaUtils.RefreshAllHeroCost(gp, false);
        FormulaUtils.RefreshMainHero(gp);
        FormulaUtils.ReCalculateHeroAbilityMap();

        Dictionary<int, double> costMap = new Dictionary<int, double>();
        SortedDictionary<double, int> orderedByCostheros = new SortedDictionary<double, int>();
        SortedDictionary<double, int> orderedByRatioHeros = new SortedDictionary<double, int>();

        GameCharacter mainHero = gp.getMainHeroMap()[1];
        double mainHeroCost = mainHero.getCostOfNextLevel();
        double mainHeroAddPower = mainHero.getNextLevelAddValue();
        // Power gained per coin for one more main-hero level; this value is used as the main
        // hero's key in the ratio map.
        double mainHeroRatio = mainHeroAddPower / mainHeroCost;



        // Helpers 1–15 are sorted by next-level cost, from cheapest to dearest.
        // SortedDictionary.Add throws ArgumentException if two heroes share the same cost.
        SortedDictionary<double, GameCharacter> heroInList = new SortedDictionary<double, GameCharacter>();
        for (int i = 1; i <= 15; i++)
        {
            GameCharacter heroTemp = gp.getUserHeroMap()[i];
            heroInList.Add(heroTemp.getCostOfNextLevel(), heroTemp);
        }

        // Id 0 marks the main hero in the ratio map, and the main hero is a candidate only if
        // currently affordable. Its ratio can collide with a helper's ratio, which would also make
        // Add throw.
        if (mainHeroCost <= gp.getUserCoins())
        {
            orderedByRatioHeros.Add(mainHeroRatio, 0);
        }

        double cheapestPrice = -1;
        double highestRatio = 0;
        double lastHeroRatio = 0;
        // Walks helpers from cheapest to dearest, collecting the affordable ones. The walk stops
        // at the first hero not yet owned (level ≤ 0), after checking whether that hero is itself
        // affordable, so dearer heroes beyond it are never considered.
        foreach (GameCharacter hero in heroInList.Values)
        {
            
            
            if (hero.getCostOfNextLevel() <= gp.getUserCoins())
            {
                orderedByCostheros.Add(hero.getCostOfNextLevel(), hero.getCharacterId());
                costMap.Add(hero.getCharacterId(), hero.getCostOfNextLevel());
                orderedByRatioHeros.Add((hero.getNextLevelAddValue() / hero.getCostOfNextLevel()), hero.getCharacterId());
                if (cheapestPrice == -1 || cheapestPrice > hero.getCostOfNextLevel())
                {
                    cheapestPrice = hero.getCostOfNextLevel() ;
                }

                if (highestRatio < (hero.getNextLevelAddValue() / hero.getCostOfNextLevel()))
                {
                    highestRatio = (hero.getNextLevelAddValue() / hero.getCostOfNextLevel());
                }
            }
            // The ratio of the first unowned hero is the bar that the best owned candidate must
            // match before anything is bought in this pass.
            if (hero.getLevel() <= 0 )
            {
                lastHeroRatio = hero.getNextLevelAddValue() / hero.getCostOfNextLevel();
                break;
            }

        }
        
        //orderedByCostheros list should be sorted by Cost
       if (orderedByRatioHeros.Count > 0 && highestRatio >= lastHeroRatio)
        {
            
            // Buys candidates in ascending ratio order, since SortedDictionary enumerates keys
            // from low to high. Affordability is rechecked because earlier purchases in this loop
            // reduce the coins. Example: the best helper ratio is 0.02 while the first unowned
            // hero's ratio is 0.05, so the whole pass is skipped and the coins carry over.
            // highestRatio only tracks helpers, not the main hero.
            foreach (int heroId in orderedByRatioHeros.Values)
            {
                
                if (heroId == 0)
                {
                    if (mainHero.getCostOfNextLevel() <= gp.getUserCoins())
                    {
                        int oldStar = FormulaUtils.GetHeroStarLevel(mainHero);
                        mainHero.setLevel(mainHero.getLevel() + 1);

                        //Change Star Level => Add H1's Skill ATK
                        int star = FormulaUtils.GetHeroStarLevel(mainHero);
                        if (star > oldStar)
                        {
                            // When a level-up raises the star level, the new star is applied to
                            // skill 100 of the hero.
                            FormulaUtils.CalculateTheAbility(star, mainHero.getSkillMap()[100]);
                        }


                        // Charges mainHeroCost, which was captured before the loop, and then
                        // refreshes the main hero so its next cost and attack update.
                        gp.setUserCoins(gp.getUserCoins() - mainHeroCost);
                        FormulaUtils.RefreshMainHero(gp);
                        
                    }
                }
                else
                {
                    GameCharacter chosenHero = gp.getUserHeroMap()[heroId];

                    if (chosenHero.getCostOfNextLevel() <= gp.getUserCoins())
                    {
                        
                        gp.setUserCoins(gp.getUserCoins() - chosenHero.getCostOfNextLevel());
                        int oldStar = FormulaUtils.GetHeroStarLevel(chosenHero);
                        chosenHero.setLevel(chosenHero.getLevel() + 1);
                        int star = FormulaUtils.GetHeroStarLevel(chosenHero);
                        if (star > oldStar)
                        {
                            FormulaUtils.CalculateTheAbility(star, chosenHero.getSkillMap()[100]);
                        }
                        // Refreshes this hero's next-level cost after buying, because the same
                        // hero is not revisited in this pass.
                        FormulaUtils.RefreshHeroCost(chosenHero);
                    }
                }

            }
        }
        //RefreshAll

        
        FormulaUtils.RefreshAllHeroCost(gp, false);
        // Refreshes everything so the second pass reads the costs and values produced by the first
        // pass's purchases.
        FormulaUtils.RefreshMainHero(gp);
        FormulaUtils.ReCalculateHeroAbilityMap();


        // The collections are cleared for reuse; heroInList must be empty before it is refilled,
        // or the cost keys would clash.
        orderedByRatioHeros.Clear();
        costMap.Clear();
        orderedByCostheros.Clear();
        heroInList.Clear();


        //Again!!!!


        highestRatio = 0;
        lastHeroRatio = 0;
        


        // Second pass: the main hero's cost and ratio are recomputed from the refreshed state, and
        // the same candidate and threshold rules are applied.
        mainHeroCost = mainHero.getCostOfNextLevel();
        mainHeroAddPower = mainHero.getNextLevelAddValue();
        mainHeroRatio = mainHeroAddPower / mainHeroCost;
        if (mainHeroCost <= gp.getUserCoins())
        {
            orderedByRatioHeros.Add(mainHeroRatio, 0);
        }



        for (int i = 1; i <= 15; i++)
        {
            GameCharacter heroTemp = gp.getUserHeroMap()[i];
            heroInList.Add(heroTemp.getCostOfNextLevel(), heroTemp);
        }

        foreach (GameCharacter hero in heroInList.Values)
        {
            

            if (hero.getCostOfNextLevel() <= gp.getUserCoins())
            {
                orderedByCostheros.Add(hero.getCostOfNextLevel(), hero.getCharacterId());
                costMap.Add(hero.getCharacterId(), hero.getCostOfNextLevel());
                orderedByRatioHeros.Add((hero.getNextLevelAddValue() / hero.getCostOfNextLevel()), hero.getCharacterId());
                if (cheapestPrice == -1 || cheapestPrice > hero.getCostOfNextLevel())
                {
                    cheapestPrice = hero.getCostOfNextLevel() ;
                }
                if (highestRatio < (hero.getNextLevelAddValue() / hero.getCostOfNextLevel()))
                {
                    highestRatio = (hero.getNextLevelAddValue() / hero.getCostOfNextLevel());
                }
            }
            if (hero.getLevel() <= 0)
            {
                lastHeroRatio = hero.getNextLevelAddValue() / hero.getCostOfNextLevel();
                break;
            }
        }
        
        //orderedByCostheros list should be sorted by Cost
        if (orderedByRatioHeros.Count > 0 && highestRatio >= lastHeroRatio)
        {

            foreach (int heroId in orderedByRatioHeros.Values)
            {

                if (heroId == 0)
                {
                    if (mainHero.getCostOfNextLevel() <= gp.getUserCoins())
                    {
                        int oldStar = FormulaUtils.GetHeroStarLevel(mainHero);
                        mainHero.setLevel(mainHero.getLevel() + 1 );

                        //Change Star Level => Add H1's Skill ATK
                        int star = FormulaUtils.GetHeroStarLevel(mainHero);
                        if (star > oldStar)
                        {
                            FormulaUtils.CalculateTheAbility(star, mainHero.getSkillMap()[100]);
                        }

                        gp.setUserCoins(gp.getUserCoins() - mainHeroCost);
                        FormulaUtils.RefreshMainHero(gp);
                    }
                }
                else
                {
                    GameCharacter chosenHero = gp.getUserHeroMap()[heroId];

                    if (chosenHero.getCostOfNextLevel() <= gp.getUserCoins())
                    {

                        gp.setUserCoins(gp.getUserCoins() - chosenHero.getCostOfNextLevel());
                        int oldStar = FormulaUtils.GetHeroStarLevel(chosenHero);
                        chosenHero.setLevel(chosenHero.getLevel() + 1);
                        int star = FormulaUtils.GetHeroStarLevel(chosenHero);
                        if (star > oldStar)
                        {
                            FormulaUtils.CalculateTheAbility(star, chosenHero.getSkillMap()[100]);
                        }
                        FormulaUtils.RefreshHeroCost(chosenHero);
                        
                    }
                }

            }
        }



        // Counts every helper in the hero map with a level above zero, including any bought in
        // this call.
        int heroAmount = 0;
        foreach (GameCharacter oneHero in gp.getUserHeroMap().Values)
        {
            if (oneHero.getLevel() > 0)
            {
                heroAmount ++;
            }
        }
        return heroAmount;
    }
    
}
}

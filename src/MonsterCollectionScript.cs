/*
 * Drives the monster-collection achievement panel. It shows collected versus total monsters and
 * the progress toward the achievement stored under key 120, and lets the player claim its reward.
 * Setup delays checkAchievement by 0.1 seconds. Claiming pays diamonds, moves the achievement to
 * its next tier or removes it, saves, and then refreshes this panel and the small UI.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using AssemblyCSharp;

public class MonsterCollectionScript : MonoBehaviour {
	public GameObject GetAchBtn;
	public Text KilledText;
	public Text TargetText;
	public MonCollController MCC;
	public Text collectMonsterLabel;
	public smallIconSprite SIS;
	private SmallUIScript sus;
	private bool haveAch = true;
	public RectTransform MovableObject_rt;
	private static MonsterCollectionScript instance;
	public static MonsterCollectionScript GetInstance(){
		return instance;
	}
	

	void OnDestroy(){
		instance = null;
	}
	void Awake(){
		instance = this;
	}
	void Start () {
		sus = GameObject.Find ("BigUI").GetComponent<SmallUIScript> ();
		Setup ();
	}
	
	public void Setup(){
		// Invoke looks the method up by its name string, so renaming checkAchievement without
		// updating this string stops the refresh.
		Invoke("checkAchievement", 0.1f);
	}
	
	public void Opening(){
		gameObject.GetComponent<Canvas> ().worldCamera = transform.parent.Find ("Camera").GetComponent<Camera> ();
		LeanTween.move(MovableObject_rt, Vector3.zero, 0.6f).setEase(LeanTweenType.easeOutCubic);
	}
	
	private void checkAchievement(){
		GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
		collectMonsterLabel.text = gp.getEnemyLibrary().Count.ToString()+"/"+MCC.GetRealMonAmount().ToString();
		if(gp.getUserAchievementMap().ContainsKey(120)){
			haveAch = true;
			GameAchievement ga = gp.getUserAchievementMap()[120];
			// The finish condition is stored as a string and parsed here. A target of 50 with 50
			// library entries enables the button; 49 entries leave it dimmed at half alpha.
			if(System.Convert.ToInt32(ga.getGameAchievementFinishCondition()) <= gp.getEnemyLibrary().Count){
				GetAchBtn.GetComponent<Button>().interactable = true;
				GetAchBtn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
			}else{
				GetAchBtn.GetComponent<Button>().interactable = false;
				GetAchBtn.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
			}
			TargetText.text = GameText.getInstance().MonColl_Target.Replace ("<VALUE>", ga.getGameAchievementFinishCondition());
			KilledText.text = GameText.getInstance().MonColl_Killed+" : "+gp.getEnemyLibrary().Count.ToString()+"/"+ga.getGameAchievementFinishCondition();
		}else{
			haveAch = false;
			GetAchBtn.GetComponent<Button>().interactable = false;
			GetAchBtn.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
			TargetText.text = GameText.getInstance().MonColl_AllReward;
			KilledText.text = string.Empty;
		}
	}
	
	public void GetAchievementRewrad(){
		GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
		// Reads key 120 directly, so it needs an entry to exist; checkAchievement only enables the
		// button when one does.
		GameAchievement ga = gp.getUserAchievementMap()[120];
		if(System.Convert.ToInt32(ga.getGameAchievementFinishCondition()) <= gp.getEnemyLibrary().Count){
			haveAch = false;
			
			DiamondEmitterManager2D DE = GameObject.Find ("DiamondEmitter2D").GetComponent<DiamondEmitterManager2D> ();
			DE.EmitNoRandom(1, GetAchBtn.transform.position, System.Convert.ToInt32(ga.getGameAchievementGift()), false);
			
			// The next tier is the type-120 row whose open condition equals the current finish
			// condition. The old entry is removed before Add because Add throws on an existing
			// key.
			foreach (KeyValuePair<int, GameAchievement> pair in AchievementDatabase.getInstatnce().getAchieveTableByType(120)) {
				if(System.Convert.ToDouble(ga.getGameAchievementFinishCondition()) == System.Convert.ToDouble(pair.Value.getGameAchievementOpenCondition())){
					haveAch = true;
					gp.getUserAchievementMap().Remove(120);
					gp.getUserAchievementMap().Add(120, pair.Value);
					StaticDataManager.getInstance().UpdateGameProfile(gp);
					break;
				}
			}
			// No matching tier was found, so the achievement is dropped and later checks show the
			// all-reward state.
			if(!haveAch){
				gp.getUserAchievementMap().Remove(120);
				StaticDataManager.getInstance().UpdateGameProfile(gp);
			}
			SoundFXManager.GetInstance().PlayCollectCashBonus();
			IntroManager.GetInstance().OnCollectMonsterReward();
			MissionBoard.GetInstance().OnCollectMonsterRewardOrAchievement();
			SaveDataManager.SaveGame_Now();
			checkAchievement();
			// sus is looked up in Start, so this call relies on Start having run.
			sus.CheckMCAchievement();
		}
	}
}

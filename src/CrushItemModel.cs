/*
 * Drives a row of breakable items that are worn down one at a time. initItems chooses which items
 * take part and gives each its HP and coins. start then marks the first unbroken item, and
 * getDamage sends every hit to it, moving start forward by the value the item's getDamage returns.
 * Each item is handled through colliderCheck if present, otherwise through Breakable.
 */
using UnityEngine;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

public class CrushItemModel : MonoBehaviour {

	public GameObject[] crushItems;
	
	public bool isBonusGlass = false;

	private int start = 20;
	
	public void initItems(ObscuredInt amountOfBox, ObscuredDouble HpPerBox, ObscuredDouble CoinsperBox){
		
		if(isBonusGlass){
			start = 0;
		}else{
			// Only the last amountOfBox items are used: 20 items with 5 boxes gives start 15 and
			// hides items 0 to 14. More boxes than items clamps start to 0.
			start = Mathf.Max(crushItems.Length - amountOfBox, 0);
		}
		for(int i = 0 ; i < crushItems.Length; i++){
			
			if(crushItems[i] != null){
				if(i < start){
					crushItems[i].SetActive(false);
				}else{
					crushItems[i].SetActive(true);
					
					if(crushItems[i].GetComponent<colliderCheck>() != null){
						crushItems[i].GetComponent<colliderCheck>().initItem(HpPerBox, CoinsperBox);
					}else if(crushItems[i].GetComponent<Breakable>() != null){
						crushItems[i].GetComponent<Breakable>().initItem(HpPerBox, CoinsperBox);
					}
				}

			}
		}
	}
	
	public void getDamage(bool isCritical){
		
		// start must stay below crushItems.Length; once it reaches the length, a further call
		// indexes past the array.
		if(crushItems[start].GetComponent<colliderCheck>() != null){
			start += crushItems[start].GetComponent<colliderCheck>().getDamage(isCritical);
		}else if(crushItems[start].GetComponent<Breakable>() != null){
			start += crushItems[start].GetComponent<Breakable>().getDamage(isCritical);
		}
		
		if(isBonusGlass){
			// move bonus gl
			if(!LeanTween.isTweening(gameObject)){
				LeanTween.moveLocal(gameObject, new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f)), 0.3f)
				.setEase(LeanTweenType.punch);
			}
			
			// The reward effects and the mission notification fire when start lands exactly on the
			// array length.
			if(start == crushItems.Length){
				// golden spheres
				DiamondEmitterManager2D.GetInstance().EmitNoRandom(1, new Vector3(0, 0, 0), 2);
								
				BattleManager.GetInstance().PlayCenterCriticalPE();
				
				SoundFXManager.GetInstance().PlayCollectCashBonus();
				MissionBoard.GetInstance().OnCrush_BreakableItems();
			}
		}
	}
	
	/// <summary>
	/// Sums the current HP of active items only, so items hidden by initItems don't count.
	/// </summary>
	public ObscuredDouble getRemainHP(){
		double hp = 0;
		for(int i = 0 ; i < crushItems.Length; i++){
			if(crushItems[i] != null && crushItems[i].activeSelf){
				if(crushItems[i].GetComponent<colliderCheck>() != null){
					hp += crushItems[i].GetComponent<colliderCheck>().getCurrentHP();
				}else if(crushItems[i].GetComponent<Breakable>() != null){
					hp += crushItems[i].GetComponent<Breakable>().getCurrentHP();
				}
			}
		}
		return hp;
	}
	
	public void KillAllNow(){
		for(int i = 0 ; i < crushItems.Length; i++){
			if(crushItems[i].GetComponent<colliderCheck>() != null){
				crushItems[i].GetComponent<colliderCheck>().KillSelf(false);
			}else if(crushItems[i].GetComponent<Breakable>() != null){
				crushItems[i].GetComponent<Breakable>().KillSelf(false);
			}	
		}
		
		if(isBonusGlass){
			MissionBoard.GetInstance().OnCrush_BreakableItems();
		}
	}
}

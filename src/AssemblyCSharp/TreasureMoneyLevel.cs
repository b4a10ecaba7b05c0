/*
 * Shows the player's cash pile: money pack objects up to a count from StaticDataManager, the coin
 * total on a counting label, and a bank title with the player's display name. Start registers the
 * singleton and assigns the coin label after 0.3 s. UpdateCoinsValue refreshes the packs and the
 * label, then asks LootCollectionScript to update its rank title.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

namespace AssemblyCSharp
{
	public class TreasureMoneyLevel : MonoBehaviour {

		public GameObject[] moneyPacks;
		public SelfTextMeshCountingLabel moneyAmountLabel;
		private ObscuredInt moneyLevel = 0;

		public TextMesh bankNameLabel;

		private static TreasureMoneyLevel instance = null;
		public static TreasureMoneyLevel GetInstance(){
			return instance;
		}

		void Destroy(){
			instance = null;
		}

		// Use this for initialization
		void Start () {
			instance = this;
			SwitchToMovePack();

			bankNameLabel.text = StaticDataManager.getInstance().GetGameProfile().getUserDisplayName()+" - "+GameText.getInstance().Common_Total_Assets;

			StartCoroutine(AssignValue());
		}

		public void UpdateCoinsValue(bool needEffect){
			SwitchToMovePack();
			moneyAmountLabel.AssignValue(StaticDataManager.getInstance().GetGameProfile().getUserCoins(),needEffect);
			LootCollectionScript.GetInstance().UpdateRankTitle();
		}

		IEnumerator AssignValue(){
			yield return new WaitForSeconds(0.3f);
			moneyAmountLabel.AssignValue(StaticDataManager.getInstance().GetGameProfile().getUserCoins());
		}

		public void SwitchToMovePack(){
			int currCount = StaticDataManager.GetMoneyLevel();
			// A pack is active when its index is below the count: a count of 3 turns on packs 0–2,
			// and a count beyond the array turns on all of them.
			for(int a=0; a<moneyPacks.Length; a++){
				if(a<currCount){
					moneyPacks[a].SetActive(true);
				}else{
					moneyPacks[a].SetActive(false);
				}
			}
			moneyLevel = currCount;
		}

		public ObscuredInt GetMoneyLevel(){
			// Reads user setting 122 rather than the moneyLevel field set by SwitchToMovePack.
			return (int)StaticDataManager.getUserSettingMapItem(122).getItemValue();
		}


		public void Open(int k){
			moneyPacks[k].SetActive(true);
		}
	}
}

using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	/// <summary>
	/// Emits flying coins toward the coin counter. Each coin carries its share of the value and
	/// RollingCoin2D adds it to the profile through StaticDataManager when it reaches the counter.
	/// Coins are pooled; a pooled coin that is taken again while still flying first pays out what
	/// it carries, so no coin value is lost.
	/// </summary>
	public class CoinsEmitterManager2D : MonoBehaviour
	{
		public GameObject coinsRef;
		public Image emitPoint;
		public Image coinIcon;
		public Text coinAddLabel;
		public bool skipInstance = false;
		private List<RollingCoin2D> coinList = new List<RollingCoin2D>();
		private int pointer = 0;
		private int DEFAULT_LIMIT = 31;
		private static CoinsEmitterManager2D instance;

		public static CoinsEmitterManager2D GetInstance()
		{
			return instance;
		}

		/// <summary>
		/// Takes the shared instance only when none is held: the screen's emitter keeps it, and a
		/// pop-up's own emitter neither takes nor clears it.
		/// </summary>
		void Awake()
		{
			if (!skipInstance && instance == null) {
				instance = this;
			}
		}

		void OnDestroy()
		{
			if (instance == this) {
				instance = null;
			}
		}

		/// <summary>
		/// Coins dropped by a defeated enemy: they burst out of the emit point, land and are then
		/// picked. Each of the numberOfCoin coins is worth valuePerCoin.
		/// </summary>
		public void Emit(ObscuredInt numberOfCoin, ObscuredDouble valuePerCoin)
		{
			for (int i = 0; i < numberOfCoin; i++) {
				RollingCoin2D coin = NextCoin ();
				if (coin == null) {
					StaticDataManager.getInstance ().AddCoinsValue (valuePerCoin);
					continue;
				}
				coin.isGift = false;
				coin.InitCoinAndPlay (valuePerCoin, emitPoint.GetComponent<RectTransform> (), coinIcon.GetComponent<RectTransform> (), coinAddLabel, true);
			}
		}

		/// <summary>
		/// Coins that fly straight from a screen position to the counter.
		/// </summary>
		public void EmitNoRandom(ObscuredDouble valuePerCoin, Vector3 pos, ObscuredInt numberOfCoin, bool isSpecial)
		{
			EmitFromPosition (valuePerCoin, pos, numberOfCoin, isSpecial, false);
		}

		/// <summary>
		/// Coins that drop from a screen position (a tap, a chest) to the ground and are then picked;
		/// special coins land in half the time.
		/// </summary>
		public void EmitWithPositionAndSpecial(ObscuredDouble valuePerCoin, Vector3 pos, ObscuredInt numberOfCoin, bool isSpecial)
		{
			EmitFromPosition (valuePerCoin, pos, numberOfCoin, isSpecial, true);
		}

		private void EmitFromPosition(ObscuredDouble valuePerCoin, Vector3 pos, ObscuredInt numberOfCoin, bool isSpecial, bool toGround)
		{
			for (int i = 0; i < numberOfCoin; i++) {
				RollingCoin2D coin = NextCoin ();
				if (coin == null) {
					StaticDataManager.getInstance ().AddCoinsValue (valuePerCoin);
					continue;
				}
				coin.isGift = isSpecial;
				coin.InitCoinAndPlay (valuePerCoin, pos, coinIcon.GetComponent<RectTransform> (), coinAddLabel, toGround);
			}
		}

		/// <summary>
		/// Past 31 pooled coins the existing ones are reused round-robin. Returns null when the coin
		/// object carries no RollingCoin2D; the caller then credits the value at once.
		/// </summary>
		private RollingCoin2D NextCoin()
		{
			RollingCoin2D coin = null;
			if (coinList.Count > DEFAULT_LIMIT) {
				coin = coinList [pointer % DEFAULT_LIMIT];
				pointer++;
				if (coin.GetCoinValue () > 0) {
					StaticDataManager.getInstance ().AddCoinsValue (coin.GetCoinValue ());
					coin.ResetCoinValue ();
				}
			} else {
				if (coinsRef == null) {
					Debug.Log ("No ref coin");
					return null;
				}
				GameObject go = Instantiate (coinsRef) as GameObject;
				coin = go.GetComponent<RollingCoin2D> ();
				if (coin == null) {
					Destroy (go);
					return null;
				}
				coin.transform.parent = gameObject.transform.parent;
				coinList.Add (coin);
			}
			coin.gameObject.SetActive (true);
			return coin;
		}
	}
}

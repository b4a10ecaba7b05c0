/*
 * Spawns pooled RollingDiamond2D objects for a diamond reward, shows the summed amount on a popup
 * label, and credits it to the player's diamond total after a delay. Awake registers the shared
 * instance and subscribes to the post-start-game event. OnPostReady then fills the main diamond
 * label and subscribes to diamond updates, which punch the icon and replay the particle whenever
 * the stored total rises above what the label shows. Start caches the icon and emit-point
 * RectTransforms that the update callback and the emitters use.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	public class DiamondEmitterManager2D : MonoBehaviour, IPostReadyListener
	{
		public GameObject diamondObj;
		public GameObject diamondsRef;
		public Image emitPoint;
		public Image diamondIcon;
		public FadingUIText diamondAddLabel;
		public SelfCountingLabel diamondMainLabel;
		private RectTransform emitPointRL;
		private RectTransform diamondPointRL;
		private int pointer = 0;
		public ParticleSystem collectPE;
		/// <summary>
		/// Pool of spawned diamonds. It grows to DEFAULT_LIMIT + 1 entries, and after that the
		/// emitters reuse entries by cycling pointer modulo DEFAULT_LIMIT.
		/// </summary>
		private List<RollingDiamond2D> diamondList = new List<RollingDiamond2D>();
		private static DiamondEmitterManager2D instance;
		private float originalX = 1;
		public bool skipInstance = false;
		private int DEFAULT_LIMIT = 31;
		public static DiamondEmitterManager2D GetInstance()
		{
			return instance;
		}

		void Awake()
		{
			if (!skipInstance) {
				instance = this;
			}
			MissionManager.SubscribePostStartGame (this);
		}

		public void OnPostReady ()
		{
			if (diamondMainLabel != null) {
				ObscuredDouble val = StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond ();
				diamondMainLabel.AssignValue (val);
			}
			ObscuredDouble currentVal = StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond ();
			if (diamondMainLabel != null) {
				diamondMainLabel.AssignValue (currentVal);
			}
			StaticDataManager.getInstance ().SubscribeUpdateDiamond (delegate {
				ObscuredDouble tmpVal = StaticDataManager.getInstance ().GetGameProfile ().getUserDiamond ();
				if (diamondMainLabel == null) {
					return;
				}
				// Effects fire only when the stored total exceeds the label's current count. A
				// drop or an unchanged value just reassigns the label.
				if (diamondMainLabel.GetCurrentTotal() < tmpVal) {
					SoundFXManager.GetInstance().PlayCollectDiamond();
					// Skipped while a tween is already running, so repeated updates do not stack
					// punch scales.
					if (!LeanTween.isTweening(diamondPointRL.gameObject)) {
						LeanTween.scale(diamondPointRL, new Vector3(0.4f, 0.4f, 0.4f), 0.3f).setEase(LeanTweenType.punch);
					}
					collectPE.Stop();
					collectPE.Play();
				}
				diamondMainLabel.AssignValue(tmpVal);
			});
		}

		// Use this for initialization
		void Start () {
			emitPointRL = emitPoint.GetComponent<RectTransform> ();
			originalX = emitPointRL.localScale.x;
			diamondPointRL = diamondIcon.GetComponent<RectTransform> ();
		}

		void disactiveDiamond()
		{
		}

		public void EmitNoRandom(ObscuredDouble val, Vector3 pos, ObscuredInt numberOfDiamond, bool isSpecial = false)
		{
			diamondObj.SetActive (true);
			ObscuredDouble actualAddValue = 0.0001;

			for (int i = 0; i < numberOfDiamond; i++) {
				RollingDiamond2D dgo = null;
				// Example: once 32 diamonds are pooled, successive diamonds take indices 0, 1, …
				// 30 and then wrap to 0. Until then, each diamond is newly instantiated under this
				// object's parent.
				if (diamondList.Count > DEFAULT_LIMIT) {
					dgo = diamondList [pointer % DEFAULT_LIMIT];
					pointer++;
				} else {
					if (diamondsRef == null) {
						Debug.Log ("No ref diamond");
					}

					dgo = Instantiate (diamondsRef).GetComponent<RollingDiamond2D> ();
					dgo.transform.parent = gameObject.transform.parent;
					diamondList.Add (dgo);
				}
				dgo.defaultFlyingTime = 0.6f;
				dgo.transform.position = pos;
				dgo.gameObject.SetActive (true);
				// The total starts at 0.0001 and adds what each diamond's InitDiamondAndPlay
				// returns. The popup shows it at once, while the profile is credited only after
				// 1.5 seconds.
				actualAddValue += dgo.InitDiamondAndPlay (val, pos, diamondPointRL);
			}
			diamondAddLabel.PopValue (actualAddValue);
			StaticHelper.DispatchAfter (this, delegate {
				StaticDataManager.getInstance().AddDiamondValue(actualAddValue);
			}, 1.5f);

			// Cancelling first makes each emission push the pending 3-second disactiveDiamond call
			// back instead of queuing another one.
			CancelInvoke ("disactiveDiamond");
			Invoke ("disactiveDiamond", 3f);
		}

		/// <summary>
		/// Same pooled emission, but the diamonds start from a RectTransform, the transform
		/// position is not set here, and the credit follows after 1.1 seconds.
		/// </summary>
		public void EmitNoRandomRT(ObscuredDouble val, RectTransform pos, ObscuredInt numberOfDiamond, bool isSpecial)
		{
		
			ObscuredDouble actualAddValue = 0.0001;
			for (int i = 0; i < numberOfDiamond; i++) {
				RollingDiamond2D dgo = null;
				if (diamondList.Count > DEFAULT_LIMIT) {
					dgo = diamondList [pointer % DEFAULT_LIMIT];
					pointer++;
				} else {
					if (diamondsRef == null) {
						Debug.Log ("No ref diamond");
					}
					dgo = Instantiate (diamondsRef).GetComponent<RollingDiamond2D> ();
					dgo.transform.parent = gameObject.transform.parent;
					diamondList.Add (dgo);
				}
				dgo.defaultFlyingTime = 0.6f;
				dgo.gameObject.SetActive (true);
				actualAddValue += dgo.InitDiamondAndPlay (val, pos, diamondPointRL);
			}
			diamondAddLabel.PopValue (actualAddValue);
			StaticHelper.DispatchAfter (this, delegate {
				StaticDataManager.getInstance().AddDiamondValue(actualAddValue);
			}, 1.1f);
		}
	}
}

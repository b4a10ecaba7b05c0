using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

namespace AssemblyCSharp
{
	public class MainCoinManager : MonoBehaviour, IReadyListener {
		public	ParticleSystem pickCoinEffect;
		public SelfCountingLabel coinLabel;
		public Image coinIcon;
		public RectTransform coinsPart;
		private bool perSecondGeneratedCoin;
		private ObscuredDouble perSecondGenerateCoinValue = 0;
		private ObscuredFloat ovetTimeForGen = 0;
		private RectTransform iconRT;
		private static MainCoinManager instance;
		public bool skipInstance = false;
		public static MainCoinManager GetInstance ()
		{
			return instance;
		}

		void Awake()
		{
			if (!skipInstance) {
				instance = this;
			}
			MissionManager.SubscribeStartGame (this);
		}

		public void OnReady ()
		{
			DataObject.GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
			coinLabel.AssignValue (profile.getUserCoins ());
			// After a restart the idle coins run again while an ability of type 30 is active, as
			// FormulaUtils.CalculateTheAbility switched them on.
			if (FormulaUtils.GetHeroSpecificAbilityEffect (30) > 1) {
				RefreshData ();
			}
		}

		// Use this for initialization
		void Start () {
			if (!skipInstance) {
				instance = this;
			} else {
				DataObject.GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
				coinLabel.AssignValue (profile.getUserCoins ());
			}
			iconRT = coinIcon.GetComponent<RectTransform> ();
			StaticDataManager.getInstance ().SubscribeUpdateCoins (delegate {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if (profile == null) {
					return;
				}
				// Effects fire only when the profile total exceeds what the label is currently
				// counting.
				if (coinLabel.GetCurrentTotal() < profile.getUserCoins()) {
					if (!LeanTween.isTweening(coinIcon.gameObject)) {
						LeanTween.scale(iconRT, new Vector3(0.4f, 0.4f, 0.4f), 0.3f).setEase(LeanTweenType.punch);
					}
					pickCoinEffect.Stop();
					pickCoinEffect.Play();
				}
				coinLabel.AssignValue(profile.getUserCoins());
			});
			StaticDataManager.getInstance ().SubscribeAutoGenCoins (delegate {
				DataObject.GameProfile profile = StaticDataManager.getInstance().GetGameProfile();
				if (profile == null) {
					return;
				}
				coinLabel.AssignValue(profile.getUserCoins(), false);
			});
		}
		public void RefreshData() {
			perSecondGenerateCoinValue = FormulaUtils.GetCoinPerSecondGenerate();
			// A zero or negative rate leaves the flag untouched, but Update still stops crediting
			// because it also requires the stored rate to be above zero.
			if (perSecondGenerateCoinValue > 0) {
				ActivatePerSecondGenerateCoin ();
			}
		}
		public void SwitchToNormalMode(){
		}
		public void SwitchToMenuMode(){
		}

		public void ActivatePerSecondGenerateCoin(){
			if (!perSecondGeneratedCoin) {
				perSecondGeneratedCoin = true;
			}
			perSecondGenerateCoinValue = FormulaUtils.GetCoinPerSecondGenerate ();
		}

		void Update () {
			if (perSecondGeneratedCoin && perSecondGenerateCoinValue > 0) {
				ovetTimeForGen += Time.deltaTime;
				// The timer resets to 0 rather than subtracting 1, so the leftover fraction is
				// dropped. For example, at 60 fps with a rate of 5, five coins are added about
				// once every 61 frames.
				if (ovetTimeForGen > 1f) {
					ovetTimeForGen = 0;
					StaticDataManager.getInstance ().AddCoinValueWithoutEffect (perSecondGenerateCoinValue);
				}
			}
		}
	}
}

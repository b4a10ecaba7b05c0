using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Carries the flying treasure angel across the battlefield, from startPoint to endPoint in
/// flyTime seconds. A tap on the chest stops the flight (CancelFlying) and the chest opens; a chest
/// that reaches the end uncollected is put away and reported to BattleManager as skipped.
/// </summary>
public class FlyingAngelCarrier : MonoBehaviour {

	public FlyingTreasureAngel angel;
	public Transform startPoint;
	public Transform endPoint;
	public float flyTime = 12f;

	private static FlyingAngelCarrier instance;
	private BattleManager battleManager;
	private bool isFlying;
	private bool hasFlown;
	private float flyCounter;

	void Awake() {
		instance = this;
	}

	public static FlyingAngelCarrier GetInstance() {
		return instance;
	}

	/// <summary>
	/// Level 2 chests offer a rewarded video; they come one time in three once the shop is open.
	/// </summary>
	public void StartFlying(BattleManager manager) {
		battleManager = manager;
		int level = 1;
		if (StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId () >= IntroManager.minMissionShopTab
			&& Random.Range (0, 3) == 0) {
			level = 2;
		}
		angel.Assign_FAC (this);
		angel.SubscribeOnCollect (manager);
		angel.isCollected = false;
		if (hasFlown) {
			angel.ResetPosition ();
		} else {
			angel.gameObject.SetActive (true);
		}
		angel.InitOutlook (level);
		hasFlown = true;
		gameObject.SetActive (true);
		transform.position = startPoint.position;
		flyCounter = 0;
		isFlying = true;
	}

	public void CancelFlying() {
		isFlying = false;
	}

	void Update() {
		if (!isFlying) {
			return;
		}
		flyCounter += Time.deltaTime;
		transform.position = Vector3.Lerp (startPoint.position, endPoint.position, Mathf.Clamp01 (flyCounter / flyTime));
		if (flyCounter >= flyTime) {
			isFlying = false;
			angel.IsFlyingOnScreen = false;
			angel.gameObject.SetActive (false);
			battleManager.OnFinishCollectBox (-1, angel.isSuper, false);
		}
	}
}

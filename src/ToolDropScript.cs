/*
 * Runs a pickup box that appears over a 3D marker, opens when tapped, and then releases a tool
 * icon, a coin burst or a bonus effect depending on toolID. Setup picks the icon and shows the
 * box. While ready is set, Update pins the box to the marker's screen position. OnTouchDown
 * cancels the timed removal and calls burst, which schedules toolOut, boxOut and flyItem with
 * Invoke. A toolID of -1 emits coins, -2 triggers auto tap, 6 calls PopUpBoardScript.CallTheater,
 * and other values fly to TargetObject[toolID].
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;
using AssemblyCSharp;
using DataObject;
public class ToolDropScript : MonoBehaviour {
	/// <summary>
	/// Scene object named IconSenor; the box follows its position on screen.
	/// </summary>
	Transform pso3D;
	Camera camera;
	public Button Icon_Btn;
	public GameObject TheBox;
	public GameObject FlyObject;
	public GameObject[] TargetObject;
	public GameObject[] randomLandPosition;
	public GameObject AnimeFx;
	public GameObject rotator;
	public CoinsEmitterManager2D coinEmitter2D;
	public ParticleSystem S_Holy;
	/// <summary>
	/// RandomFlyToLand sets this and it is cleared when the drop leaves; RunDisappear does nothing
	/// while it is false.
	/// </summary>
	bool isOnScreenNow = false;
	ObscuredInt toolID;
	/// <summary>
	/// Assigned only when Setup gets a positive amount with toolID -1, and zeroed once flyCoin
	/// spends it.
	/// </summary>
	ObscuredDouble coinAmount;
	/// <summary>
	/// Gates Update. Setup sets it and boxOut clears it, so the box stops tracking the marker once
	/// it is opened.
	/// </summary>
	bool ready = false;
	bool isBoxAppear;

	void Awake () {
		camera = Camera.main.gameObject.GetComponent <Camera>();
		pso3D = GameObject.Find ("IconSenor").transform;
		TheBox.SetActive (false);
		FlyObject.SetActive (false);
	}
	void Start () {
	
	}
		
	void Update () {
		if (!ready)
			return;

		if (isBoxAppear)
		{
			Vector3 TheScreenPoint = camera.WorldToScreenPoint(pso3D.position);
			// Maps the screen point into a 1334 by 750 space centred on zero. The left edge gives
			// X = -667, the middle 0 and the right edge 667; Y runs from -375 to 375 in the same
			// way.
			float X = ((TheScreenPoint.x / Screen.width)* 1334) - 667;
			float Y = ((TheScreenPoint.y / Screen.height)* 750) - 375;

			TheBox.GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (X, Y, 0);
			AnimeFx.transform.Find ("S_holy").GetComponent<RectTransform>().anchoredPosition3D = new Vector3 (X, Y, 0);
		}
	}
	public void Setup (ObscuredInt _toolID) {
		// Tool drops carry no coins, so zero is passed and coinAmount is left as it was.
		Setup (_toolID,0);
	}
	public void Setup (ObscuredInt _toolID, ObscuredDouble _coin) {
		// Short tweens restore the icon scale and alpha that toolOut, ScaleBox and boxOut changed
		// on the last run, and sprite 0 shows the closed box.
		LeanTween.scale (FlyObject.transform.Find ("Icon").GetComponent<RectTransform> (), new Vector3 (0.9f, 0.9f, 1f), 0.03f);
		LeanTween.alpha (FlyObject.transform.Find ("Icon").GetComponent<RectTransform> (), 1f, 0.03f);
		LeanTween.alpha (TheBox.transform.Find ("Icon").GetComponent<RectTransform> (), 1f, 0.03f);
		TheBox.transform.Find ("Icon").GetComponent<SpriteChooser> ().ChangeSprite (0);
		Icon_Btn.interactable = true;
		rotator.SetActive (true);

		TheBox.SetActive (false);
		toolID = _toolID;
		if (_coin > 0 && (int)_toolID == -1)
		{
			coinAmount = _coin;
		}
		// The sprite is chosen while FlyObject is hidden; it only appears in toolOut.
		setflyIcon ();
		FlyObject.SetActive (false);
		ready = true;
		MakeBox ();
	}

	public void MakeBox () {
		TheBox.SetActive (true);
		isBoxAppear = true;
	}

	void burst () {
		rotator.SetActive (false);
		S_Holy.Stop ();
		S_Holy.Play ();
		openBox ();
		// Timeline after a tap: the box sprite opens now, toolOut runs at 0.5 s, boxOut at 0.8 s
		// and flyItem at 1.25 s. A coin box emits at once instead.
		Invoke ("boxOut", 0.8f);

		//anim
		if ((int)toolID != -1)
		{
			Invoke ("toolOut", 0.5f);
			Invoke ("flyItem", 0.5f + 0.75f);
		}
		else
			flyCoin ();
		SoundFXManager.GetInstance ().PlayOpenBoxClick ();
		// Adds 1 to user setting 113 for each opened box.
		StaticDataManager.addUserSettingMapValue (113, 1L);

		// A coin or auto-tap box resets its matching BattleManager bonus when opened, the same
		// reset RunDisappear does when the drop expires.
		if ((int)toolID == -1)
			BattleManager.GetInstance ().ResetMoneyBoxBonus ();
		if ((int)toolID == -2)
			BattleManager.GetInstance ().ResetAutoTapBonus ();
	}

	void openBox () {
		TheBox.transform.Find ("Icon").GetComponent<SpriteChooser> ().ChangeSprite (1);
	}

	void toolOut () {
		// The tool icon starts at the box icon, then rises 2.2 units and grows to 1.8 scale.
		FlyObject.transform.position = TheBox.transform.Find ("Icon").transform.position + Vector3.zero;
		if ((int)toolID >= 0)
			FlyObject.transform.Find ("Icon").GetComponent<SpriteChooser> ().ChangeSprite ((int)toolID);
		FlyObject.SetActive (true);
		LeanTween.move (FlyObject, FlyObject.transform.position + new Vector3 (0, 2.2f, 0), 0.9f).setDelay (0f).setEase (LeanTweenType.easeOutCirc);
		LeanTween.scale (FlyObject.transform.Find ("Icon").GetComponent<RectTransform>(), new Vector3 (1.8f, 1.8f, 1f), 0.9f).setDelay (0f).setEase (LeanTweenType.easeOutElastic);
		// Squeezes the icon's width from 1.8 to 0 and back in 0.12 s steps while it rises.
		LeanTween.scaleX (FlyObject.transform.Find ("Icon").gameObject, 0f, 0.12f).setFrom (1.8f).setDelay (0f).setLoopPingPong (2).setEase (LeanTweenType.linear);
		SoundFXManager.GetInstance ().PlayCollectTreasure ();
	}

	void boxOut () {
		LeanTween.alpha (TheBox.transform.Find ("Icon").GetComponent<RectTransform>(), 0f, 1f);
		// The box icon fades over one second, and DispatchAfter hides the box 1.05 s later.
		StaticHelper.DispatchAfter (
			this,delegate(){
			TheBox.SetActive (false);
			},1.05f);
		TheBox.SetActive (false);
		ready = false;
	}

	void flyCoin () {
		// Uses the same 12 s removal timer that RandomFlyToLand sets; it acts only if
		// isOnScreenNow is still true.
		Invoke ("RunDisappear", 12);
		// Splits the amount over 12 coins: a coinAmount of 120 emits 12 coins of 10 each from the
		// box. Zeroing it afterwards stops a later Setup without coins from paying it again.
		CoinsEmitterManager2D.GetInstance ().EmitNoRandom (coinAmount / 12, TheBox.transform.position, 12, false);
		coinAmount = 0;
		SoundFXManager.GetInstance ().PlayCollectCashBonus ();
	}

	public void RandomFlyToLand () {
		isOnScreenNow = true;
		SoundFXManager.GetInstance ().PlayUnlockEquip ();
		{
			S_Holy.Stop ();
			S_Holy.Play ();
			// The int overload of Random.Range excludes its upper bound, so lottery runs from 0 to
			// Length - 1; randomLandPosition must not be empty.
			int lottery = UnityEngine.Random.Range (0, randomLandPosition.Length);

			GameObject toWhere = randomLandPosition [lottery];
			// The control points sit 40% of the way across in x, at heights 2y+1 and 2y-0.5. For a
			// start at (0, 1) heading to x 5, they fall at x 2, y 3 and x 2, y 1.5.
			Vector3 midPoint = new Vector3 (
				                   gameObject.transform.position.x + (toWhere.transform.position.x - gameObject.transform.position.x) * 0.4f,
				                   2.0f * gameObject.transform.position.y + 1,
				                   2.0f * gameObject.transform.position.z);
			Vector3 midPointMin = new Vector3 (
				                      gameObject.transform.position.x + (toWhere.transform.position.x - gameObject.transform.position.x) * 0.4f,
				                      2.0f * gameObject.transform.position.y - 0.5f,
				                      2.0f * gameObject.transform.position.z);
			Vector3 afterPoint = new Vector3 (
				                     toWhere.transform.position.x + toWhere.transform.position.x * -1.1f * UnityEngine.Random.Range (0.0f, 0.2f),
				                     toWhere.transform.position.y * UnityEngine.Random.Range (0.95f, 1.05f),
				                     toWhere.transform.position.z);

			Vector3[] path = new[] {
				gameObject.transform.position,
				midPointMin,
				midPoint,
				toWhere.transform.position
			};

			// LeanTween runs the four points as one bezier segment (start, two controls, end) over
			// 0.7 s while the drop scales up from zero.
			LeanTween.move (gameObject, path, 0.7f).setEase (LeanTweenType.linear);
			LeanTween.scale (gameObject, Vector3.one, 0.7f).setEase (LeanTweenType.linear).setFrom (Vector3.zero);

			rotator.GetComponent<SelfRotateScript> ().ScalePunch (5f);

			// The drop stays on screen for 12 s unless OnTouchDown cancels this call.
			Invoke ("RunDisappear", 12);
		}
	}

	public void RunDisappear () {
		if (isOnScreenNow)
		{
			Icon_Btn.interactable = false;
			isOnScreenNow = false;
			// Stops the landing tweens on this object so they cannot override the shrink.
			LeanTween.cancel (gameObject);
			// After the 0.6 s shrink, the drop hides its icon and asks PopUpBoardScript to remove
			// it.
			LeanTween.scale (gameObject, Vector3.zero, 0.6f).setEase (LeanTweenType.linear).setOnComplete (delegate() {
				FlyObject.SetActive (false);
				PopUpBoardScript.KillToolsDrop();
			});
			if ((int)toolID == -1)
				BattleManager.GetInstance ().ResetMoneyBoxBonus ();
			if ((int)toolID == -2)
				BattleManager.GetInstance ().ResetAutoTapBonus ();
		}
	}

	void flyItem () {
		// Tool 6 and auto-tap (-2) rise 2 units and double in size before closing. Tool 6 then
		// calls CallTheater, and -2 calls TriggerAutoTap(0.5) on BattleManager.
		if ((int)toolID == 6) 
		{
			GameObject flyToObject = FlyObject.transform.Find ("Icon").gameObject;
			Vector3 path = new Vector3 (
				               flyToObject.transform.position.x,
				               flyToObject.transform.position.y + 2,
				               flyToObject.transform.position.z);
			LeanTween.move (FlyObject, path, 0.6f).setDelay (0.05f).setEase (LeanTweenType.easeInQuad);
			LeanTween.scale (FlyObject, new Vector3 (2f, 2f, 2f), 0.4f).setDelay (0.5f).setOnComplete (delegate() {
				FlyObject.SetActive (false);
				PopUpBoardScript.KillToolsDrop();
				isOnScreenNow = false;
				PopUpBoardScript.CallTheater();
			});
		} else if ((int)toolID == -1) {
			// The coins were already emitted in burst, so nothing flies here.
			return;
		} else if ((int)toolID == -2) {
			GameObject flyToObject = FlyObject.transform.Find ("Icon").gameObject;
			Vector3 path = new Vector3 (
				               flyToObject.transform.position.x,
				               flyToObject.transform.position.y + 2,
				               flyToObject.transform.position.z);
			LeanTween.move (FlyObject, path, 0.6f).setDelay (0.05f).setEase (LeanTweenType.easeInQuad);
			LeanTween.scale (FlyObject, new Vector3 (2f, 2f, 2f), 0.4f).setDelay (0.5f).setOnComplete (delegate() {
				FlyObject.SetActive (false);
				PopUpBoardScript.KillToolsDrop();
				isOnScreenNow = false;
				Camera.main.GetComponent <BattleManager>().TriggerAutoTap(0.5d);
			});
		}
		else
		{
			GameObject flyToObject = FlyObject.transform.Find ("Icon").gameObject;
			// toolID must be a valid TargetObject index, because every value other than 6, -1 and
			// -2 reaches this branch.
			GameObject toWhere = TargetObject [(int)toolID];
			Vector3 midPoint = new Vector3 (
				flyToObject.transform.position.x + (toWhere.transform.position.x - flyToObject.transform.position.x)*0.4f,
				2.0f * flyToObject.transform.position.y + 1,
				2.0f * flyToObject.transform.position.z);
			Vector3 midPointMin = new Vector3 (
				                      flyToObject.transform.position.x + (toWhere.transform.position.x - flyToObject.transform.position.x)*0.4f,
				                      2.0f * flyToObject.transform.position.y - 0.5f,
				                      2.0f * flyToObject.transform.position.z);
			Vector3 afterPoint = new Vector3 (
				                     toWhere.transform.position.x + toWhere.transform.position.x * -1.1f * UnityEngine.Random.Range (0.0f, 0.2f),
				                     toWhere.transform.position.y * UnityEngine.Random.Range (0.95f, 1.05f),
				                     toWhere.transform.position.z);

			Vector3[] path = new [] {
				flyToObject.transform.position,
				midPointMin,
				midPoint,
				toWhere.transform.position
			};

			// On arrival, CallTargetEffect gives the target's ToolsUserScript one new item.
			LeanTween.move (FlyObject, path, 0.9f).setDelay (0.05f).setEase (LeanTweenType.easeInQuad).setOnComplete (delegate() {
				FlyObject.SetActive (false);
				CallTargetEffect();
				PopUpBoardScript.KillToolsDrop();
				SoundFXManager.GetInstance ().PlayCollectStar ();
				isOnScreenNow = false;
			});
			// During the flight the icon shrinks to half size and fades to 0.2 alpha.
			ScaleBox ();
		}
	}

	public bool IsOnScreenNow () {
		return isOnScreenNow;
	}

	void ScaleBox () {
		LeanTween.scale (FlyObject.transform.Find ("Icon").GetComponent <RectTransform>(), new Vector3 (0.5f,0.5f,1f),0.8f).setDelay(0.05f).setEase(LeanTweenType.easeInCubic);
		LeanTween.alpha (FlyObject.transform.Find ("Icon").GetComponent <RectTransform>(), 0.2f,0.8f).setDelay(0.23f).setEase(LeanTweenType.easeInCubic);
	}

	void CallTargetEffect () {
		TargetObject[(int)toolID].GetComponent<ToolsUserScript>().GetNew(1);
	}

	public void OnTouchDown () {
		// Cancelling the 12 s removal keeps a tapped drop from also being shrunk away. Disabling
		// the button blocks a second tap.
		CancelInvoke ("RunDisappear");
		Icon_Btn.interactable = false;
		burst ();
	}

	void setflyIcon () {
		GameObject iconObject = FlyObject.transform.Find ("Icon").gameObject;
		GameObject iconObjectReal = FlyObject.transform.Find ("Icon").Find ("Icon_real").gameObject;
		SpriteChooser[] icons = iconObject.GetComponents<SpriteChooser> ();
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		UserSetting userSettings = new UserSetting ();
		int theID = 0;
		int lastID = 0;
		// A coin box shows no tool icon.
		if ((int)toolID == -1)
			return;
		if ((int)toolID == -2) 
		{
			// Auto-tap uses sprite 1 of the SpriteChooser whose ID is 6.
			foreach (SpriteChooser s in icons)
			{
				if (s.ID == 6)
				{
					iconObjectReal.GetComponent<Image> ().sprite = s.GetSprite (1);
					break;
				}
			}
			return;
		}
		// toolID 0 to 5 map to user-setting keys 700, 701, 702, 705, 703 and 704. A missing key,
		// or any other ID, keeps the empty UserSetting created above.
		switch ((int)toolID)
		{
		case 0:
			if (profile.getUserSettingMap ().ContainsKey (700))
			{
				userSettings = profile.getUserSettingMap () [700];
				theID = 700;
			}
			break;
		case 1:
			if (profile.getUserSettingMap ().ContainsKey (701))
			{
				userSettings = profile.getUserSettingMap () [701];
				theID = 701;
			}
			break;
		case 2:
			if (profile.getUserSettingMap ().ContainsKey (702))
			{
				userSettings = profile.getUserSettingMap () [702];
				theID = 702;
			}
			break;
		case 3:
			if (profile.getUserSettingMap ().ContainsKey (705))
			{
				userSettings = profile.getUserSettingMap () [705];
				theID = 705;
			}
			break;
		case 4:
			if (profile.getUserSettingMap ().ContainsKey (703))
			{
				userSettings = profile.getUserSettingMap () [703];
				theID = 703;
			}
			break;
		case 5:
			if (profile.getUserSettingMap ().ContainsKey (704))
			{
				userSettings = profile.getUserSettingMap () [704];
				theID = 704;
			}
			break;
		}

		foreach (SpriteChooser s in icons)
		{
			if (s.ID == (int)toolID)
			{
				// The sprite index is OnScreenBomb's key for the setting's item id and value,
				// minus one, so key 1 selects sprite 0.
				int refNumber = OnScreenBomb.GetKeyOfItem (userSettings.getItemId (), (int)(double)(userSettings.getItemValue ())) - 1;
				iconObjectReal.GetComponent <Image>().sprite = s.GetSprite (refNumber);
				break;
			}
		}
	}
}

/*
 * Two popup behaviours. NoticeBoxScript shows a titled message with a confirm button and an
 * optional cancel button. It stores the delegate to run for each button and closes itself through
 * PopUpBoardScript after that delegate runs. OfflineRewardBoxScript shows an offline money amount.
 * On exit it clears the counting pause and resumes the enemy HP bar countdown, then closes and
 * animates.
 */
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;
using UnityEngine.UI;

public class NoticeBoxScript : MonoBehaviour
{
	public Text Topic;
	public Text Content;
	public Text confirm_txt;
	public Text ItemValue;
	public Image diamondIcon;
	public Image coinIcon;
	public Image elementBoxIcon;
	
	public GameObject confirm_Btn;
	public GameObject cancel_Btn;
	
	/// <summary>
	/// Confirm and Cancel run these delegates; either may be null, in which case the button only
	/// closes the box.
	/// </summary>
	private DispatchCallback callback;
	private DispatchCallback cancelCallback;
	
	public delegate void DispatchCallback();
	
	void Awake(){
	}
	
	/// <summary>
	/// Each two-button overload calls the one-button Setup first, which hides cancel and centres
	/// confirm. It then re-enables cancel and spreads the buttons to x = 140 and -140.
	/// </summary>
	public void Setup (string _topic, string _content, DispatchCallback _YesDc, DispatchCallback _NoDc) {
		Setup(_topic, _content, _YesDc);
		cancelCallback = _NoDc;
		confirm_Btn.SetActive(true);
		cancel_Btn.SetActive(true);
		confirm_Btn.GetComponent<RectTransform>().localPosition = new Vector3(140, confirm_Btn.GetComponent<RectTransform>().localPosition.y, 0);
		// Cancel takes confirm's y, so both buttons share one row.
		cancel_Btn.GetComponent<RectTransform>().localPosition = new Vector3(-140, confirm_Btn.GetComponent<RectTransform>().localPosition.y, 0);
	}
	
	public void Setup (string _topic, string _content, DispatchCallback _YesDc, string _YesBtnTxt, DispatchCallback _NoDc, string _NoBtnTxt) {
		Setup(_topic, _content, _YesDc);
		cancelCallback = _NoDc;
		confirm_Btn.SetActive(true);
		cancel_Btn.SetActive(true);
		confirm_Btn.GetComponent<RectTransform>().localPosition = new Vector3(140, confirm_Btn.GetComponent<RectTransform>().localPosition.y, 0);
		cancel_Btn.GetComponent<RectTransform>().localPosition = new Vector3(-140, confirm_Btn.GetComponent<RectTransform>().localPosition.y, 0);
		// The button labels are written 0.1 seconds later through StaticHelper.DispatchAfter, so
		// any label text set before then is overwritten.
		StaticHelper.DispatchAfter(this, delegate() {
			confirm_Btn.transform.Find("Text").GetComponent<Text>().text = _YesBtnTxt;
			cancel_Btn.transform.Find("Text").GetComponent<Text>().text = _NoBtnTxt;
		}, 0.1f);
	}
	
	public void SetupForAds (string _topic, string _content, string prizeString, int prizeId, DispatchCallback _YesDc, DispatchCallback _NoDc) {
		Setup(_topic, _content, _YesDc);
		cancelCallback = _NoDc;
		confirm_Btn.SetActive(true);
		cancel_Btn.SetActive(true);
		confirm_Btn.GetComponent<RectTransform>().localPosition = new Vector3(140, confirm_Btn.GetComponent<RectTransform>().localPosition.y, 0);
		cancel_Btn.GetComponent<RectTransform>().localPosition = new Vector3(-140, confirm_Btn.GetComponent<RectTransform>().localPosition.y, 0);
		// All prize icons are hidden first. prizeId 1 then shows the coin, 2 the diamond and 3 the
		// element box; any other value leaves none visible.
		HideAllIcon ();
		ItemValue.text = prizeString;
		if (prizeId == 1) {
			coinIcon.gameObject.SetActive (true);
		} else if (prizeId == 2) {
			diamondIcon.gameObject.SetActive (true);
		} else if (prizeId == 3) {
			elementBoxIcon.gameObject.SetActive (true);
		}
	}
	
	public void Setup (string _topic, string _content, DispatchCallback _dc) {
		Topic.text = _topic;
		Content.text = _content;	
		callback = _dc;
		cancel_Btn.SetActive(false);
		confirm_Btn.GetComponent<RectTransform>().localPosition = new Vector3(0, confirm_Btn.GetComponent<RectTransform>().localPosition.y, 0);
	}
	
	public void Setup (string _topic, string _content, DispatchCallback _dc, string _btnTxt) {
		Topic.text = _topic;
		Content.text = _content;	
		callback = _dc;
		cancel_Btn.SetActive(false);
		confirm_Btn.GetComponent<RectTransform>().localPosition = new Vector3(0, confirm_Btn.GetComponent<RectTransform>().localPosition.y, 0);
		StaticHelper.DispatchAfter(this, delegate() {
			confirm_Btn.transform.Find("Text").GetComponent<Text>().text = _btnTxt;
		}, 0.1f);
	}
	
	/// <summary>
	/// The callback runs before KillNoticeBox, so the box still exists while the callback runs.
	/// </summary>
	public void Confirm(){
		if (callback != null) {
			callback();
		}
		PopUpBoardScript.KillNoticeBox();
		SoundFXManager.GetInstance().PlayCollectItemOrMenu ();
	}
	public void Cancel(){
		if (cancelCallback != null) {
			cancelCallback();
		}
		PopUpBoardScript.KillNoticeBox();
		SoundFXManager.GetInstance().PlayCancelButton ();
	}
	
	private void HideAllIcon(){
		// Each icon is null-checked, so a box without that icon assigned skips it instead of
		// throwing.
		if (diamondIcon != null) {
			diamondIcon.gameObject.SetActive (false);
		}
		if (coinIcon != null) {
			coinIcon.gameObject.SetActive (false);
		}
		if (elementBoxIcon != null) {
			elementBoxIcon.gameObject.SetActive (false);
		}
	}
}

public class OfflineRewardBoxScript : MonoBehaviour
{
	public Text money_amount;
	public GameObject mainCanvas;
	public Image backsceen;
	
	/// <summary>
	/// Also points the canvas at the object named Camera under this object's parent, so the box
	/// must sit beside such a child.
	/// </summary>
	public void Setup(ObscuredDouble _d){
		money_amount.text = FormatUtils.FormatCostNoSign(_d);
		gameObject.GetComponent<Canvas> ().worldCamera = transform.parent.Find ("Camera").GetComponent<Camera>();
	}
	
	public void Exit(){
		SoundFXManager.GetInstance ().PlaySwitchPage ();
		// Clears PauseForCounting and resumes the main enemy HP bar countdown before the box is
		// removed.
		OfflineRewardScript.PauseForCounting = false;
		BattleManager.GetInstance ().GetMainEnemyHPBar ().ResumeCountDown ();
		PopUpBoardScript.KillOfflineRewardBox (mainCanvas);
		LeanTween.alpha (backsceen.GetComponent<RectTransform>(), 0, 0.4f);
		// Any running tween on the OfflineRewardScript object is cancelled first, so the punch
		// scale starts fresh after its 0.3 second delay.
		LeanTween.cancel(OfflineRewardScript.GetInstance().gameObject);
		LeanTween.scale (OfflineRewardScript.GetInstance().gameObject, new Vector3(1.2f, 1.2f, 1.2f), 1f).setEase(LeanTweenType.punch).setDelay(0.3f);
	}
}

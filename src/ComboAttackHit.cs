/*
 * Shows a combo counter that slides in on the first hit, counts each further hit, and slides out
 * 2.5 s after the last hit with a ring effect and a flash. TriggerComeOut is called for each hit
 * and FadeInNextCounter does the counting. Update measures idle time and calls FadeOutCounter,
 * which records the best combo and resets the count. The counter label is cloned once and reused
 * across combos.
 */
using UnityEngine;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;

public class ComboAttackHit : MonoBehaviour {
	
	public GameObject movingPart;
	public GameObject comboLogo;
	public GameObject counterLabel;
	private GameObject counterLabelClone;
	private ReuseFadingTextMeshPro counterLabelFRTMP;
	private TextMeshPro counterLabelTMP;

	public GameObject ringPERef;

	/// <summary>
	/// Highest count reached before a reset, read through getMaxCounter.
	/// </summary>
	private float MaxComboThisGame = 0;

	private float counter = 0;
	/// <summary>
	/// Seconds since the last hit; reset on each hit and on fade-out.
	/// </summary>
	private float leavingCounter = 0;

	private bool ifActivate = false;

	private Vector3 originalPosition;



	void OnDestroy () {
		movingPart = null;
		comboLogo = null;
		counterLabel = null;
		counterLabelClone = null;
		ringPERef = null;
	}
	
	// Update is called once per frame
	void Update () {
		if (ifActivate) {
			leavingCounter += Time.deltaTime;
			if (leavingCounter >= 2.5f) {
				FadeOutCounter ();
			}
		}
	}

	public void TriggerComeOut () {
		if (ifActivate == false) {
			ifActivate = true;
			// Only the first hit of a combo slides the panel in to local x 0.
			iTween.MoveTo (movingPart, iTween.Hash ("x", 0, "time", 0.5f, "islocal", true));
			FadeInNextCounter ();
		} else {
			FadeInNextCounter ();
		}
	}

	public void FadeInNextCounter () {
		counter ++;
		leavingCounter = 0f;
		// The label is set up only once. After that the counter goes up, and its text and colour
		// are refreshed on every hit.
		if (counterLabelClone == null) {
			counterLabelClone = GameObject.Instantiate (counterLabel) as GameObject;
			originalPosition = counterLabelClone.transform.position;
			counterLabelFRTMP = counterLabelClone.AddComponent<ReuseFadingTextMeshPro> ();
			counterLabelTMP = counterLabelClone.AddComponent<TextMeshPro> ();
			counterLabelFRTMP.delay = 0f;
			counterLabelFRTMP.cycle = 0.4f;
			counterLabelFRTMP.StopFlash ();
			counterLabelClone.transform.position = originalPosition;
			counterLabelClone.transform.localScale = new Vector3 (1.2f, 1.2f, 1);
			counterLabelTMP.text =  ""  + counter; 
			counterLabelClone.transform.parent = this.gameObject.transform;	
			counterLabelTMP.faceColor = new Color32 (255, 255, 255, 255);
			counterLabelTMP.outlineColor = new Color32 (0, 0, 0, 255);
			// When the clone is first made, it shrinks from 1.2 to 0.8 and moves to x -1.6 over
			// 0.4 s.
			iTween.ScaleTo (counterLabelClone, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.4f));
			iTween.MoveTo (counterLabelClone, iTween.Hash ("x", -1.6f, "time", 0.4f));
		}
		counterLabelFRTMP.StopFlash ();
		counterLabelTMP.text =  ""  + counter;
		counterLabelTMP.faceColor = new Color32 (255, 255, 255, 255);
		counterLabelTMP.outlineColor = new Color32 (0, 0, 0, 255);
	}

	public int getMaxCounter () {
		// Truncated from the float, so 12.0 becomes 12; a combo still running is not included.
		return (int)MaxComboThisGame;
	}

	void FadeOutCounter () {
		if (ifActivate) {
            ifActivate = false;
            leavingCounter = 0f;
            // Ring burst at the logo, destroyed after 1 s.
            GameObject go = GameObject.Instantiate(ringPERef) as GameObject;
            go.transform.position = comboLogo.transform.position;

            StaticHelper.ReSortingOrderParticle(go, 200);
            go.GetComponent<ParticleSystem>().Play();
            GameObject.Destroy(go, 1f);
            StaticHelper.createFlashSprite(comboLogo, 0.5f);

            iTween.MoveTo(movingPart, iTween.Hash("x", -5f, "time", 0.5f, "islocal", true));
            // The best combo is updated before the counter is cleared, so a combo counts once it
            // has ended.
            if (MaxComboThisGame < counter) {
                MaxComboThisGame = counter;
            }
            counter = 0f;
            // The label stays and flashes; the next hit stops the flash and shows the new count.
            if (counterLabelClone != null) {
                counterLabelFRTMP.StartFlash();
            }
        }
    }
}

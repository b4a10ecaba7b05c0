/*
 * Manages a horizontal row of timed effect boxes cloned from a prefab and keeps the filled boxes
 * packed to the left. StartSpecialEffect reuses the first box with the same effect type or the
 * first empty one (type 0), and otherwise creates a new box. When a box's countdown ends, it calls
 * StopEffect, which shifts later boxes one slot left. After each change,
 * RefreshMainEffectFromStatus recomputes the static multipliers. GetInstance returns null until
 * Awake has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class SpecialEffectTag : MonoBehaviour
{
	public GameObject effectObject;

	/// <summary>
	/// Keyed by box index 0 to boxCount-1, which is also the on-screen order; the loops assume the
	/// keys are contiguous.
	/// </summary>
	Dictionary<int, SpecialEffectTag_object> currentEffectMap = new Dictionary<int, SpecialEffectTag_object>();

	/// <summary>
	/// The name of the effect.
	/// </summary>
	string nameOfEffect;
	/// <summary>
	/// The time to count.
	/// </summary>
	ObscuredDouble timeToCount;
	/// <summary>
	/// The type of the special.
	/// </summary>
	int specialType;
	/// <summary>
	/// The special effect value.
	/// </summary>
	ObscuredDouble specialEffectValue;
	/// <summary>
	/// The is counting.
	/// </summary>
	bool isCounting;

	/// <summary>
	/// Number of boxes created so far; it never decreases, because emptied boxes are kept for
	/// reuse.
	/// </summary>
	int boxCount = 0;

	int TESTCOUNT = 1;
	static SpecialEffectTag instance = null;
	
	/* Tap Damage Parameter */
	public static ObscuredDouble tapDamage_Effect = 1;

	/// <summary>
	/// RefreshMainEffectFromStatus always resets this to 1.
	/// </summary>
	public static ObscuredDouble totalHeroAttack = 1;

	public static SpecialEffectTag GetInstance ()
	{
		return instance;
	}

	public Dictionary<int,SpecialEffectTag_object> GetEffectMap()
	{
		return currentEffectMap;
	}

	/// <summary>
	/// Scans every box; an emptied box has type 0 and time 0, so it never matches.
	/// </summary>
	public bool CheckIfHasEffect(int effectId)
	{
		foreach (SpecialEffectTag_object obj in currentEffectMap.Values)
		{
			if (obj.getEffectType() == effectId && obj.getTimeToCount() > (double)0)
			{
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		instance = this;
	}
	
	/// <summary>
	/// Creates the new box.
	/// </summary>
	/// <param name="boxIndex">Box index.</param>
	void createNewBox (int boxIndex)
	{
		GameObject tempObj = GameObject.Instantiate (effectObject) as GameObject;
		tempObj.GetComponent<SpecialEffectTag_object> ().setObjID (boxIndex);
		tempObj.GetComponent<SpecialEffectTag_object> ().NoEffect ();
		tempObj.transform.parent = gameObject.transform.FindChild ("TabBG");
		// Boxes are 160 units apart starting at -270, so index 2 sits at x = 50.
		tempObj.GetComponent<RectTransform> ().localPosition = new Vector3 (-270+(160*boxIndex), 0, 0);
		tempObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
		
		currentEffectMap.Add (boxIndex, tempObj.GetComponent<SpecialEffectTag_object> ());
	}

	public void test ()
	{
		Debug.Log ("test here ");
		System.Random rnd = new System.Random ();
		StartSpecialEffect ("test" + TESTCOUNT, rnd.Next (15, 40), rnd.Next (4) + 1, TESTCOUNT * 1000);
		TESTCOUNT++;
		getCurrentEffectWithValue ();

		// Reschedules itself, so once called it keeps adding an effect every 10 seconds.
		Invoke ("test", 10);
	}

	/// <summary>
	/// Starts the special effect.
	/// 1. Speed Up
	/// 2. Golds Up
	/// 3. Tap Damage Up
	/// </summary>
	/// <param name="_timeToCount">The time to count.</param>
	/// <param name="_specialType">The type of the special.</param>
	public void StartSpecialEffect (string _nameOfEffect, ObscuredDouble _timeToCount, int _specialType, ObscuredDouble _specialEffectValue)
	{
		// Slides the panel into view; StopEffect slides it out to -1000 when slot 0 is cleared.
		LeanTween.move (gameObject.GetComponent<RectTransform> (), new Vector2 (0, 0), 0.4f).setEase (LeanTweenType.easeInOutSine);
		int index = -1;
		for (int i = 0; i < boxCount; i++) {
			currentEffectMap [i].gameObject.SetActive (true);
			// Because StopEffect keeps filled boxes packed left, the first empty box marks the end
			// of the filled run. Reusing a same-type box adds the new duration to its remaining
			// time, since the box's StartSpecialEffect sums them.
			if (currentEffectMap [i].getEffectType () == _specialType || currentEffectMap [i].getEffectType () == 0) {
				index = i;
				break;
			}
		}

		// No match or free slot, so the row grows by one box at the right end.
		if (index == -1) {

			boxCount++;
			index = boxCount - 1;
			createNewBox (index);
		}

		currentEffectMap [index].StartSpecialEffect (_nameOfEffect, _timeToCount, _specialType, _specialEffectValue);
		RefreshMainEffectFromStatus ();
	}

	public void StopEffect (int _objID)
	{
		// Each later effect, with its remaining time, is copied one slot left, and the last filled
		// box is cleared. For example, with boxes A, B, C, stopping 0 gives B, C, empty. Copying
		// the time is exact because NoEffect zeroes it before the additive start.
		for (var i = _objID; i < boxCount; ++i) {
			if (i == boxCount - 1) {
				currentEffectMap [i].NoEffect ();

				// Slot 0 empty means no effects remain, so the panel is hidden.
				if (i == 0) {
					LeanTween.move (gameObject.GetComponent<RectTransform> (), new Vector2 (-1000, 0), 0.4f).setEase (LeanTweenType.easeInOutSine);
				}
			}
			else {
				if (currentEffectMap [(i + 1)].GetComponent<SpecialEffectTag_object> ().getEffectType () == 0) {
					currentEffectMap [i].NoEffect ();
					if (i == 0) {
						LeanTween.move (gameObject.GetComponent<RectTransform> (), new Vector2 (-1000, 0), 0.4f).setEase (LeanTweenType.easeInOutSine);
					}

					break;
				} else {
					currentEffectMap [i].NoEffect ();
					currentEffectMap [i].StartSpecialEffect (currentEffectMap [(i + 1)].GetComponent<SpecialEffectTag_object> ().getNameOfEffect (),
					                                         currentEffectMap [(i + 1)].GetComponent<SpecialEffectTag_object> ().getTimeToCount (),
					                                         currentEffectMap [(i + 1)].GetComponent<SpecialEffectTag_object> ().getEffectType (),
					                                         currentEffectMap [(i + 1)].GetComponent<SpecialEffectTag_object> ().getSpecialEffectValue ());
				}
			}
		}

		RefreshMainEffectFromStatus ();
	}

	public Dictionary<int, ObscuredDouble> getCurrentEffectWithValue ()
	{
		Dictionary<int, ObscuredDouble> tempMap = new Dictionary<int, ObscuredDouble> ();

		for (int i = 0; i < boxCount; i++) {

			if (!currentEffectMap [i].gameObject.activeInHierarchy)
				break;

			// Keyed by effect type, so a later box of the same type would overwrite the earlier
			// value.
			tempMap [currentEffectMap [i].getEffectType ()] = currentEffectMap [i].getSpecialEffectValue ();
		}

		return tempMap;
	}

	public void RefreshMainEffectFromStatus ()
	{
		double tempCalculate = 1;
		for (int i = 0; i < boxCount; i++) {
			
			if (!currentEffectMap [i].gameObject.activeInHierarchy)
				break;

			// Only type 3 contributes, as a percentage: values 50 and 25 give 1 + 0.5 + 0.25 =
			// 1.75.
			if (currentEffectMap [i].getEffectType () == 3) {
				tempCalculate += currentEffectMap [i].getSpecialEffectValue () / (double)100;
			}
		}
		// Clamped so the multiplier never falls below 1.
		tapDamage_Effect = Math.Max (1, tempCalculate);
		tempCalculate = 1;
		totalHeroAttack = Math.Max (1, tempCalculate);
	}

}

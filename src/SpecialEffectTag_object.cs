using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;

public class SpecialEffectTag_object : MonoBehaviour
{
	public GameObject effectIcon_obj;
	public Image effectIcon;
	public Text countDownTimeText;
	public GameObject specialEffectTag;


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

	int objID;

	public void setObjID (int _objID)
	{
		objID = _objID;
	}

	public string getNameOfEffect ()
	{
		return nameOfEffect;
	}

	public ObscuredDouble getTimeToCount ()
	{
		return timeToCount;
	}

	public int getEffectType ()
	{
		return specialType;
	}

	public ObscuredDouble getSpecialEffectValue ()
	{
		return specialEffectValue;
	}

	public void NoEffect ()
	{
		isCounting = false;
		nameOfEffect = string.Empty;
		timeToCount = 0;
		specialType = 0;
		specialEffectValue = 0;

		countDownTimeText.text = string.Empty;

		effectIcon.sprite = null;
		effectIcon_obj.SetActive (false);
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
		isCounting = false;
		nameOfEffect = _nameOfEffect;
		// The new duration adds to what remains, so a 20 s boost on a box with 10 s left shows 30
		// s.
		timeToCount = timeToCount + _timeToCount;
		specialType = _specialType;
		specialEffectValue = _specialEffectValue;

		effectIcon_obj.SetActive (true);

		countDownTimeText.text = FormatUtils.FormatTimeInSSss (timeToCount);
		// Types start at 1 and sprite indices at 0, so type 3 uses sprite 2.
		effectIcon.sprite = specialEffectTag.GetComponent<SpriteChooser> ().GetSprite (_specialType - 1);

		isCounting = true;
	}

	void Update ()
	{
		if (timeToCount > 0 && isCounting) {
			timeToCount -= Time.deltaTime;

			// When time runs out, the fields are reset before StopEffect, which then shifts later
			// boxes into this slot.
			if (timeToCount <= 0) {
				if (specialType == 11) {
					HeroHelperManager.GetInstance ().ResumeSpeedAllHero ();
				}
				isCounting = false;
				timeToCount = 0;
				specialType = 0;
				specialEffectValue = 0;
				specialEffectTag.GetComponent<SpecialEffectTag> ().StopEffect (objID);
			}

			// The text format depends on time left: over 3600 s it shows hours and minutes, over
			// 240 s minutes, otherwise seconds.
			if(timeToCount>3600){
				countDownTimeText.text = FormatUtils.TimeInMinHour (timeToCount);
			}else if(timeToCount>240){
				countDownTimeText.text = FormatUtils.TimeInMin (timeToCount);
			}
			else { 
				countDownTimeText.text = FormatUtils.FormatTimeInSSss (timeToCount);
			}
		}
	}
}

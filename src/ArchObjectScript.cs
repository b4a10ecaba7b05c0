/*
 * A scroller cell that shows one tier of an achievement. Setup stores the row index, the tier and
 * the controller, caches every tier of the same type, fills the text slots and lights the stars.
 * Progress is the profile's user setting keyed by the achievement type, compared with the tier's
 * finish condition. A finish condition of "-1" switches the cell to a finished display. GetGift
 * pays the diamond gift, replaces the profile's current tier with the one whose open condition
 * equals this tier's finish condition, then reruns Setup on it and saves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using ThirdParty.Json.LitJson;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Xml.Serialization;


using BuildSettings;
using AssemblyCSharp;
using DataObject;
using Soomla.Purchasing;
using Soomla.Store;

using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class ArchObjectScript : EnhancedScrollerCellView
{

	public Image SkillIcon;
	public TextInputter TI;

	/// <summary>
	/// Up to ten star objects. starLighter shows one fewer star than there are tiers of this type
	/// and hides the rest.
	/// </summary>
	public GameObject[] Star = new GameObject[10];
	public Button LvUpBtn;

	public GameObject AnimateFx;

	private ArchControllerScript ACS;
	public smallIconSprite sis;
	/// <summary>
	/// Every tier of this achievement type as returned by the database. It is reloaded on each
	/// Setup and read by calProgress.
	/// </summary>
	public Dictionary<int,GameAchievement> casheAch;
	public GameAchievement casheGA;

	/// <summary>
	/// Row index given by the scroller, kept so that Refresh and GetGift can call Setup again with
	/// it.
	/// </summary>
	private int dic_Id;

	/// <summary>
	/// casheGA must be assigned before dataInput and starLighter run, because starLighter and
	/// lightBtn read the field rather than the argument.
	/// </summary>
	public void Setup(int i,GameAchievement _ga,ArchControllerScript _acs)
	{
		this.dic_Id = i;
		this.casheAch = AchievementDatabase.getInstatnce().getAchieveTableByType (_ga.getGameAchievementType());
		this.ACS = _acs;
		casheGA = _ga;
		dataInput (casheGA);
		starLighter ();
	}

	private void dataInput(GameAchievement _ga)
	{
		//because prefab is set, item appear center we need to set it to local
		Vector3 oribuf = this.gameObject.GetComponent<RectTransform>().anchoredPosition3D;
		this.gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(oribuf.x, oribuf.y, 0);

		GameProfile _gp=StaticDataManager.getInstance().GetGameProfile();

		// The kind sits in the thousands of the id. For example, id 3005 gives 3005/1000f = 3.005,
		// which truncates to 3 and indexes both the icon and the name text.
		int realID = (int)((_ga.getGameAchievementId())/1000f);

		this.SkillIcon.sprite = sis.GetSprite (realID);


		string val="";
		// The finish condition is parsed as a double and formatted into the <VALUE> token of the
		// name. Double.Parse throws on text that is not numeric.
		val = GameText.getInstance().Achievement_Name[realID].Replace("<VALUE>", FormatUtils.FormatCostNoSign(Double.Parse(_ga.getGameAchievementFinishCondition())));
		this.TI.PutText (0, val);		


		// With a stored value the slot reads current/target. For example, a value of 40 and a
		// condition of "100" show as 40/100 after formatting.
		if(_gp.getUserSettingMap().ContainsKey(_ga.getGameAchievementType()) == true)
		{
			val = FormatUtils.FormatCostNoSign ((double)_gp.getUserSettingMap () [_ga.getGameAchievementType ()].getItemValue ()).ToString() + "/" + FormatUtils.FormatCostNoSign(Double.Parse(_ga.getGameAchievementFinishCondition()));
		}
		else
		{
			// Without a stored value, the raw condition string follows "0/" unformatted.
			val = "0/" + _ga.getGameAchievementFinishCondition ();
		}

		this.TI.PutText (1, val);



		this.TI.PutText (2, _ga.getGameAchievementGift());
		this.TI.PutText (3, GameText.getInstance().langMap[125008]);

		this.TI.PutText (4, string.Empty);



		// lightBtn runs before the finish check so that finishMode can override the button state
		// afterwards.
		this.lightBtn ();

		foundFinMode = false;
		// foundFinMode also makes GetGift return at once.
		if (_ga.getGameAchievementFinishCondition () == "-1") {
			foundFinMode = true;
			finishMode (realID);
		}
	}

	/// <summary>
	/// Overwrites the slots that dataInput filled with dashes and the finished text, and disables
	/// the button. Slot 4 stays empty.
	/// </summary>
	private void finishMode(int realID)
	{
		string val="";
		val = GameText.getInstance().Achievement_Name[realID].Replace("<VALUE>", "-");
		this.TI.PutText (0, val);		
		this.TI.PutText (1, GameText.getInstance().Ach_Finish);
		this.TI.PutText (2, "-");
		this.TI.PutText (3, GameText.getInstance().Ach_Finish);
		this.LvUpBtn.interactable = false;
	}


	/// <summary>
	/// Counts the tiers whose finish condition the current tier's open condition reaches, skipping
	/// "-1". For example, with finish values 10, 50, 100 and -1 and an open condition of 50,
	/// progress is 2. The four tiers show three stars, and the first two are bright.
	/// </summary>
	private void starLighter()
	{
		Dictionary<int,GameAchievement> _sec = AchievementDatabase.getInstatnce().getAchieveTableByType(casheGA.getGameAchievementType());
		int _progress = 0;

		foreach(KeyValuePair<int,GameAchievement> child in _sec)
		{
	        if( Convert.ToDouble(child.Value.getGameAchievementFinishCondition()) != -1 && Convert.ToDouble(casheGA.getGameAchievementOpenCondition ()) >= Convert.ToDouble(child.Value.getGameAchievementFinishCondition())){
				_progress++;
			}
		}
		for(int i=0;i<this.Star.Length;i++)
		{
			// Only Count - 1 stars are active, so a type with a single tier shows none.
			if ((i)>=_sec.Count-1) {
				this.Star [i].SetActive (false);
			} else {
				this.Star [i].SetActive (true);
				if (_progress > i) {
					this.Star [i].GetComponent<Image> ().color = new Color (1, 1, 1);
				} else {
					this.Star [i].GetComponent<Image> ().color = new Color (0.2f, 0.2f, 0.2f);
				}
			}
		}
	}

	/// <summary>
	/// The button is enabled only when the stored value for this type reaches the parsed finish
	/// condition. A missing entry leaves it disabled.
	/// </summary>
	private void lightBtn()
	{
		GameProfile _gp=StaticDataManager.getInstance().GetGameProfile();
		GameAchievement _ga=casheGA;
		ObscuredDouble target=(ObscuredDouble)Double.Parse(_ga.getGameAchievementFinishCondition());
		if(_gp.getUserSettingMap().ContainsKey(_ga.getGameAchievementType()) == true)
		{
			UserSetting _us=_gp.getUserSettingMap()[casheGA.getGameAchievementType()];
			if(_us.getItemValue()>=target)
			{
				this.LvUpBtn.interactable = true;
			}else{
				this.LvUpBtn.interactable = false;
			}
		}
		else
		{
			this.LvUpBtn.interactable = false;
		}
	}

	/// <summary>
	/// Returns the offset of this tier's id from the smallest cached id. For example, ids 3001 to
	/// 3004 with the current tier at 3003 give 2.
	/// </summary>
	private int calProgress()
	{
		int progress = 0;

		int min = 9999999;
		foreach (KeyValuePair<int,GameAchievement> pair in casheAch) {
			if (min > pair.Value.getGameAchievementId ()) {
				min = pair.Value.getGameAchievementId ();
			}
		}

		progress = casheGA.getGameAchievementId () - min;

		return progress;
	}

	public void Refresh()
	{
		GameProfile _gp=StaticDataManager.getInstance().GetGameProfile();
		Setup (this.dic_Id, casheGA, ACS);
	}

	/// <summary>
	/// Cells showing any other achievement type ignore the call. Only matching cells rebuild.
	/// </summary>
	public void RefreshByType(int _type)
	{
		if (casheGA.getGameAchievementType () != _type) {
			return;
		}


		GameProfile _gp=StaticDataManager.getInstance().GetGameProfile();
		Setup (this.dic_Id, casheGA, ACS);
	}

	bool foundFinMode = false;

	/// <summary>
	/// Set once a claim passes both checks and cleared 0.8 seconds later, so taps within that
	/// window are ignored.
	/// </summary>
	bool isPressLock = false;
	public void GetGift()
	{

		if (foundFinMode) {
			return;
		}


		if (isPressLock == true) {
			return;
		}

		GameProfile _gp=StaticDataManager.getInstance().GetGameProfile();
		GameAchievement _ga=casheGA;
		// Repeats lightBtn's check. If the target is not reached or no value is stored, it returns
		// without setting the lock.
		ObscuredDouble target=(ObscuredDouble)(Double.Parse(_ga.getGameAchievementFinishCondition()));
		if(_gp.getUserSettingMap().ContainsKey(_ga.getGameAchievementType()) == true)
		{
			UserSetting _us=_gp.getUserSettingMap()[casheGA.getGameAchievementType()];
			if(_us.getItemValue()<target)
			{
				return;
			}
		}
		else
		{
			return;
		}

		if(_gp.getUserSettingMap().ContainsKey(_ga.getGameAchievementType()) == true)
		{
			//diamond money
			AssemblyCSharp.DiamondEmitterManager2D DiamondEmitter2D = GameObject.Find("DiamondEmitter2D").GetComponent<AssemblyCSharp.DiamondEmitterManager2D>();
			Vector3 SourcePos = this.SkillIcon.transform.position;
			// Diamonds fly from the icon's position. The gift string must convert to Int32 or
			// Convert throws.
			DiamondEmitter2D.EmitNoRandom(1, SourcePos, Convert.ToInt32(_ga.getGameAchievementGift()), false);

			// The next tier is the one whose open condition equals this tier's finish condition.
			// If none matches, the achievement map stays unchanged but the reward, effects and
			// save still run.
			foreach(KeyValuePair<int,GameAchievement> pair in AchievementDatabase.getInstatnce().getAchieveTableByType(_ga.getGameAchievementType()))
			{
				if( Convert.ToDouble(_ga.getGameAchievementFinishCondition()) == Convert.ToDouble(pair.Value.getGameAchievementOpenCondition()))
				{
					// Remove comes before Add because Dictionary.Add throws on an existing key.
					_gp.getUserAchievementMap().Remove(_ga.getGameAchievementType());
					_gp.getUserAchievementMap().Add(_ga.getGameAchievementType(),pair.Value);

					StaticDataManager.getInstance().UpdateGameProfile(_gp);
					this.Setup (this.dic_Id, pair.Value, ACS);
					ACS.BigChecking ();
					break;
				}
			}

			//play sound and Fx here
			this.playFx();



			MissionBoard.GetInstance().OnCollectMonsterRewardOrAchievement();
			IntroManager.GetInstance().OnCollectAchievement();
			SaveDataManager.SaveGame_Now();
		}

		isPressLock = true;
		// The delegate clears the lock 0.8 seconds later through StaticHelper, with this component
		// as host.
		StaticHelper.DispatchAfter(this, delegate()
		{
			isPressLock = false;
		} , 0.8f);
	}

	/// <summary>
	/// Plays the particle systems on redirector children 3 and 4, then the cash bonus sound.
	/// </summary>
	private void playFx()
	{
		GameObject ps1 = this.AnimateFx.GetComponent<ChildRedirector>().GetObject(3);  //do from Editor Directly
		ps1.GetComponent<ParticleSystem> ().Play ();
		GameObject ps2 = this.AnimateFx.GetComponent<ChildRedirector>().GetObject(4);  //do from Editor Directly
		ps2.GetComponent<ParticleSystem> ().Play ();

		SoundFXManager.GetInstance().PlayCollectCashBonus();
	}

	/// <summary>
	/// Keeps the Image on redirector child 2 white and changes only its alpha.
	/// </summary>
	private void SetColor(float alpha)
	{
		GameObject glt = this.AnimateFx.GetComponent<ChildRedirector>().GetObject(2);
		glt.GetComponent<Image> ().color = new Color (1, 1, 1, alpha);
	}
}

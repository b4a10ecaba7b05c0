/*
 * Shows a popup for killed heroes with the attack they no longer add, a discounted diamond price
 * to revive them all, and a rewarded ad that revives one. Setup stores the list and builds the
 * view. First, pooled head icons are laid out in a centred row; then the texts fill the inputter
 * slots and the ad button is shown or hidden. ReviveNow recomputes the price from the clock when
 * pressed, and SeeAds counts ad views in a static field shared by every instance.
 */
using System.Collections.Generic;

using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;
using UnityEngine.UI;

public class HeroKillBoxScript : MonoBehaviour {
	public TextInputter TI;
	public GameObject headIcon_pf;
	public smallIconSprite sis;

	public GameObject AdsBtn;
	public Button ReviveBtn;

	private List<GameObject> headIcon_list = new List<GameObject>();
	private AdsManager adsManager;
	private List<GameCharacter> CasheHeroList;
	
	private GameCharacter CasheHero;
	private System.TimeSpan reviveTime;

	/// <summary>
	/// Static, so it counts ad views across every box opened while the app runs; it is only ever
	/// incremented in this class.
	/// </summary>
	private static ObscuredInt killedSession = 0;

	void Awake()
	{
		// If Main Camera has no AdsManager, this stays null and dataInput hides the ad button.
		adsManager = GameObject.Find("Main Camera").GetComponent<AdsManager>();
	}

	void Start () 
	{	
	}
	
	void OnDestroy()
	{
		CasheHeroList = null;
		adsManager = null;
		CasheHero = null;
	}

	public void Setup(List<GameCharacter> _gc_list)
	{
		CasheHeroList = _gc_list;
		dataInput(CasheHeroList);
		
	}
	
	private void dataInput(List<GameCharacter> _gc_list)
	{
		makeBox();
		// The template is cloned by makeBox, then moved to x 1000, away from the icon row.
		headIcon_pf.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000f, 0f);
		
		ObscuredDouble totalReviveCost = 0;
		foreach (GameCharacter gc in CasheHeroList)
		{
			// 死亡剩餘時間
			System.DateTime DT = System.DateTime.FromOADate((double)gc.getHp());
			System.DateTime Now = UnbiasedTime.Instance.Now();
			System.TimeSpan remainTheTime = DT.Subtract(Now);
			
			totalReviveCost += FormulaUtils.CalculateReviveCost(remainTheTime.TotalSeconds);
		}
		// The 0.7 factor is the 30% discount shown in slot 2; for example, heroes costing 50 and
		// 30 give 56.
		totalReviveCost = totalReviveCost * 0.7;
		ObscuredDouble totalDpsLost = 0;
		foreach (GameCharacter gc in CasheHeroList)
		{
			totalDpsLost += gc.getFinalAttackValue();
		}
		
		TI.PutText(0, GameText.getInstance().HeroKilled_lostDPS.Replace("<VALUE>", FormatUtils.FormatCostNoSign(totalDpsLost)));			
		// Shown truncated, matching the integer amount ReviveNow deducts.
		TI.PutText(1, (int)totalReviveCost);
		TI.PutText(2, GameText.getInstance().HeroKilled_Discount+" 30%");
		TI.PutText(3, FormatUtils.FormatNoDecimal(StaticDataManager.getInstance().GetGameProfile().getUserDiamond()));

		GameProfile cache_gp = StaticDataManager.getInstance().GetGameProfile();

		//after more than 4 ads watched in this session, there is about a 40% chance that the ads button doesn't appear
		if (adsManager != null)
		{
			bool isSeeAds = true;
			// Applies only from the fifth view on: Random.Range(0,100) returns 0 to 99, so values
			// 61 to 99 hide the button, 39 chances in 100.
			if(killedSession > 4)
			{
				int percenttage = Random.Range(0,100);
				if(percenttage > 60)
				{
					isSeeAds = false;
				}
			}

			if(adsManager.isAdsReady_Hero() && isSeeAds)
			{
				AdsBtn.SetActive(true);
			}
			else
			{
				AdsBtn.SetActive(false);
			}
		}
		else
		{
			AdsBtn.SetActive(false);
		}
	}
	
	private void makeBox()
	{
		int cc = CasheHeroList.Count;
		int total = 1;
		// Every pooled icon is hidden first, so icons beyond the current count stay hidden; the
		// ones needed are reactivated by index below.
		foreach(GameObject go in headIcon_list)
		{
			go.SetActive(false);
		
		}
		foreach (GameCharacter gc in CasheHeroList)
		{
			GameObject go;
			if(total <= headIcon_list.Count)
			{
				headIcon_list[total-1].SetActive(true);	
				go = headIcon_list[total-1];	
			}
			else
			{
				go = GameObject.Instantiate(headIcon_pf) as GameObject;
				headIcon_list.Add(go);
			}
			
			// The sprite index is the character id minus one.
			go.transform.Find("mask").Find("headIcon").GetComponent<Image>().sprite = sis.GetSprite(gc.getCharacterId() - 1);
			go.transform.parent = this.gameObject.transform;
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			float row_y = 59f;
			// With integer division, even counts give x of -60, 60, -180, 180 for four heroes. Odd
			// counts put the first icon at 0, then -120, 120 for three.
			if(cc % 2 == 0)
			{
				if(total % 2 == 0)
				{
					go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(60+(total/2-1)*120, row_y, 0f);
				}
				else
				{
					go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-60 - (total/2)*120, row_y, 0f);
				}
			}
			else if(total == 1)
			{
				go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, row_y, 0f);	
			}
			else 
			{
				if(total % 2 == 0)
				{
					go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((total/2)*-120, row_y, 0f);
				}
				else
				{
					go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3((total/2)*120, row_y, 0f);
				}
			}
			
			
			
			total++;
		}
	}

	public void Exit()
	{
    	PopUpBoardScript.KillHeroDieBox();
    }
	
    public void ReviveNow()
	{
		GameProfile cache_gp = StaticDataManager.getInstance().GetGameProfile();
		ObscuredDouble totalReviveCost = 0;
		foreach (GameCharacter gc in CasheHeroList)
		{
			// 死亡剩餘時間
			System.DateTime DT = System.DateTime.FromOADate((double)gc.getHp());
			System.DateTime Now = UnbiasedTime.Instance.Now();
			System.TimeSpan remainTheTime = DT.Subtract(Now);
			
			totalReviveCost += FormulaUtils.CalculateReviveCost(remainTheTime.TotalSeconds);
		}
		totalReviveCost = totalReviveCost * 0.7;

		// The check uses the unrounded cost but the deduction truncates it, so a cost of 100.9
		// needs 100.9 diamonds and removes 100.
		if (cache_gp.getUserDiamond() >= totalReviveCost)
		{
			foreach (GameCharacter gc in CasheHeroList)
			{
				HeroHelperManager.GetInstance().ReviveHero(gc.getCharacterId());
			}
			
			StaticDataManager.getInstance().AddDiamondValue(0 - (int)totalReviveCost);
			Exit();
		}
		else // 若鑽石不足跳轉至商店	
    	{
			// Passes the truncated shortfall; a cost of 100.9 with 40.5 diamonds passes 60.
			PopUpBoardScript.CallPopDiamondBox((int)totalReviveCost - (int)cache_gp.getUserDiamond());
    	}
    }


	public void SeeAds()
	{
		// Counted before the ad plays, so an ad that fails still counts toward the limit in
		// dataInput.
		killedSession++;
		adsManager.ShowAds_Reward_Video(
		delegate(bool OK)
		{
			if(OK)
			{
				int total = 0;
				// Up to ten random draws skip heroes whose hp is 0 and revive the first other one.
				// If every draw hits hp 0, none is revived, yet the notice and save still run.
				for(var i = 0; i<10; i++)
				{
					GameCharacter gc = CasheHeroList[Random.Range(0, CasheHeroList.Count)];
					if( gc.getHp() == 0)
					{
						continue;
					}
					total++;
					HeroHelperManager.GetInstance().ReviveHero(gc.getCharacterId());
					if(total >= 1)
					{
						break;
					}
				}
			
				SideNotification.GetInstance().PlayHeroIsRevived();
			
				SaveDataManager.SaveGame_Now();
			}
			// Runs whether or not the ad completed.
			Exit();
		});
	}
	
    private void PlayNotEnoughDiamond()
	{
        Vector2 pos = this.GetComponent<RectTransform>().anchoredPosition;       
        GameObject.Find("CanvasMessager").GetComponent<SelfFadingNotice>()
            .ShowNotice( GameText.getInstance().Common_Diamond_Not_enough, 0 , 0,string.Empty, 0.0f, 100.0f, 0.0f, 1.0f, false );       
		
    }

	private System.TimeSpan getReviveTime()
	{
		System.TimeSpan ts = new System.TimeSpan(0, 0, 0);
		
		System.DateTime DT = System.DateTime.FromOADate((double)CasheHero.getHp());
		System.DateTime Now = UnbiasedTime.Instance.Now();
		ts = DT.Subtract(Now);
		
		reviveTime = ts;
		
		// Cancelling first keeps a single countdown chain; extra chains would take several seconds
		// off per tick.
		this.CancelInvoke("ReviveTimer");
		this.Invoke("ReviveTimer", 1f);
		
		return ts;
	}	
	private void ReviveTimer()
	{
		// Takes one second off the cached span and reschedules itself, so the chain runs until
		// cancelled.
		System.TimeSpan ts = new System.TimeSpan(0, 0, 1);
		reviveTime = reviveTime.Subtract(ts);
		
		TI.PutText(5, GameText.getInstance().HeroDie_timeTillRevive, reviveTime);
		this.Invoke("ReviveTimer", 1f);
	}

	public void OnApplicationFocus(bool focusStatus) 
    {
    	// Losing focus stops the countdown; regaining it recomputes the span from the clock, so
    	// time spent away is caught up at once.
    	if(!focusStatus)
    	{
			this.CancelInvoke("ReviveTimer");
    	}
    	else
    	{
			if(CasheHero != null)
				TI.PutText(5, GameText.getInstance().HeroDie_timeTillRevive, this.getReviveTime());
    	}  
    }
}

using System.Collections.Generic;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;
using UnityEngine;

/// <summary>
/// Opens and closes the game's pop-up views. Each Call* loads its view from Resources, puts it
/// under the BigUI object (whose "Camera" child the boxes render with) and sets the view's script
/// up with the call's arguments; the matching Kill* destroys it. One box of each kind is open at a
/// time: a new notice box replaces the open one, a second theater or tool drop is ignored while
/// the first is still up.
/// </summary>
public class PopUpBoardScript : MonoBehaviour
{
	public const string NOTICE_BOX = "Popup/NoticeBox";
	public const string HERO_DIE_BOX = "Popup/HeroKillBox";
	public const string HERO_REIVE_BOX = "Popup/HeroReiveBox";
	public const string OFFLINE_REWARD_BOX = "Popup/OfflineRewardBox";
	public const string WELCOME_PAGE = "Popup/WelcomePack";
	public const string POP_DIAMOND_BOX = "Popup/PopDiamondBox";
	public const string POP_SHOP = "Popup/PopShop";
	public const string REBORN_BOX = "Popup/RebornBox";
	public const string THEATER = "Popup/Theater";
	public const string TOOLS_DROP = "Popup/ToolsDrop";
	public const string NEW_BOSS_REWARD = "Popup/NewBossReward";
	public const string QUEST_STAR_BOX = "Popup/QuestStarBox";

	private static GameObject noticeBox;
	private static GameObject heroDieBox;
	private static GameObject heroReiveBox;
	private static GameObject offlineRewardBox;
	private static GameObject popDiamondBox;
	private static GameObject popShop;
	private static GameObject rebornBox;
	private static GameObject theater;
	private static GameObject toolsDrop;
	private static GameObject newBossReward;
	private static GameObject questStarBox;

	#region Notice boxes
	/// <summary>
	/// One confirm button; the callback runs when it is pressed, then the box closes.
	/// </summary>
	public static void CallNoticeBox (string topic, string content, NoticeBoxScript.DispatchCallback callback)
	{
		NoticeBoxScript box = OpenNoticeBox ();
		if (box != null) {
			box.Setup (topic, content, callback);
		}
	}

	public static void CallYesNoBox (string topic, string content, NoticeBoxScript.DispatchCallback yes, NoticeBoxScript.DispatchCallback no)
	{
		NoticeBoxScript box = OpenNoticeBox ();
		if (box != null) {
			box.Setup (topic, content, yes, no);
		}
	}

	/// <summary>
	/// Yes/no box whose two buttons carry the given labels.
	/// </summary>
	public static void CallTwoWordBox (string topic, string content, NoticeBoxScript.DispatchCallback yes, string yesText, NoticeBoxScript.DispatchCallback no, string noText)
	{
		NoticeBoxScript box = OpenNoticeBox ();
		if (box != null) {
			box.Setup (topic, content, yes, yesText, no, noText);
		}
	}

	/// <summary>
	/// Yes/no box offering a prize for watching an ad; prizeId 1 shows the coin icon, 2 the diamond
	/// and 3 the element box.
	/// </summary>
	public static void CallYesNoBoxForAds (string topic, string content, string prizeText, int prizeId, NoticeBoxScript.DispatchCallback yes, NoticeBoxScript.DispatchCallback no)
	{
		NoticeBoxScript box = OpenNoticeBox ();
		if (box != null) {
			box.SetupForAds (topic, content, prizeText, prizeId, yes, no);
		}
	}

	public static void KillNoticeBox ()
	{
		Kill (ref noticeBox);
	}

	private static NoticeBoxScript OpenNoticeBox ()
	{
		KillNoticeBox ();
		noticeBox = Open (NOTICE_BOX);
		return noticeBox == null ? null : noticeBox.GetComponent<NoticeBoxScript> ();
	}
	#endregion

	#region Heroes
	public static void CallHeroDieBox (List<GameCharacter> killedHeroes)
	{
		KillHeroDieBox ();
		heroDieBox = Open (HERO_DIE_BOX);
		if (heroDieBox != null) {
			heroDieBox.GetComponent<HeroKillBoxScript> ().Setup (killedHeroes);
		}
	}

	public static void KillHeroDieBox ()
	{
		Kill (ref heroDieBox);
	}

	public static void CallHeroReiveBox (GameCharacter revivedHero)
	{
		KillHeroReiveBox ();
		heroReiveBox = Open (HERO_REIVE_BOX);
		if (heroReiveBox != null) {
			heroReiveBox.GetComponent<HeroReiveBoxScript> ().Setup (revivedHero);
		}
	}

	public static void KillHeroReiveBox ()
	{
		Kill (ref heroReiveBox);
	}
	#endregion

	#region Rewards
	public static void CallOfflineRewardBox (ObscuredDouble coins)
	{
		KillOfflineRewardBox (null);
		offlineRewardBox = Open (OFFLINE_REWARD_BOX);
		if (offlineRewardBox != null) {
			offlineRewardBox.GetComponent<OfflineRewardBoxScript> ().Setup (coins);
		}
	}

	/// <summary>
	/// The box passes its own canvas; it is destroyed with the opened view.
	/// </summary>
	public static void KillOfflineRewardBox (GameObject mainCanvas)
	{
		if (mainCanvas != null && mainCanvas != offlineRewardBox) {
			Destroy (mainCanvas);
		}
		Kill (ref offlineRewardBox);
	}

	/// <summary>
	/// Boss-kill reward board; rewards holds coins, cubes and diamonds in that order.
	/// </summary>
	public static void CallNewBossReward (int mission, ObscuredDouble[] rewards)
	{
		KillNewBossReward ();
		newBossReward = Open (NEW_BOSS_REWARD);
		if (newBossReward != null) {
			newBossReward.GetComponent<FilmAdDrawScript> ().Setup (mission, rewards);
		}
	}

	public static void KillNewBossReward ()
	{
		if (newBossReward == null) {
			newBossReward = Find<FilmAdDrawScript> ();
		}
		Kill (ref newBossReward);
	}

	/// <summary>
	/// Quest-star box showing the stars just earned (1 to 3).
	/// </summary>
	public static void CallQuestStarBox (int stars)
	{
		KillQuestStarBox ();
		questStarBox = Open (QUEST_STAR_BOX);
		if (questStarBox != null) {
			questStarBox.GetComponent<QuestCompleteBoxScript> ().Setup (stars);
		}
	}

	public static void KillQuestStarBox ()
	{
		if (questStarBox == null) {
			questStarBox = Find<QuestCompleteBoxScript> ();
		}
		Kill (ref questStarBox);
	}

	/// <summary>
	/// A tool, auto-tap or theater box dropped by a defeated enemy. The box's tool targets are the
	/// tool slots of the scene's ToolsUser, which a view cannot point at by itself.
	/// </summary>
	public static void CallToolsDrop (int toolId)
	{
		if (toolsDrop != null) {
			return;
		}
		toolsDrop = Open (TOOLS_DROP);
		if (toolsDrop == null) {
			return;
		}
		ToolDropScript drop = toolsDrop.GetComponent<ToolDropScript> ();
		GameObject toolsUser = GameObject.Find ("ToolsUser");
		if (toolsUser != null && toolsUser.GetComponent<ChildRedirector> () != null) {
			drop.TargetObject = toolsUser.GetComponent<ChildRedirector> ().ObjectMap;
		}
		if (CoinsEmitterManager2D.GetInstance () != null) {
			drop.coinEmitter2D = CoinsEmitterManager2D.GetInstance ();
		}
		drop.Setup (toolId);
	}

	public static void KillToolsDrop ()
	{
		Kill (ref toolsDrop);
	}
	#endregion

	#region Shop and diamonds
	/// <summary>
	/// "Not enough diamonds" box offering the diamond packs; amount is how many are missing.
	/// </summary>
	public static void CallPopDiamondBox (int amount)
	{
		KillPopDiamondBox ();
		popDiamondBox = Open (POP_DIAMOND_BOX);
		if (popDiamondBox != null) {
			popDiamondBox.GetComponent<PopDiamondScript> ().Setup (amount);
		}
	}

	public static void KillPopDiamondBox ()
	{
		Kill (ref popDiamondBox);
	}

	/// <summary>
	/// The diamond shop list opened from the top bar.
	/// </summary>
	public static void KillDiamondPopUp ()
	{
		GameObject diamondTop = Find<DiamondTopControllerScript> ();
		Kill (ref diamondTop);
	}

	/// <summary>
	/// The pop-up shop, on its diamond page for ShopItem.ProductSaveGroup.Diamond and on its item
	/// page otherwise. Purchases go through the game's InAppPurchaseManager.
	/// </summary>
	public static void CallPopShop (int page)
	{
		KillPopShop ();
		popShop = Open (POP_SHOP);
		if (popShop == null) {
			return;
		}
		PopShopScript shop = popShop.GetComponent<PopShopScript> ();
		if (InAppPurchaseManager.GetInstance () != null) {
			shop.inAppManager = InAppPurchaseManager.GetInstance ();
		}
		if (page == (int)ShopItem.ProductSaveGroup.Diamond) {
			shop.Setup_Diamond ();
		} else {
			shop.Setup_Item ();
		}
		shop.Opening ();
	}

	public static void KillPopShop ()
	{
		Kill (ref popShop);
	}
	#endregion

	#region Time travel, theater, welcome pack
	public static void CallRebornBox ()
	{
		KillRebornBox ();
		rebornBox = Open (REBORN_BOX);
		if (rebornBox != null) {
			rebornBox.GetComponent<ReBornScript> ().Setup ();
		}
	}

	public static void KillRebornBox ()
	{
		Kill (ref rebornBox);
	}

	public static void CallTheater ()
	{
		if (theater != null) {
			return;
		}
		theater = Open (THEATER);
		if (theater != null) {
			theater.GetComponent<TheaterScript> ().Setup ();
		}
	}

	public static void KillTheater ()
	{
		Kill (ref theater);
	}

	/// <summary>
	/// The welcome pack offer, shown as a board in the middle canvas while it has not been bought
	/// (setting 900) and is not already on screen; the pack ends itself when its 7 days are over.
	/// </summary>
	public static void CallOutWelcomePage ()
	{
		if (WelcomePack.GetInstance () != null) {
			return;
		}
		if (StaticDataManager.getUserSettingMapItem (GameKey.UserSettingMapItem.InAppPurchase_WelcomePack).getItemValue () >= 1) {
			return;
		}
		GameObject page = Open (WELCOME_PAGE);
		if (page == null) {
			return;
		}
		GameObject middle = GameObject.Find ("UiCanvasMiddle");
		if (middle != null) {
			page.transform.parent = middle.transform;
			page.transform.localPosition = Vector3.zero;
			page.transform.localScale = Vector3.one;
		}
		if (BigUIScript.GetInstance () != null) {
			BigUIScript.GetInstance ().ActivateWelcomePack ();
		}
		page.GetComponent<WelcomePack> ().ShowOut ();
	}
	#endregion

	/// <summary>
	/// Loads the view and puts it at the centre of BigUI. Returns null, with an error logged, when
	/// there is no view at that path.
	/// </summary>
	private static GameObject Open (string path)
	{
		Object prefab = Resources.Load (path);
		if (prefab == null) {
			Debug.LogError ("PopUpBoardScript: no view at " + path);
			return null;
		}
		GameObject view = Instantiate (prefab) as GameObject;
		Transform parent = null;
		if (BigUIScript.GetInstance () != null) {
			parent = BigUIScript.GetInstance ().transform;
		} else if (GameObject.Find ("BigUI") != null) {
			parent = GameObject.Find ("BigUI").transform;
		}
		if (parent != null) {
			view.transform.parent = parent;
			view.transform.localPosition = Vector3.zero;
			view.transform.localScale = Vector3.one;
		}
		return view;
	}

	private static void Kill (ref GameObject view)
	{
		if (view != null) {
			Destroy (view);
		}
		view = null;
	}

	private static GameObject Find<T> () where T : Component
	{
		T script = FindObjectOfType<T> ();
		return script == null ? null : script.gameObject;
	}
}

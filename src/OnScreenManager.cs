using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using AssemblyCSharp;
using DataObject;

/// <summary>
/// Runs the on-screen tools of the tools bar (ToolsUserScript, item 0..5). One tool works at a
/// time: the bar marks it unavailable when used, and it is available again once the tool's effect
/// has been delivered. Power and time come from the tool's upgrade level (settings 700..705).
/// </summary>
public class OnScreenManager {

	/// <summary>Tool id (setting key) of each tools-bar item, in the bar's order.</summary>
	private static readonly int[] TOOL_IDS = { 700, 701, 705, 702, 703, 704 };

	private static OnScreenManager instance = new OnScreenManager ();
	private bool isAvailable = true;

	public static OnScreenManager GetInstance() {
		return instance;
	}

	public bool IsAvailableNow() {
		return isAvailable;
	}

	public void SetAvailable(bool available) {
		isAvailable = available;
	}

	/// <summary>
	/// Fires tool itemId at pos: the bomb (700) and the gun (701) come onto the screen to be held
	/// and released; the others act at once: 702 throws coins, 703 shields the helpers, 704 speeds
	/// the helpers up for its time by its power and 705 strikes with its power.
	/// </summary>
	public void OnCountDownFinish(int itemId, Vector3 pos) {
		int toolId = TOOL_IDS [itemId];
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		double level = profile.getUserSettingMap ().ContainsKey (toolId) ? (double)profile.getUserSettingMap () [toolId].getItemValue () : 0;
		ObscuredDouble power = FormulaUtils.Tool_GetCurrentPower (toolId, level);
		ObscuredDouble time = FormulaUtils.Tool_GetCurrentTime (toolId, level);
		BattleManager battleManager = BattleManager.GetInstance ();
		switch (toolId) {
		case 700:
			battleManager.onScreenBomb.Launch (toolId, power, time, pos);
			return;
		case 701:
			battleManager.onScreenGun.Launch (toolId, power, time, pos);
			return;
		case 702:
			battleManager.TriggerCoinsEmit (power);
			break;
		case 703:
			battleManager.TriggerUndeadShield ();
			break;
		case 704:
			HeroHelperManager.GetInstance ().SpeedUpAllHero (time, power);
			break;
		case 705:
			battleManager.TriggerBombAttack (power, itemId);
			break;
		}
		SetAvailable (true);
	}
}

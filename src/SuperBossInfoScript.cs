using UnityEngine;
using AssemblyCSharp;
using DataObject;

/// <summary>
/// The super boss panel (Resources "MelsatixPrefab/SuperBossInfo"): the boss of the god challenge
/// for the current mission, its name and region.
/// </summary>
public class SuperBossInfoScript : MonoBehaviour {

	public TextInputter TI;

	/// <summary>
	/// Fills the panel from the current mission's super boss and pops it in.
	/// </summary>
	public void Opening() {
		gameObject.SetActive (true);
		FillBossText ();
		LeanTween.scale (gameObject, new Vector3 (1.05f, 1.05f, 1.05f), 0.4f).setEase (LeanTweenType.punch);
	}

	private void FillBossText() {
		int missionId = (int)(double)StaticDataManager.getInstance ().GetGameProfile ().getUserCurrentMissionId ();
		GameEnemy boss = BossInfoController.GetSuperBossList () [missionId];
		TI.PutText (0, "" + missionId);
		// The name as the battle shows it (Enemy_Name by character id minus one); the region the boss comes from.
		TI.PutText (1, GameText.getInstance ().Enemy_Name [boss.getCharacterId () - 1]);
		TI.PutText (2, "" + (int)(double)BackgroundManager.DetermineRegion (missionId));
	}
}

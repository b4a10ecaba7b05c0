using UnityEngine;
using UnityEngine.UI;
using DataObject;

/// <summary>
/// The star progress panel (Resources "MelsatixPrefab/StarProgress"): how many stars the profile
/// has won over its missions, and how far the current ten missions have gone.
/// </summary>
public class QuestProgressScript : MonoBehaviour {

	public TextInputter TI;
	public Image progressBar;
	public GameObject[] stars = new GameObject[0];

	/// <summary>
	/// Fills the labels and the bar, then pops the earned stars in one after another.
	/// </summary>
	public void Opening() {
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		int missionId = (int)(double)profile.getUserCurrentMissionId ();
		int starCount = 0;
		foreach (GameMission quest in profile.getMissionStars ().Values) {
			starCount += quest.getGameMissionStar ();
		}
		TI.PutText (0, starCount);
		TI.PutText (1, "" + missionId);
		// Mission 13 is the third of its ten, so the bar shows 0.2 done.
		progressBar.fillAmount = ((missionId - 1) % 10) / 10f;
		for (int i = 0; i < stars.Length; i++) {
			stars [i].SetActive (i < starCount);
			if (i < starCount) {
				LeanTween.scale (stars [i], new Vector3 (1.3f, 1.3f, 1.3f), 0.4f).setDelay (0.15f * i).setEase (LeanTweenType.punch);
			}
		}
	}
}

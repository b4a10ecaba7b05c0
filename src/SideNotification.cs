using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Banners that slide in at the side of the battle screen for hero and skill events, stay a
/// moment and slide out again. The view's notices array holds one banner per event, in the order
/// of the Play methods below. When the scene has no SideNotification, GetInstance makes a bare one
/// so callers never miss it; its banners are then only logged.
/// </summary>
public class SideNotification : MonoBehaviour
{
	public const int HERO_EVOLVE_SUCCESS = 0;
	public const int HERO_IS_KILLED = 1;
	public const int HERO_IS_REVIVED = 2;
	public const int UNLOCK_NEW_HERO = 3;
	public const int UNLOCK_NEW_SKILL = 4;

	public GameObject[] notices = new GameObject[0];
	public float showTime = 2.5f;
	public float slideDistance = 300f;

	private static SideNotification instance;

	public static SideNotification GetInstance()
	{
		if (instance == null) {
			instance = new GameObject ("SideNotification").AddComponent<SideNotification> ();
		}
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}

	public void PlayHeroEvolveSuccess()
	{
		Play (HERO_EVOLVE_SUCCESS);
	}

	public void PlayHeroIsKilled()
	{
		Play (HERO_IS_KILLED);
	}

	public void PlayHeroIsRevived()
	{
		Play (HERO_IS_REVIVED);
	}

	public void PlayUnlockNewHero()
	{
		Play (UNLOCK_NEW_HERO);
	}

	public void PlayUnlockNewSkill()
	{
		Play (UNLOCK_NEW_SKILL);
	}

	/// <summary>
	/// A banner that is already showing restarts; the others are left as they are.
	/// </summary>
	private void Play(int index)
	{
		Debug.Log ("SideNotification " + index);
		if (notices == null || index >= notices.Length || notices [index] == null) {
			return;
		}
		GameObject banner = notices [index];
		RectTransform rt = banner.GetComponent<RectTransform> ();
		banner.SetActive (true);
		if (rt == null) {
			return;
		}
		LeanTween.cancel (banner);
		Vector2 shown = new Vector2 (0, rt.anchoredPosition.y);
		rt.anchoredPosition = new Vector2 (-slideDistance, shown.y);
		LeanTween.move (rt, new Vector3 (shown.x, shown.y, 0), 0.3f).setEase (LeanTweenType.easeOutQuad).setOnComplete (delegate {
			LeanTween.move (rt, new Vector3 (-slideDistance, shown.y, 0), 0.3f).setDelay (showTime).setOnComplete (delegate {
				banner.SetActive (false);
			});
		});
		SoundFXManager.GetInstance ().PlaySwitchPage ();
	}
}

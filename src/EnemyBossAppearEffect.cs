/*
 * Plays a boss entrance cutscene with the main camera. Start_BossAppearEffect hides the UI, pauses
 * battle and shows a danger effect and banner. After 1.5 seconds it flies the camera along path D,
 * then runs the caller's delegate and MoveCameraAround. MoveCameraAround chains paths A, B and C
 * while showing the boss name, then ends in ResumeToNormal, which restores the UI and battle.
 * While Showing is set, Update turns the camera toward FoucsPointVec each frame, and it also
 * switches off the random appear effect once that effect stops playing.
 */
using UnityEngine;
using AssemblyCSharp;

public class EnemyBossAppearEffect : MonoBehaviour {

	public delegate void BossAppearDelegate();

	public ParticleSystem BossAppear_Danger_PE;
	public GameObject FarCamera;
	public GameObject CloseCamera;
	public GameObject FoucsPoint;
	public TextMesh BossName;
	public TextMesh BossNameOutline;
	public ParticleSystem[] BossAppearEffect;

	/// <summary>
	/// The appear effect currently playing; Update clears it once it stops.
	/// </summary>
	private ParticleSystem toPlay_PE;
	private BossAppearDelegate callBackAction;
	private static EnemyBossAppearEffect Instance;
	/// <summary>
	/// True from the start of the cutscene until ResumeToNormal; gates the per-frame LookAt.
	/// </summary>
	private bool Showing;
	private bool Check_PE;
	private Vector3 FoucsPointVec;
	private int EnemyID;
	/// <summary>
	/// Suffix " Lv.N" appended to the boss name, or an empty string.
	/// </summary>
	private string BossLV;

	// Camera paths used while the boss is shown
	private Vector3[] CameraPath_A = new Vector3[] {
		new Vector3(104.5333f, 2.893891f, 106.2323f), new Vector3(103.6298f, 1.939032f, 104.4354f), new Vector3(104.2267f, 1.953717f, 104.9251f), new Vector3(102.253f, 1.800117f, 104.1726f),
		new Vector3(102.253f, 1.800117f, 104.1726f), new Vector3(99.47195f, 1.678855f, 104.3056f), new Vector3(100.9833f, 1.717997f, 103.968f), new Vector3(98.24528f, 1.916887f, 104.8339f),
		new Vector3(98.24528f, 1.916887f, 104.8339f), new Vector3(96.73602f, 2.547812f, 106.5084f), new Vector3(97.07847f, 2.307705f, 105.4361f), new Vector3(96.69689f, 2.888376f, 107.267f)
	};
	/// <summary>
	/// Points come in groups of four, the bezier form LeanTween.move takes for a Vector3 path, so A
	/// holds three segments, B one, and C and D two each.
	/// </summary>
	private Vector3[] CameraPath_B = new Vector3[] {
		new Vector3(103.5405f, 7.611359f, 108.5289f), new Vector3(103.4848f, 5.093478f, 108.5485f), new Vector3(103.4848f, 5.093478f, 108.5485f), new Vector3(103.4129f, 1.889253f, 108.576f)
	};
	private Vector3[] CameraPath_C = new Vector3[] {
		new Vector3(98.85956f, 7.65377f, 108.0345f), new Vector3(98.74003f, 7.293825f, 104.3709f), new Vector3(98.83871f, 9.03646f, 106.1037f), new Vector3(98.84539f, 6.288984f, 103.8499f),
		new Vector3(98.84539f, 6.288984f, 103.8499f), new Vector3(98.90807f, 4.054804f, 103.6553f), new Vector3(98.90009f, 5.050196f, 103.3608f), new Vector3(98.90839f, 3.653871f, 104.9888f)
	};
	private Vector3[] CameraPath_D = new Vector3[] {
		new Vector3(109.08f, 12.16f, 97.16f), new Vector3(106.7555f, 9.669655f, 101.5359f), new Vector3(107.0086f, 9.9422f, 100.3164f), new Vector3(105.9204f, 8.886724f, 102.6698f),
		new Vector3(105.9204f, 8.886724f, 102.6698f), new Vector3(104.1422f, 7.188745f, 106.6394f), new Vector3(104.7952f, 7.861829f, 104.9585f), new Vector3(103.5132f, 6.673891f, 108.1434f)
	};

	private void Awake()
	{
		Instance = this;
	}

	void Start () {
		Vector3 focusPosition = FoucsPoint.transform.position;
		// Default target for the LookAt, replaced when a boss model is passed in.
		FoucsPointVec = new Vector3(focusPosition.x, focusPosition.y, focusPosition.z);
		BossName.gameObject.SetActive(false);
		BossNameOutline.gameObject.SetActive(false);
	}

	public static EnemyBossAppearEffect GetInstance()
	{
		return Instance;
	}

	public void Start_BossAppearEffect(int _EnemyID, EnemyModel enemyModel, BossAppearDelegate appearAndAnimation, string _BossLV)
	{
		// The model stays hidden during the fly-in and is reactivated once path D ends, alongside
		// the delegate's animation.
		if (enemyModel != null)
		{
			Vector3 centerPosition = enemyModel.attackCenterPoint.transform.position;
			FoucsPointVec = new Vector3(centerPosition.x, centerPosition.y, centerPosition.z);
			enemyModel.gameObject.SetActive(false);
		}

		callBackAction = appearAndAnimation;
		SoundFXManager.GetInstance().PlayWarningBit();
		Showing = true;
		EnemyID = _EnemyID;

		if (_BossLV != string.Empty)
		{
			BossLV = " Lv." + _BossLV;
		}
		else
		{
			BossLV = string.Empty;
		}

		BossName.gameObject.SetActive(false);
		BossNameOutline.gameObject.SetActive(false);

		BigUIScript.GetInstance().HideAllOverlayUI();
		BigUIScript.GetInstance().HideAllPanel();
		BattleManager.GetInstance().PauseAllAction(false);

		if (!BossAppear_Danger_PE.gameObject.activeInHierarchy)
		{
			BossAppear_Danger_PE.gameObject.SetActive(true);
		}
		BossAppear_Danger_PE.Stop();
		BossAppear_Danger_PE.Play();

		EnemyBossAppearNotification.GetInstance().PlayBossAppearNotification();

		// iTween starts a move toward the far camera's local position. LeanTween.cancel clears
		// only LeanTween tweens; ResumeToNormal stops the iTween move.
		GameObject cameraObject = Camera.main.gameObject;
		Vector3 farPosition = FarCamera.transform.localPosition;
		iTween.MoveTo(cameraObject, iTween.Hash("x", farPosition.x, "y", farPosition.y, "z", farPosition.z, "islocal", true));
		LeanTween.cancel(cameraObject);

		// After 1.5 s the danger effect ends and the fly-in begins; the delegate and the model
		// reveal wait for path D to finish in 0.8 s.
		StaticHelper.DispatchAfter(this, () => {
			BossAppear_Danger_PE.Stop();
			BossAppear_Danger_PE.gameObject.SetActive(false);
			SoundFXManager.GetInstance().PlayBossAppearSound_Electric();
			PlayAppearEffect_PE();

			LeanTween.move(Camera.main.gameObject, CameraPath_D, 0.8f).setOrientToPath(false).setOnComplete(() => {
				appearAndAnimation();
				if (enemyModel != null)
				{
					enemyModel.gameObject.SetActive(true);
				}
				MoveCameraAround();
			});

			BattleManager.GetInstance().ClickSkillZoomBlur(1f, 0.3f);
		}, 1.5f);
	}

	public void MoveCameraAround()
	{
		LeanTween.cancel(Camera.main.gameObject);

		// Path A runs 3 s, then B and C run 2 s each with setRepeat(1). The name appears as B
		// starts, and ResumeToNormal runs when C completes.
		LeanTween.move(Camera.main.gameObject, CameraPath_A, 3f).setOrientToPath(false).setOnComplete(() => {
			LeanTween.move(Camera.main.gameObject, CameraPath_B, 2f).setOrientToPath(false).setRepeat(1).setOnComplete(() => {
				LeanTween.move(Camera.main.gameObject, CameraPath_C, 2f).setOrientToPath(false).setRepeat(1).setOnComplete(() => {
					LeanTween.cancel(Camera.main.gameObject);
					ResumeToNormal();
				});

				// Show boss name
				BossName.transform.localPosition = new Vector3(0f, -2.43f, 6.69f);
				BossNameOutline.transform.localPosition = new Vector3(-0.1049982f, -2.36f, 6.69f);
				BossName.gameObject.SetActive(true);
				BossNameOutline.gameObject.SetActive(true);

				// Enemy_Name is indexed from zero while EnemyID counts from 1, so id 3 reads entry
				// 2.
				BossName.text = GameText.getInstance().Enemy_Name[EnemyID - 1] + BossLV;
				BossNameOutline.text = BossName.text;

				LeanTween.cancel(BossName.gameObject);
				LeanTween.cancel(BossNameOutline.gameObject);
				LeanTween.alpha(BossNameOutline.gameObject, 1f, 0.4f).setFrom(0f);
				LeanTween.alpha(BossName.gameObject, 1f, 0.4f).setFrom(0f);
				// The name fades in over 0.4 s while shrinking from scale 1 to 0.07 over 0.6 s.
				LeanTween.scale(BossName.gameObject, new Vector3(0.07f, 0.07f, 0.07f), 0.6f).setFrom(Vector3.one).setEase(LeanTweenType.easeOutQuad);
				LeanTween.scale(BossNameOutline.gameObject, new Vector3(0.07f, 0.07f, 0.07f), 0.6f).setFrom(Vector3.one).setEase(LeanTweenType.easeOutQuad);
			});
		});
	}

	private void PlayAppearEffect_PE()
	{
		// With int bounds, Random.Range excludes the upper bound, so the index always falls within
		// the array.
		toPlay_PE = BossAppearEffect[Random.Range(0, BossAppearEffect.Length)];
		Check_PE = false;

		if (!toPlay_PE.gameObject.activeInHierarchy)
		{
			toPlay_PE.gameObject.SetActive(true);
		}
		toPlay_PE.Stop();
		toPlay_PE.Play();
		Check_PE = true;
	}

	private void ResumeToNormal()
	{
		Showing = false;
		LeanTween.cancel(Camera.main.gameObject);
		iTween.Stop(Camera.main.gameObject);

		// Hide boss name
		LeanTween.cancel(BossName.gameObject);
		LeanTween.cancel(BossNameOutline.gameObject);
		// The two texts slide off in opposite directions after 0.5 s, and both are deactivated
		// when the main name's slide finishes.
		LeanTween.moveLocal(BossNameOutline.gameObject, new Vector3(20f, -2.36f, 6.69f), 0.4f).setDelay(0.5f);
		LeanTween.moveLocal(BossName.gameObject, new Vector3(-20f, -2.43f, 6.69f), 0.4f).setDelay(0.5f).setOnComplete(() => {
			BossName.gameObject.SetActive(false);
			BossNameOutline.gameObject.SetActive(false);
		});

		BigUIScript.GetInstance().ShowAllOverlayUI();
		BigUIScript.GetInstance().ShowAllPanel();
		BattleManager.GetInstance().ResumeAllAction();
		BattleManager.GetInstance().ResumeMainCameraToIdle();
	}

	void Update () {
		if (Showing)
		{
			Camera.main.gameObject.transform.LookAt(FoucsPointVec);
		}

		// Check_PE ensures the effect is switched off only after PlayAppearEffect_PE has started
		// it.
		if (toPlay_PE != null && !toPlay_PE.isPlaying && Check_PE)
		{
			toPlay_PE.Stop();
			toPlay_PE.gameObject.SetActive(false);
			toPlay_PE = null;
			Check_PE = false;
		}
	}
}

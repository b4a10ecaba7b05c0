/*
 * Runs the popup that shows a mission's coin, cube and diamond rewards and credits them when the
 * player confirms. Awake calls Init, which looks up the camera, the reward icons, the flying icons
 * and the main-screen counter icons by name. Setup stores the amounts, scales the panel in, counts
 * each amount up from zero and starts looping particle effects. GetReward flies each non-zero
 * reward to its counter, and each amount is added only when its flight ends. Then exit, run 1.5 s
 * later, scales the panel out and calls PopUpBoardScript.KillNewBossReward.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

using CodeStage.AntiCheat.ObscuredTypes;
public class FilmAdDrawScript : MonoBehaviour {
	public RectTransform movable;
	public GameObject halfBlack;
	public Button confirm_btn;
	public TextInputter TI;
	public GameObject KillBoOutLook;
	public ParticleSystem Spark;
	public SelfTextCountingLabel[] RewardTxt;
	public GameObject Coin;
	public GameObject Cube;
	public GameObject Diamond;
	public Text des;
	public ParticleSystem[] _ps;
	private GameObject FlyObject;
	private GameObject TargetObject;
	private Camera camera;
	private GameObject target_coin;
	private GameObject target_dia;
	private GameObject target_cube;
	private GameObject pos_coin;
	
	private GameObject pos_dia;
	private GameObject pos_cube;
	private GameObject flyObj_coin;
	
	private GameObject flyObj_dia;
	private GameObject flyObj_cube;
	private ObscuredDouble reward_coin;
	private ObscuredDouble reward_dia;
	private ObscuredDouble reward_cube;
	
	private static System.Action adh;
	

	void Awake(){
			Init();
	}
	void Start () {
	}
	
	private void test() {
		ObscuredDouble[] 	resultA = new ObscuredDouble[3];
		resultA[0] = 200;
		resultA[1] = 400;
		resultA[2] = 0;
		Setup(100,resultA);
	}
	
	private void Init() {
		// When the popup has a parent, it uses the parent's "Camera" child; otherwise it uses the
		// Camera under the "BigUI" object. Either way, that camera becomes the canvas's world
		// camera.
		if( gameObject.transform.parent != null )
		{
			camera = gameObject.transform.parent.Find("Camera").GetComponent<Camera>();		
			gameObject.GetComponent<Canvas>().worldCamera = camera;
		}
		else
		{
			camera = GameObject.Find("BigUI").transform.Find("Camera").GetComponent<Camera>();
			gameObject.GetComponent<Canvas>().worldCamera = camera;
		}
		//取resultBoard上的pos_coin
		pos_coin = RewardTxt[0].transform.parent.Find("icon").gameObject;
		
		pos_dia = RewardTxt[1].transform.parent.Find("icon").gameObject;
		pos_cube = RewardTxt[2].transform.parent.Find("icon").gameObject;
		// These main-screen icons are found by name and may be null; GetReward checks the diamond
		// and cube targets for null before flying to them.
		target_coin = GameObject.Find("Main_Coin_Icon");
		target_dia = GameObject.Find("Main_Diamond_Icon");
		target_cube = GameObject.Find("Main_Cube_Icon");
		
		flyObj_coin = RewardTxt[0].transform.parent.Find("flyObject").gameObject;
		
		flyObj_dia = RewardTxt[1].transform.parent.Find("flyObject").gameObject;
		flyObj_cube = RewardTxt[2].transform.parent.Find("flyObject").gameObject;
	}
	
	
	public void Setup(int _mission,ObscuredDouble[] rA) {
		// The incoming array is ordered coin, cube, diamond, which differs from the RewardTxt
		// order.
		reward_coin = rA[0];reward_cube = rA[1];reward_dia= rA[2];
		des.text= GameText.getInstance().langMap[4200002]+" "+_mission;
				
		// The panel starts at scale zero and grows to full size with an overshooting ease.
		movable.localScale = Vector3.zero;
		LeanTween.scale(movable, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack);
		bossKillSetup();
	}
	
	private void bossKillSetup() {
		KillBoOutLook.SetActive(true);
		bk_anime2();
	}
	
	private void exit() {
		halfBlack.SetActive(false);
		// The dim background disappears at once, and the popup is released only after the shrink
		// tween completes.
		LeanTween.scale(movable, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInBack).setOnComplete(()=>{
			PopUpBoardScript.KillNewBossReward();
		});
	}
	
	private void bk_anime1() {
			Invoke("bk_anime2", 0.8f);
	}
	
	/// <summary>
	/// Amounts count up from zero. A diamond or cube reward of exactly 0 hides its row instead of
	/// counting.
	/// </summary>
	private void bk_anime2() {
		RewardTxt[0].AssignValueFromZero(reward_coin);
		if( reward_dia == 0)
		{
			Diamond.SetActive(false);
		}else
		{
			RewardTxt[1].AssignValueFromZero(reward_dia);
		}
		if( reward_cube == 0 )
		{
			Cube.SetActive(false);
		}else
		{
			RewardTxt[2].AssignValueFromZero(reward_cube);
		}
		
		// Each playN plays its particle system and re-invokes itself, so the eight effects keep
		// repeating, each on its own period from 0.5 s to 1.2 s.
		play1();
		play2();
		play3();
		play4();
		play5();
		play6();
		play7();
		play8();
	}
	
	/// <summary>
	/// Coins always fly. Disabling the button blocks a second press and so a second credit. Each
	/// flight takes 0.2 s of delay plus 1.2 s, which is 1.4 s and finishes just before exit runs at
	/// 1.5 s.
	/// </summary>
	public void GetReward() {
		FlyItem(1, pos_coin, target_coin, flyObj_coin);
		if(reward_dia > 0 && target_dia != null)
		{
			FlyItem(2, pos_dia, target_dia, flyObj_dia);
		}
		if(reward_cube > 0 && target_cube != null) 
		{
			FlyItem(3, pos_cube, target_cube, flyObj_cube);
		}
		
		confirm_btn.interactable = false;
		Invoke("exit", 1.5f);
	}
	
	private void play1() {
		_ps[0].Play();
			Invoke("play1", 0.5f);
	}
	private void play2() {
		_ps[1].Play();
			Invoke("play2", 0.6f);
	}
	private void play3() {
		_ps[2].Play();
			Invoke("play3", 0.7f);
	}
	private void play4() {
		_ps[3].Play();
			Invoke("play4", 0.8f);
	}
	private void play5() {
		_ps[4].Play();
			Invoke("play5", 0.9f);
	}
	private void play6() {
		_ps[5].Play();
			Invoke("play6", 1.0f);
	}
	private void play7() {
		_ps[6].Play();
			Invoke("play7", 1.1f);
	}
	private void play8() {
		_ps[7].Play();
			Invoke("play8", 1.2f);
	}
	
	public void FlyItem(int type,GameObject pos,GameObject targetPosition,GameObject flyObject) {
		flyObject.transform.position = pos.transform.position + Vector3.zero;
		
		flyObject.SetActive(true);
		
		// Both middle points sit 40% of the horizontal distance toward the target, 2 and 0.5 units
		// below the start. For example, a start at x 0 and a target at x 10 put them at x 4, so
		// the icon dips down before rising to the counter.
		Vector3 v3_1 = new Vector3(pos.transform.position.x + ((targetPosition.transform.position.x - pos.transform.position.x) * 0.4f),pos.transform.position.y + -0.5f,pos.transform.position.z);
		Vector3 v3_2 = new Vector3(pos.transform.position.x + ((targetPosition.transform.position.x - pos.transform.position.x) * 0.4f),pos.transform.position.y - 2.0f,pos.transform.position.z);
		
		Vector3[] path ={pos.transform.position, v3_2, v3_1, targetPosition.transform.position};
		
			// The amount is credited in the completion callback, so the counter changes when the
			// icon arrives. The fly object is then re-centred and hidden so it can be used again.
			LeanTween.move(flyObject, path, 1.2f).setDelay(0.2f).setEase(LeanTweenType.easeInBack).setOnComplete(() =>{ 
				flyObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0,0,0);
				flyObject.SetActive(false);
				if(type == 1)
				{
					StaticDataManager.getInstance().AddCoinsValue(reward_coin);
				}else if(type == 2)
				{
					StaticDataManager.getInstance().AddDiamondValue(reward_dia);
				}else if(type == 3)
				{
					StaticDataManager.getInstance().AddSpaceCube(reward_cube);
				}
				
			});
	}

}

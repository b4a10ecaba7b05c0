/*
 * Runs the treasure-room scene: a main camera that moves between a cash display and a row of loot
 * objects, touch dragging with inertia, and the unlocking and upgrading of items paid from the
 * profile's coin-expo balance. Start registers the singleton, sets each loot object's visibility
 * and material from the user's item library, then tweens the camera from startPtr to endPtr.
 * currentCameraPtr is the shared view state: -1 is the cash view, and 0 to N-1 index
 * lootCollections, where item IDs are index+1. Update turns horizontal drags into clamped camera
 * movement and turns taps into press and click calls through raycasts. OnUnlockItem buys or
 * upgrades an item, then refreshes the matching 3D object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DataObject;

namespace AssemblyCSharp
{
	public class LootCollectionScript : MonoBehaviour
	{
		//fixed camera references
		public GameObject startPtr;//starting position at the start intro
		public GameObject endPtr;//end position for intro
		public GameObject firstPersonRoomCamera;//first person camera view to treasure cave

		//treasures
		public GameObject[] lootCollections;//all the loot items that can be selected
		public SelfRotateCamera mainCamera;//the main camera

		//main camera stuff
		public bool isPanelMode = false;//is the main panel expanded meaning there is less viewable space on the right hand side
		public GameObject cashNormalPos;//default cash position, when main panel is un expanded
		public GameObject cashSidePos;//default cash position, when main panel is expanded
		public GameObject centerCameraPos;//position to move when zooming in or out
		public TreasureMoneyLevel treasureMoney;//amount of money in the cash
		public ParticleSystem unlockParticle;//unlock animation

		//current camera view stuff
		private int currentRank = 0;//current display cash rank, used to detect if any ranking has change form the last displayed version and require refreshing

		public bool isShowing;
		/// <summary>
		/// True once horizontal movement in the current touch reaches 5% of the screen width, which
		/// marks the touch as a drag.
		/// </summary>
		private bool isOpened;
		/// <summary>
		/// True once vertical movement reaches 7.5% of the screen height; after that, dragging is
		/// blocked until the next touch begins.
		/// </summary>
		private bool IsLocked;
		/// <summary>
		/// Drag reference point. It moves only while dragging, so before a drag starts, the
		/// thresholds measure distance from the touch-down point.
		/// </summary>
		private Vector3 lastPos;
		/// <summary>
		/// Last per-frame camera x delta, reused by interia as the starting velocity.
		/// </summary>
		private float speed;
		/// <summary>
		/// Camera units moved per full screen-width drag; with a width of 1000, a 100 px drag moves
		/// the camera 1 unit.
		/// </summary>
		private float dragSpeed = 10;
		/// <summary>
		/// interia stops once the absolute speed is at or below this value.
		/// </summary>
		private float endSpeed = 0.02f;
		private int currentCameraPtr = -1;

		/// <summary>
		/// Bounds on the camera's local x, applied both while dragging and during inertia.
		/// </summary>
		public float Max_CAM_X = 22.8f;
		public float Min_CAM_X = -22.8f;
		/// <summary>
		/// Loot items pressed during the current touch, kept so each one shrinks only once and is
		/// restored on release.
		/// </summary>
		private HashSet<LootItemScripts> itemList = new HashSet<LootItemScripts>();

		/// <summary>
		/// Set in Start and cleared in OnDestroy; GetInstance returns null outside that window.
		/// TreasureMoneyLevel.UpdateCoinsValue reaches this script through it.
		/// </summary>
		private static LootCollectionScript instance = null;
		public static LootCollectionScript GetInstance(){
			return instance;
		}

		void Start()
		{
			instance = this;
			Refresh3DObject();
			MoveToStartPosition();
		}

		/// <summary>
		/// For each index a, the item ID is a+1. The object is active only if TreasureController's
		/// tools contain that ID. It is coloured only when the library holds the ID with a level
		/// above 0, and is transparent otherwise. assignID always runs before SwitchToColor,
		/// because SwitchToColor reads the level from the library by that ID.
		/// </summary>
		public void Refresh3DObject(){
			GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
			for(int a=0; a<lootCollections.Length ; a++){

				if(!TreasureController.GetInstance().GetTools().ContainsKey(a+1)){
					lootCollections[a].SetActive(false);
				}else{
					lootCollections[a].SetActive(true);
				}

				if(gp.getUserItemLibrary().ContainsKey(a+1)){
					lootCollections[a].GetComponent<LootItemScripts>().assignID(a+1);
					if(gp.getUserItemLibrary()[a+1].getGameWeaponLevel()>0){
						lootCollections[a].GetComponent<LootItemScripts>().SwitchToColor(GameText.getInstance().TreasureRoom_Items[(int)gp.getUserItemLibrary()[a+1].getGameWeaponId()-1]);
					}else{
						lootCollections[a].GetComponent<LootItemScripts>().SwitchToTransparent();
					}
				}else{
					lootCollections[a].GetComponent<LootItemScripts>().assignID(a+1);
					lootCollections[a].GetComponent<LootItemScripts>().SwitchToTransparent();
				}
			}
		}

		public void HideModel(){
			isShowing = false;
		}

		/// <summary>
		/// Snaps the camera to startPtr's pose and tweens it to endPtr over 0.7 s. It also hands
		/// StaticHelper.DispatchAfter a 0.5 s delay and a callback that expands the treasure-room
		/// panel if the panel is not already expanded.
		/// </summary>
		public void MoveToStartPosition(){
			isShowing = true;
			mainCamera.gameObject.transform.position = startPtr.transform.position;
			mainCamera.gameObject.transform.localRotation = startPtr.transform.localRotation;

			MoveToPosition(endPtr,0.7f);
			StaticHelper.DispatchAfter(this,()=>{
				if(!BigUIScript.GetInstance().IsTreasureRoomExpanded()){
					BigUIScript.GetInstance().OnClickExpandButton();
				}
			}
			,0.5f);
		}

		/// <summary>
		/// gets assigned with buttons that when clicked, will switch to the next or previous item on display as well as updating the left side notice panel with the 
		/// new treasure items details
		/// </summary>
		/// <param name="labelName">left panel of treasure gets assigned u with name of treasure item</param>
		/// <param name="labelEffect">left panel of treasure item gets assigned with cash view mode</param>
		public void MoveNextItem(Text labelName, Text labelEffect){
			gameObject.GetComponent<Camera>().enabled = true;
			firstPersonRoomCamera.SetActive(false);

			// The pointer cycles -1, 0, …, N-1, -1. With N=5, stepping from 4 gives 5, which is
			// above 4, so the pointer wraps to -1 and the cash view.
			mainCamera.StopRotate();
			currentCameraPtr++;
			if(currentCameraPtr > lootCollections.Length-1){
				currentCameraPtr = -1;
			}
			if(currentCameraPtr == -1){
				MoveToCashView(labelName,labelEffect);
			}else{
				SwitchToObject(lootCollections[currentCameraPtr]);
				// The main building table is keyed by item ID, which is index+1. The name label
				// reads "No.<id> <name>", and the effect label shows the description built from
				// the weapon type and effect value.
				GameWeapon gw_main = AchievementDatabase.getInstatnce().getMainBuildingTable()[currentCameraPtr+1];
				labelName.text = "No."+gw_main.getGameWeaponId()+" "+GameText.getInstance().TreasureRoom_Items[currentCameraPtr];
				labelEffect.text = GameText.getInstance().GetSkillEffectDesc(gw_main.getGameWeaponType(),gw_main.getGameWeaponEffectValue());
			}
		}

		/// <summary>
		/// gets assigned with buttons that when clicked, will switch to the next or previous item on display as well as updating the left side notice panel with the 
		/// new treasure items details
		/// </summary>
		/// <param name="labelName">left panel of treasure gets assigned u with name of treasure item</param>
		/// <param name="labelEffect">left panel of treasure item gets assigned with cash view mode</param>
		public void MovePreviousItem(Text labelName, Text labelEffect){
			gameObject.GetComponent<Camera>().enabled = true;
			firstPersonRoomCamera.SetActive(false);

			mainCamera.StopRotate();
			// Stepping back from -1 gives -2, which wraps to the last item (N-1). Stepping back
			// from 0 lands on -1, the cash view.
			currentCameraPtr--;
			if(currentCameraPtr < -1){
				currentCameraPtr = lootCollections.Length-1;
			}
			if(currentCameraPtr == -1){
				MoveToCashView(labelName,labelEffect);
			}else{
				SwitchToObject(lootCollections[currentCameraPtr]);
				GameWeapon gw_main = AchievementDatabase.getInstatnce().getMainBuildingTable()[currentCameraPtr+1];
				labelName.text = "No."+gw_main.getGameWeaponId()+" "+GameText.getInstance().TreasureRoom_Items[currentCameraPtr];
				labelEffect.text = GameText.getInstance().GetSkillEffectDesc(gw_main.getGameWeaponType(),gw_main.getGameWeaponEffectValue());
			}
		}

		/// <summary>
		/// Toggles between this object's camera and the first-person room camera, playing the same
		/// sound both ways. Entering first-person also stops any running iTween on the main camera.
		/// </summary>
		public void FullCameraView(){
			if(!firstPersonRoomCamera.activeInHierarchy){
				SoundFXManager.GetInstance().PlayCollectItemOrMenu();
				iTween.Stop(mainCamera.gameObject);
				gameObject.GetComponent<Camera>().enabled = false;
				firstPersonRoomCamera.SetActive(true);
			}else{
				SoundFXManager.GetInstance().PlayCollectItemOrMenu();
				gameObject.GetComponent<Camera>().enabled = true;
				firstPersonRoomCamera.SetActive(false);
			}
		}

		/// <summary>
		/// Picks the side or normal cash position according to isPanelMode, then fills the labels
		/// with the money level, the rank title and today's date as yyyy/MM/dd.
		/// </summary>
		public void MoveToCashView(Text labelName, Text labelEffect){

			if(isPanelMode){
				MoveToPosition(cashSidePos);
			}else{
				MoveToPosition(cashNormalPos);
			}

			GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
			string title = string.Empty;
			try{
				// Rank index is the floor of money level / 5, clamped to 0–27. A level of 37 gives
				// 7; a level of 200 gives 40, which is clamped to 27.
				int rankIndex = Mathf.Min(Mathf.Max(Mathf.FloorToInt(treasureMoney.GetMoneyLevel()/5),0),27);
				currentRank = rankIndex;
				title = " - "+GameText.getInstance().RankTitle[rankIndex];
			}catch(System.Exception ex){
				Debug.LogError(ex.ToString());
			}

			labelName.text = GameText.getInstance().Common_Total_Assets+" Rank. "+treasureMoney.GetMoneyLevel()+title;
			labelEffect.text = System.DateTime.Now.ToString("yyyy/MM/dd");
		}
		
		/// <summary>
		/// Called when coins change. It acts only in the cash view (pointer -1) and only when the
		/// computed rank index differs from currentRank, and then records the new rank.
		/// </summary>
		public void UpdateRankTitle(){
			int rankIndex = Mathf.Min(Mathf.Max(Mathf.FloorToInt(treasureMoney.GetMoneyLevel()/5),0),27);
			if(currentCameraPtr != -1 || currentRank == rankIndex){
				return;
			}
			GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
			string title = string.Empty;
			try{
				currentRank = rankIndex;
				title = " - "+GameText.getInstance().RankTitle[rankIndex];
			}catch(System.Exception ex){
				Debug.LogError(ex.ToString());
			}
		}

		/// <summary>
		/// Branches on whether the library already holds the item ID. A new item is bought when its
		/// next-level cost, truncated to int, is within the truncated coin-expo balance. The table
		/// entry is then copied at level 1 and added to the library. If the balance is short, a
		/// notice appears at the mouse position. The unlock voice and Refresh3DObject run on both
		/// sub-paths.
		/// </summary>
		public void OnUnlockItem(DataObject.GameWeapon item, TreasureInfoScript _TRIS = null){
			GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
			GameWeapon gw_main = AchievementDatabase.getInstatnce().getMainBuildingTable()[(int)item.getGameWeaponId()];
			bool unlockNew = false;
			if(!gp.getUserItemLibrary().ContainsKey((int)item.getGameWeaponId())){

				if((int)(double)gw_main.getGameWeaponNextLevelUpCost()<=(int)(double)gp.getUserCoinExpo()){
					GameWeapon unlock = new GameWeapon();
					unlock.copyFrom(gw_main);
					unlock.setGameWeaponLevel(1);
					gp.getUserItemLibrary().Add((int)gw_main.getGameWeaponId(),unlock);
					// The balance is written through UpdateSpaceCube and clamped at 0.
					StaticDataManager.getInstance().UpdateSpaceCube(System.Math.Max(0d,(double)gp.getUserCoinExpo() - (double)gw_main.getGameWeaponNextLevelUpCost()));
					unlockNew = true;
				}else{
					ShortNoticeWordManager.GetInstance().PlayText(Input.mousePosition,GameText.getInstance().Common_Not_Enough_Cube);
				}
				SoundFXManager.GetInstance().Play_Unlock_Voice();
			
				Refresh3DObject();
			}else{
				GameWeapon gw = gp.getUserItemLibrary()[(int)item.getGameWeaponId()];
				// An owned item upgrades only below its max level and when the FormulaUtils cost
				// for its current level is affordable. The new effect is add value × new level +
				// base effect; with a base of 10, an add of 2 and a level of 3→4, that is 18.
				int gw_cost = (int)FormulaUtils.GetCostOfUpgradeForBuildItem(gw_main.getGameWeaponNextLevelUpCost(),gw.getGameWeaponLevel());
				if(gw.getGameWeaponLevel() < gw.getGameWeaponMaxLevel() && gw_cost<=gp.getUserCoinExpo()){
					gw.setGameWeaponLevel(gw.getGameWeaponLevel()+1);
					gw.setGameWeaponEffectValue(gw_main.getGameWeaponNextLevelAddValue() * gw.getGameWeaponLevel() + gw_main.getGameWeaponEffectValue());
					StaticDataManager.getInstance().UpdateSpaceCube(System.Math.Max(0d,(double)gp.getUserCoinExpo() - gw_cost));

					GameObject lootItem = lootCollections[(int)gw_main.getGameWeaponId()-1];
					lootItem.GetComponent<LootItemScripts>().LevelUpShake();
					lootItem.GetComponent<LootItemScripts>().SwitchToColor(GameText.getInstance().TreasureRoom_Items[(int)gw_main.getGameWeaponId()-1]);

					if(_TRIS!=null){
						_TRIS.PlayFx();
					}

				}
			}
			// Only after a successful new unlock: the pointer is set to the item's index (the
			// camera is not moved), the reveal coroutine starts, the intro and mission board are
			// notified, and the game is saved immediately.
			if(unlockNew){
				SoundFXManager.GetInstance().PlayCashout();
				GameObject lootItem = lootCollections[(int)gw_main.getGameWeaponId()-1];
				lootItem.GetComponent<LootItemScripts>().assignID((int)gw_main.getGameWeaponId());
				currentCameraPtr = (int)gw_main.getGameWeaponId()-1;
				StartCoroutine(UnlockItem(lootItem,gw_main.getGameWeaponType(),gw_main.getGameWeaponEffectValue(),gw_main));

				IntroManager.GetInstance().OnTreasureRoomUnlock();
				MissionBoard.GetInstance().OnUnlockTreasureItem();
				if(_TRIS!=null){
					_TRIS.PlayFx();
				}
				SaveDataManager.SaveGame_Now();
			}
		}


		/// <summary>
		/// make the newly unlocked item pop itself and perform the animation
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="lootItem">Loot item.</param>
		/// <param name="effectId">Effect identifier.</param>
		/// <param name="effectValue">Effect value.</param>
		private IEnumerator UnlockItem(GameObject lootItem, int effectId, double effectValue, GameWeapon req){
			// Waits 0.5 s, then activates and colours the item and spawns an unlock particle clone
			// at the item's origin. Stop then Play restarts the particles, and the clone is
			// destroyed after 3 s. The item gets a punch scale of its current x scale over 0.6 s.
			// The effect notice truncates the value, so 12.7 shows as 12. Setting 130 is then
			// refreshed and hero costs are recalculated.
			yield return new WaitForSeconds(.5f);
			lootItem.SetActive(true);
			lootItem.GetComponent<LootItemScripts>().SwitchToColor(GameText.getInstance().TreasureRoom_Items[(int)req.getGameWeaponId()-1]);
			GameObject unlockParticleClone = (GameObject)Instantiate(unlockParticle.gameObject);
			unlockParticleClone.transform.parent = lootItem.transform;
			unlockParticleClone.transform.localPosition = new Vector3(0,0,0);
			unlockParticleClone.GetComponent<ParticleSystem>().Stop();
			unlockParticleClone.GetComponent<ParticleSystem>().Play();
			Destroy(unlockParticleClone,3f);
			float scal = lootItem.transform.localScale.x;
			iTween.PunchScale(lootItem, iTween.Hash("x",scal,"y",scal,"z",scal,"time",0.6));
			SoundFXManager.GetInstance().PlayUnlockRaisingItem();
			GameObject.Find("CanvasMessager").GetComponent<SelfFadingNotice>().ShowNotice(GameText.getInstance().SuperTool_Effect[effectId-1],0,(int)effectValue,"+%",-426f,100f);

			//unlock more
			StaticDataManager.setUserSettingMapValue(130,FormulaUtils.GetCurrentOpenedBuildItem());

			GameProfile gp = StaticDataManager.getInstance().GetGameProfile();
			FormulaUtils.RefreshAllHeroCost(gp);
			FormulaUtils.RefreshMainHero(gp);

		}


		/// <summary>
		/// Clears the singleton and drops the object references when the scene object is destroyed.
		/// </summary>
		void OnDestroy(){
			instance = null;
			for(int a=0; a<lootCollections.Length;a++){
				lootCollections[a] = null;

			}
			lootCollections = null;
			mainCamera = null;
		}

		/// <summary>
		/// Records the panel mode, then re-centres on the current item, or moves to the cash
		/// position that matches the new mode.
		/// </summary>
		public void TriggerExpand(bool isExpand){
			mainCamera.StopRotate();
			isPanelMode = isExpand;
			if(currentCameraPtr > -1){
				//direct to respective item
				SwitchToObject(lootCollections[currentCameraPtr]);
			}else{
				if(isPanelMode){
					MoveToPosition(cashSidePos);
				}else{
					MoveToPosition(cashNormalPos);
				}
			}
		}

		/// <summary>
		/// Resolves the weapon through the table to its ID, then uses index ID-1.
		/// </summary>
		public void SwitchToObject(GameWeapon lootObject){
			GameWeapon gw_main = AchievementDatabase.getInstatnce().getMainBuildingTable()[(int)lootObject.getGameWeaponId()];
			SwitchToObject(lootCollections[(int)gw_main.getGameWeaponId()-1]);
		}

		/// <summary>
		/// Moves only the camera's x, to 1.2 units right of the object, leaving y and z and the
		/// iTween timing at their defaults.
		/// </summary>
		public void SwitchToObject(GameObject lootObject){

			iTween.MoveTo(mainCamera.gameObject,iTween.Hash("x",lootObject.transform.position.x+1.2f));
		}

		private void MoveToPosition(GameObject target){
			MoveToPosition(target,1f);
		}

		/// <summary>
		/// Position and rotation tween in parallel with the same ease and duration. Rotation
		/// targets the target's world Euler angles.
		/// </summary>
		private void MoveToPosition(GameObject target, float timeToMove){
			iTween.MoveTo(mainCamera.gameObject,iTween.Hash("x",target.transform.position.x,
			                                                "y",target.transform.position.y,
			                                                "z",target.transform.position.z,
			                                                "easetype",iTween.EaseType.easeOutCubic,
			                                                "time",timeToMove));

			iTween.RotateTo(mainCamera.gameObject,iTween.Hash("x",target.transform.rotation.eulerAngles.x,
			                                                  "y",target.transform.rotation.eulerAngles.y,
			                                                  "z",target.transform.rotation.eulerAngles.z,
			                                                  "easetype",iTween.EaseType.easeOutCubic,
			                                                  "time",timeToMove));
		}

		void Update(){
			// A new touch stops the inertia and clears the drag flag, the vertical lock and the speed.
			if(Input.GetMouseButtonDown(0)){
				lastPos = Input.mousePosition;
				CancelInvoke("interia");
				isOpened = false;
				IsLocked = false;
				speed = 0;
			}
			// While the button is held, the gesture is classified from the movement since lastPos:
			// a horizontal move past the threshold drags the camera, and anything else is treated
			// as pressing items under the pointer.
			if(Input.GetMouseButton(0)){
				Vector3 currPos = Input.mousePosition;
				Vector3 target = mainCamera.transform.localPosition;
				if(lastPos.x-currPos.x >= 0.05f*Screen.width || lastPos.x-currPos.x <= (-0.05f*Screen.width)){
					isOpened = true;
				}
				if(lastPos.y-currPos.y >= (0.075f*Screen.height) || lastPos.y-currPos.y <= (-0.075f*Screen.height)){
					IsLocked = true;
				}
				if(isOpened && !IsLocked){
					// Example: width 1000 and dragSpeed 10 give 0.01 per pixel. A 50 px finger
					// move to the left adds 0.5 to the camera x, clamped, and stores 0.5 as speed.
					float NewSpeedAdj = (1.0f/(float)Screen.width * dragSpeed);
					mainCamera.transform.localPosition = new Vector3(Mathf.Min(Mathf.Max(Min_CAM_X,target.x+((lastPos.x-currPos.x)*NewSpeedAdj)),Max_CAM_X),target.y,target.z);
					speed = (lastPos.x-currPos.x)*NewSpeedAdj;
					lastPos = Input.mousePosition;
				}else{
					// Raycasts from the main camera. A newly hit LootItemScripts gets OnPressItem
					// once per touch, because itemList filters repeats.
					Ray ray_DR = mainCamera.gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
					RaycastHit hit_DR;
					if(Physics.Raycast(ray_DR,out hit_DR)){
						if(hit_DR.collider.gameObject.GetComponent<LootItemScripts>() != null){
							LootItemScripts reff = hit_DR.collider.gameObject.GetComponent<LootItemScripts>();
							if(!itemList.Contains(reff)){
								itemList.Add(reff);
								hit_DR.collider.gameObject.GetComponent<LootItemScripts>().OnPressItem();
							}
						}
					}
				}
			}
			// Releasing a drag starts inertia after 0.05 s. Otherwise the release is a tap: the
			// item hit gets OnClickItem, every other pressed item is restored, and the list is
			// cleared.
			if(Input.GetMouseButtonUp(0)){
				if(isOpened && !IsLocked){
					isOpened = false;
					CancelInvoke("interia");
					Invoke("interia",0.05f);
				}else{
					Ray ray_DR = mainCamera.gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
					RaycastHit hit_DR;
					if (Physics.Raycast(ray_DR, out hit_DR))
					{
						LootItemScripts reff  = hit_DR.collider.gameObject.GetComponent<LootItemScripts>();
						if(reff != null){
							reff.OnClickItem();
							foreach(LootItemScripts item in itemList){
								if(!item.Equals(reff)){
									item.OnLeaveArea();
								}
							}
							itemList.Clear();
						}
					}
				}
			}
		}

		/// <summary>
		/// Each step cuts speed by 10% before applying it, with clamping, and reschedules itself
		/// every 0.02 s. A start speed of 0.5 drops to 0.02 or below after 31 steps, and then it
		/// stops.
		/// </summary>
		void interia(){
			speed = speed * 0.90f;
			Vector3 target = mainCamera.transform.localPosition;
			mainCamera.transform.localPosition = new Vector3(Mathf.Min(Mathf.Max(Min_CAM_X,target.x+(speed)),Max_CAM_X),target.y,target.z);
			if(speed<=endSpeed && speed>=(-endSpeed)){
				speed = 0;
				CancelInvoke("interia");
			}else{
				Invoke("interia",0.02f);
			}
		}
	}
}

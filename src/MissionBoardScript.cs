/*
 * Shows the player's current group of ten missions on a text item and punches its scale,
 * refreshing whenever the mission id changes through the subscription made in Awake.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using ES2Types;
using DataObject;

public class MissionBoardScript : MonoBehaviour {
	public TextInputter TI;
	
	private void init() {
		StaticDataManager.getInstance().SubscribeMissionId(updateStage);
	}
	
	void Awake() {
		init ();
	}
	void Start(){
		
	}
	public void OnReady() {
		Setup ();
	}
	
	public void Setup() {
		updateStage();
	}
	
	
	private void updateStage(){
		GameProfile gameProfile = StaticDataManager.getInstance().GetGameProfile();		
		// Missions are grouped by ten: id 23 gives ceil(2.3) = 3, id 20 gives 2, and id 0 gives 0.
		int catIndex = Mathf.CeilToInt(((float)gameProfile.getUserCurrentMissionId()/10));
		
		TI.PutText(0, ""+catIndex);
		iTween.PunchScale(TI.TextItems[0],  iTween.Hash("x", 1.4f,
			                                                "y", 1.4f,
		        
		                                                "time", 0.8f));
	}
	
	
	
}

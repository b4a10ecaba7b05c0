using UnityEngine;
using DataObject;

/// <summary>
/// A row of the element-mission list: the event's id and progress (enemies beaten in it). A tap
/// closes the list and starts the event's mission.
/// </summary>
public class ElementStageRow : MonoBehaviour {

	public TextInputter TI;

	private int eventId;

	public void Setup(GameEvent current) {
		eventId = current.getGameEventId ();
		TI.PutText (0, eventId);
		TI.PutText (1, (int)current.getGameEventLevel ());
	}

	public void OnTap() {
		BigUIScript.GetInstance ().UiCenter ("None");
		MissionManager.GetInstance ().RunNextMission_ElementMission (eventId, ElementStageScript.UnlockRequirement (eventId), new MissionSet ());
	}
}

using System.Collections.Generic;
using UnityEngine;
using DataObject;

/// <summary>
/// The element-mission list (Resources "MelsatixPrefab/ElementStage"): a row for each event mission
/// of the profile (GameProfile's userEventMissionMap) with its progress. This project has three
/// events; event n opens with the nth region, at mission 10(n-1)+1.
/// </summary>
public class ElementStageScript : MonoBehaviour {

	public const int EVENTS = 3;

	public GameObject rowTemplate;

	/// <summary>The mission from which the event is open: the first of its region.</summary>
	public static int UnlockRequirement(int eventId) {
		return (eventId - 1) * 10 + 1;
	}

	/// <summary>
	/// Adds the events the current mission has opened to the profile, then copies the row for each
	/// of its events.
	/// </summary>
	public void Opening() {
		GameProfile profile = StaticDataManager.getInstance ().GetGameProfile ();
		Dictionary<int, GameEvent> events = profile.getUserEventMissionMap ();
		for (int id = 1; id <= EVENTS; id++) {
			if (profile.getUserCurrentMissionId () >= UnlockRequirement (id) && !events.ContainsKey (id)) {
				GameEvent opened = new GameEvent ();
				opened.setGameEventId (id);
				events.Add (id, opened);
			}
		}
		rowTemplate.SetActive (false);
		foreach (GameEvent current in events.Values) {
			GameObject row = Instantiate (rowTemplate) as GameObject;
			row.transform.SetParent (transform, false);
			row.SetActive (true);
			row.GetComponent<ElementStageRow> ().Setup (current);
		}
	}
}

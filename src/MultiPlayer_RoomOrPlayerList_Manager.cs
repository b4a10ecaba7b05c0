/*
 * Builds a vertical list with one row per profile. setUpList first destroys the previous rows
 * through cleanRows, then sizes the content to 105 units per row and positions it. Each new row is
 * stacked 105 units lower than the one before it.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using EVP;

public class MultiPlayer_RoomOrPlayerList_Manager : MonoBehaviour
{
	public GameObject rowObject;

	private List<GameObject> rowObjectList = new List<GameObject> ();

	public void setUpList (List<MiniUserProfile> rowList)
	{
		cleanRows ();

		// The height is never below 525: 3 rows give 525 and 8 rows give 840.
		GetComponent<RectTransform> ().sizeDelta = new Vector2 (GetComponent<RectTransform> ().sizeDelta.x, Mathf.Max (525, 105 * rowList.Count));
		GetComponent<RectTransform> ().localPosition = new Vector3 (GetComponent<RectTransform> ().localPosition.x, -GetComponent<RectTransform> ().sizeDelta.y / 2, 1f);

		// The first row's centre sits 55 below the top edge, so a height of 840 gives 420 − 55 =
		// 365.
		float refValue = GetComponent<RectTransform> ().sizeDelta.y / 2 - 55;

		int count = 0;

		foreach (MiniUserProfile mup in rowList) {

			GameObject tempObject = (GameObject)Instantiate (rowObject);
			rowObjectList.Add (tempObject);
			tempObject.transform.parent = gameObject.transform;
			tempObject.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);
			tempObject.GetComponent<RectTransform> ().localPosition = new Vector3 (0, refValue - count * 105, 0);
			tempObject.GetComponent<MultiPlayer_ScrollObject> ().setUp (mup);
			count++;
		}

	}

	/// <summary>
	/// Destroys every tracked row, so repeated calls to setUpList don't pile up rows.
	/// </summary>
	private void cleanRows ()
	{
		if (rowObjectList.Count > 0) {
			for (int i = 0; i < rowObjectList.Count; i++) {
				GameObject removeObject = rowObjectList [i];
				removeObject.GetComponent<MultiPlayer_ScrollObject> ().removeObject ();
			}
		}

		rowObjectList.Clear ();
		rowObjectList = new List<GameObject> ();
	}

}

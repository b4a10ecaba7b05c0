/*
 * Builds a vertical list of mission rows from the multiplayer mission table, one instantiated row
 * prefab per mission, and sizes its own rect to fit them. The rows are kept so the selection can
 * be refreshed in place, or the whole list removed and rebuilt.
 */
using System.Collections.Generic;
using DataObject;
using UnityEngine;

public class MultiPlayer_MissionList : MonoBehaviour
{
    public GameObject rowObject;
    List<GameObject> rowObjectList = new List<GameObject>();

    public void setUpList(int selectingMission)
    {
        cleanRows();
        Dictionary<int, MissionSet> missionTable = MultiPlayerMissionDatabase.getInstatnce().getMissionTable();
        // The height is 105 per row but never below 525, e.g. 3 missions give 525 and 8 give 840.
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().sizeDelta.x, Mathf.Max(525, 105 * missionTable.Count));
        // Y is set to minus half the height, e.g. -420 for a height of 840.
        gameObject.GetComponent<RectTransform>().localPosition = new Vector3(gameObject.GetComponent<RectTransform>().localPosition.x, -gameObject.GetComponent<RectTransform>().sizeDelta.y / 2, 1);
        // The first row's y is 55 below half the height, e.g. 365 for 840, and each later row is
        // 105 lower. Row order follows the dictionary's enumeration order.
        float startHeight = gameObject.GetComponent<RectTransform>().sizeDelta.y / 2 - 55;
        int i = 0;
        foreach (MissionSet ms in missionTable.Values)
        {
            GameObject newObject = Instantiate(rowObject) as GameObject;
            rowObjectList.Add(newObject);
            newObject.transform.parent = gameObject.transform;
            newObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            newObject.GetComponent<RectTransform>().localPosition = new Vector3(0, startHeight - i * 105, 0);
            newObject.GetComponent<MultiPlayer_MissionListObject>().setUp(ms, selectingMission);
            i++;
        }
    }

    public void RefreshList(int selectingMission)
    {
        if (rowObjectList.Count > 0)
        {
            for (int i = 0; i < rowObjectList.Count; i++)
            {
                GameObject newObj = rowObjectList[i];
                // Only updates which mission shows as selected; the rows are not rebuilt.
                newObj.GetComponent<MultiPlayer_MissionListObject>().freahSelectMission(selectingMission);
            }
        }
    }

    /// <summary>
    /// Each row is removed through its own removeObject before the list is emptied.
    /// </summary>
    private void cleanRows()
    {
        if (rowObjectList.Count > 0)
        {
            for (int i = 0; i < rowObjectList.Count; i++)
            {
                GameObject newObj = rowObjectList[i];
                newObj.GetComponent<MultiPlayer_MissionListObject>().removeObject();
            }
        }
        rowObjectList.Clear();
        rowObjectList = new List<GameObject>();
    }
}

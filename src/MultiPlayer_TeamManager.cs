/*
 * Keeps one static team roster of at most four profiles, shared by every caller. getTeamIndex
 * turns a member's position into a slot number. getAllTeamMemberString serializes the roster as
 * "id:name:ip:time" entries joined by '='.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using AssemblyCSharp;

public class MultiPlayer_TeamManager : MonoBehaviour
{

	private static List<MiniUserProfile> teamList = new List<MiniUserProfile> ();

	public static int getTeamIndex (string teamMateID)
	{
		int teamIndex = 2;
		// 2 是因為要避開自己隊員的號碼 (自己是1號)

		foreach (MiniUserProfile mup in teamList) {
			if (mup.getUserID () == teamMateID) {
				// The first member gets 2 and the second gets 3. Later or unknown ids are capped
				// at 4.
				return Mathf.Min (teamIndex, 4);
			}
			teamIndex++;
		}
		return Mathf.Min (teamIndex, 4);
	}

	public static void cleanTeamList ()
	{
		// This replaces the list object, so a list obtained earlier from getTeamList keeps the old
		// members.
		teamList = new List<MiniUserProfile> ();
	}

	public static List<MiniUserProfile> getTeamList ()
	{
		return teamList;
	}

	public static string getAllTeamMemberString ()
	{
		string teamMemberString = string.Empty;
		foreach (MiniUserProfile mup in teamList) {
			string memberString = mup.getUserID () + ":" + mup.getUserName () + ":" + 
				mup.getUserIP () + ":" + mup.getUserlastOnlineTime ();
			if (teamMemberString == string.Empty) {
				teamMemberString = memberString;
			} else {
				teamMemberString = teamMemberString + "=" + memberString;
			}
		}
		return teamMemberString;
	}

	public static bool addTeamMember (MiniUserProfile newMember)
	{
		// A fifth member is rejected with false and the roster is left unchanged.
		if (teamList.Count >= 4) {
			return false;
		}

		teamList.Add (newMember);
		return true;
	}
}

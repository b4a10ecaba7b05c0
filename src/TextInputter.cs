using System;
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Fills the labels of a view by index. Each entry of TextItems is a label object carrying a Text
/// and, for counting numbers, a SelfTextCountingLabel. Numbers go to the counting label when there
/// is one, else they are formatted into the Text. An index the view does not have is logged and
/// skipped.
/// </summary>
public class TextInputter : MonoBehaviour
{
	public GameObject[] TextItems = new GameObject[0];

	public void PutText (int index, string value)
	{
		GameObject item = GetItem (index);
		if (item == null) {
			return;
		}
		Text label = item.GetComponent<Text> ();
		if (label != null) {
			label.text = value;
		}
	}

	public void PutText (int index, int value)
	{
		PutNumber (index, value, value.ToString ());
	}

	public void PutText (int index, ObscuredDouble value)
	{
		PutNumber (index, value, FormatUtils.FormatCostNoSign (value));
	}

	/// <summary>
	/// A time left, shown as hours:minutes:seconds; a negative span shows as zero.
	/// </summary>
	public void PutText (int index, TimeSpan value)
	{
		PutText (index, FormatTime (value));
	}

	/// <summary>
	/// A caption followed by a time left, e.g. "Revive in 00:04:59".
	/// </summary>
	public void PutText (int index, string prefix, TimeSpan value)
	{
		PutText (index, prefix + " " + FormatTime (value));
	}

	public void SetEnable (int index, bool enable)
	{
		GameObject item = GetItem (index);
		if (item != null) {
			item.SetActive (enable);
		}
	}

	private void PutNumber (int index, double value, string text)
	{
		GameObject item = GetItem (index);
		if (item == null) {
			return;
		}
		SelfTextCountingLabel counter = item.GetComponent<SelfTextCountingLabel> ();
		if (counter != null) {
			counter.AssignValue (value);
		} else {
			PutText (index, text);
		}
	}

	private GameObject GetItem (int index)
	{
		if (TextItems == null || index < 0 || index >= TextItems.Length || TextItems [index] == null) {
			Debug.LogWarning ("TextInputter on " + gameObject.name + " has no text item " + index);
			return null;
		}
		return TextItems [index];
	}

	private static string FormatTime (TimeSpan value)
	{
		if (value.Ticks < 0) {
			value = TimeSpan.Zero;
		}
		return string.Format ("{0:00}:{1:00}:{2:00}", (int)value.TotalHours, value.Minutes, value.Seconds);
	}
}

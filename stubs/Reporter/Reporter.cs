// Stand-in for the in-game log viewer's Reporter (global namespace): it would draw the collected log
// on screen; headless, a draw only counts the log lines it would show (Engine.Log).
using UnityEngine;

public class Reporter : MonoBehaviour
{
	public bool show;

	/// <summary>The number of log lines the last draw would have shown.</summary>
	public int drawnLines;

	public void OnGUIDraw()
	{
		drawnLines = show ? Engine.Log.Count : 0;
	}
}

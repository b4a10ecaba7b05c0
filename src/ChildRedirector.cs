using UnityEngine;

/// <summary>
/// Gives scripts indexed access to the children of a view without looking them up by name. The
/// view fills ObjectMap; an index outside it gives null and is logged.
/// </summary>
public class ChildRedirector : MonoBehaviour
{
	public GameObject[] ObjectMap = new GameObject[0];

	public GameObject GetObject (int index)
	{
		if (ObjectMap == null || index < 0 || index >= ObjectMap.Length) {
			Debug.LogWarning ("ChildRedirector on " + gameObject.name + " has no object " + index);
			return null;
		}
		return ObjectMap [index];
	}

	public void SetObjectActive (int index, bool active)
	{
		GameObject target = GetObject (index);
		if (target != null) {
			target.SetActive (active);
		}
	}
}

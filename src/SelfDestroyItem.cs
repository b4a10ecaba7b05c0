/*
 * Destroys its object timeToRemove seconds after Start, 4 by default.
 */
using UnityEngine;

public class SelfDestroyItem: MonoBehaviour
{
	public float timeToRemove = 4.0f;
	void Start()
	{
		GameObject.Destroy( this.gameObject, timeToRemove);
	}
}

using UnityEngine;

/// <summary>
/// Holds no logic at all; Start and Update are empty.
/// </summary>
public class BuyStoneScipt : MonoBehaviour {



	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

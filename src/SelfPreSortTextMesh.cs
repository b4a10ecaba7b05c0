/*
 * Sets the Renderer's sortingOrder from the inspector value each time the component is validated,
 * and again through StaticHelper.DispatchAfter with 0.2 after Start.
 */
using UnityEngine;
using AssemblyCSharp;

public class SelfPreSortTextMesh : MonoBehaviour {

	public int sortingOrder = 20;

	// Use this for initialization
	void Start () {
		StaticHelper.DispatchAfter (this, delegate {
			gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;

		}, 0.2f);
	}

	void OnValidate () {
		gameObject.GetComponent<Renderer>().sortingOrder = sortingOrder;
	}
}

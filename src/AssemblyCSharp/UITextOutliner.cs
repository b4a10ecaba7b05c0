/*
 * Half a second after start, clones referenceObject as a black duplicate of this TextMesh's text,
 * size and font, and parents it under this object at a fixed small offset.
 */
using System;
using UnityEngine;
namespace AssemblyCSharp
{
	public class UITextOutliner : MonoBehaviour 
	{
		public GameObject referenceObject;
		public UITextOutliner()
		{

		}
		void Start () {
			Invoke ("AddOutline", 0.5f);
		}
		void AddOutline()
		{
			TextMesh reference = this.GetComponent<TextMesh> ();
			string text = reference.text;
			int fontSize = reference.fontSize;
			Font font = reference.font;

			// referenceObject must carry a TextMesh, since every copy step below reads it.
			GameObject copy = UnityEngine.Object.Instantiate (referenceObject);
			copy.GetComponent<TextMesh> ().text = text;
			copy.GetComponent<TextMesh> ().color = Color.black;
			copy.GetComponent<TextMesh> ().fontSize = fontSize;
			copy.GetComponent<TextMesh> ().font = font;
			copy.transform.SetParent (this.gameObject.transform);
			// Snapping to the parent's world position is then replaced by the local offset (0.42,
			// -0.43, 0.003), with unit scale and no rotation relative to this object.
			copy.transform.position = this.gameObject.transform.position; 
			copy.transform.localScale = Vector3.one;
			copy.transform.localRotation = Quaternion.Euler(0,0,0);
			copy.transform.localPosition= new Vector3(0.42f,-0.43f,0.003f);
		}

}
}

/*
 * Sets the attached UI Text to a fixed version string at start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	public class VersionLabel : MonoBehaviour 
	{
		public VersionLabel()
		{
			
		}

		// Use this for initialization
		void Start () 
		{
			GetComponent <Text>().text = "ver 1.0.9";
		}
	}
}

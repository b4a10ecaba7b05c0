/*
 * Shows one dressItems entry at a time by hiding the previous item before activating the indexed
 * one.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class DressSystem : MonoBehaviour
	{
		public GameObject[] dressItems;
		GameObject currentDressItem;

		public void SwitchToDress (int index)
		{
			if (currentDressItem != null) {
				currentDressItem.SetActive (false);
			}
			currentDressItem = dressItems [index];
			currentDressItem.SetActive (true);
		}
	}
}

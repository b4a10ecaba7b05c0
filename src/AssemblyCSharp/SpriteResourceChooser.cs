/*
 * Loads the prefab named item[key] under Resources/sprites and returns its SpriteRenderer's
 * sprite, or null when key is past the array's end.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class SpriteResourceChooser : MonoBehaviour
	{

		public string[] item = new string[5];
		private GameObject currentItem;

		public Sprite ChooseSprite(int key)
		{
			if (item.Length <= key)
			{
				return null;
			}
			string text = item[key];
			currentItem = (Resources.Load("sprites/" + text) as GameObject);
			Resources.UnloadUnusedAssets();
			return currentItem.GetComponent<SpriteRenderer>().sprite;
		}
	}
}

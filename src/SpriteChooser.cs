/*
 * Sets this object's Image sprite from the item array by index, or clears it.
 */
using UnityEngine;
using UnityEngine.UI;


public class SpriteChooser : MonoBehaviour {
	public int ID;
	public Sprite[] item = new Sprite[5];

	/// <summary>
	/// The parameter ID hides the field; an index past the end logs an error and leaves the sprite
	/// unchanged.
	/// </summary>
	public void ChangeSprite(int ID) {
        if (ID < item.Length) {
            this.gameObject.GetComponent<Image>().sprite = item[ID];
        } else {
            Debug.LogError("The ID is not available! Item length = " + item.Length + " ,you are calling : " + ID + " , the gameObject name is : " + this.gameObject.name);
        }
	}
	public void Clear() {
		this.gameObject.GetComponent<Image>().sprite = null;
	}
	
	public int getLength() {
		return item.Length;
	}

    public Sprite GetSprite(int ID) {
        if (ID < item.Length) {
            return item[ID];
        } else {
            return null;
        }
    }

}

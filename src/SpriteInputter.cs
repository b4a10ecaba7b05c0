/*
 * Sets the Image sprite of the GameObject at index _id in SpriteCarrier.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteInputter : MonoBehaviour {
    public GameObject[] SpriteCarrier = new GameObject[10];
    public void PutSprite(int _id, Sprite _s) {
        SpriteCarrier[_id].GetComponent<Image>().sprite = _s;
    }
}

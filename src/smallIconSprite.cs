/*
 * Holds a sprite array set in the inspector and returns sprites by index. An index outside the
 * array logs an error and returns null.
 */
using UnityEngine;

public class smallIconSprite : MonoBehaviour
{
	public Sprite[] smallIconSprites;
	public string Identifier;

	public Sprite[] GetAllSprite(){
		return smallIconSprites;
	}

	public Sprite GetSprite(int _i){
		if(_i >= smallIconSprites.Length || _i < 0){
			CatLog.LogError("SmallIconSprite Error: Inputter Error Pos = " + _i + " But the lenght is " + smallIconSprites.Length);
			return null;
		}

		return smallIconSprites[_i];
	}

	public Sprite GetSprite(long _i){

		// The long index is truncated to int before the same bounds check.
		_i = (int)_i;
		if(_i >= smallIconSprites.Length || _i < 0){
			CatLog.LogError("SmallIconSprite Error: Inputter Error Pos = " + _i + " But the lenght is " + smallIconSprites.Length);
			return null;
		}
		
		return smallIconSprites[_i];
	}
}

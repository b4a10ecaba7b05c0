/*
 * Builds platform-specific paths for downloaded images, text files and asset bundles, and turns
 * card, weapon, event and tool IDs into image paths. Texture loads go to the WWWITEM singleton,
 * whose coroutines set the loaded image as the sprite on the object passed in. These methods
 * therefore return before the image arrives. The sprite helpers wrap Sprite.Create with different
 * pivots for centered images and bars. The static isMelsatixTest flag switches Android between
 * persistent storage and streaming assets.
 */
using System;
using System.IO;
using UnityEngine;
using DataObject;
using XmlDataManager;
using UnityEngine.UI;
using Spine;

namespace HelperMethods
{
	public class ImageFileUtils
	{
		//-------------------------------------------
		/**
		* 카드 구조에서 2가지 필드만 추가해줘도 이미지 파일을 다운로드 받을 수 있는지
		* 테스트 할 때 쓰는 플래그
		* 
		* true: server image download
		* false: 구형 방식의 image download 
		**/
		private static bool isMelsatixTest = false;
		
		//--------------------------------------------------------------
		public string imageUtils_CardIdToString(int cardID) {
			// Zero-pads to three digits: 7 gives "007", 42 gives "042", and 123 stays "123".
			if (cardID >= 100) {
				return string.Empty+cardID;
				
			}
			else if (cardID >=10) {
				return "0"+cardID;
			}
			else if (cardID <10) {
				return "00"+cardID;
			}
			return string.Empty+cardID;
		}

		//--------------------------------------------------------------
		public void imageUtils_getCharacterWeaponTexture(long characterWeaponUID, GameObject obj)
		{
			UserCharacterWeapon uwData = UserCharWeaponDataBase.getInstatnce ().getWeaponMap () [characterWeaponUID];
			string fileName = string.Empty;
			// The file name is an element letter (A to D for elements 1 to 4, nothing otherwise)
			// followed by a two-digit universal ID. For example, element 2 with ID 7 gives
			// Character_item_B07.png.
			switch (uwData.getCharWeaponElement ()) {
			case 1:
				fileName += "A";
				break;
			case 2:
				fileName += "B";
				break;
			case 3:
				fileName += "C";
				break;
			case 4:
				fileName += "D";
				break;
			default:
				break;
			}

			if (uwData.getCharWeaponUniversialID () < 10) {
				fileName += "0" + uwData.getCharWeaponUniversialID ();
			} else {
				fileName += string.Empty + uwData.getCharWeaponUniversialID ();
			}

			string path = imageUtils_getReadFilePath_DNItem () + "/charWeaponIcon/Character_item_"+fileName+".png";

			WWWITEM.Instance.imageUtils_getTextureByPath(path, obj);
		}

		//--------------------------------------------------------------
		public void imageUtils_getBattleCharacterTexture(int cardId, GameObject obj)
		{
			// Only the last four digits of the card ID are kept: 10123 becomes 123, giving
			// battle_character_123.png, while 5 gives battle_character_005.png.
			cardId %= 10000;

			string path = imageUtils_getReadFilePath_DNItem () + "/battle_character/battle_character_" + imageUtils_CardIdToString(cardId) + ".png";

			WWWITEM.Instance.imageUtils_getTextureByPath(path, obj);
		}
		
		//--------------------------------------------------------------
		public void imageUtils_getTeamCharacterTexture(int cardId, GameObject obj)
		{
			cardId %= 10000;

			string path = imageUtils_getReadFilePath_DNItem () + "/team_character/team_character_" + imageUtils_CardIdToString(cardId) + ".png";

			WWWITEM.Instance.imageUtils_getTextureByPath(path, obj);
		}

		//--------------------------------------------------------------
		public void imageUtils_getPanelCharacterTextureWithCache(int cardId, GameObject obj) {
			cardId %= 10000;

			string path = imageUtils_getReadFilePath_DNItem () + "/panel_character/panel_character_" + imageUtils_CardIdToString(cardId) + ".png";
			
			// Builds the same path as imageUtils_getPanelCharacterTexture, but also passes the
			// card ID to the cache loader.
			WWWITEM.Instance.imageUtils_getTextureByPathWithCache(cardId, path, obj);
		}
		
		//--------------------------------------------------------------
		public void imageUtils_getPanelCharacterTexture(int cardId, GameObject obj)
		{
			cardId %= 10000;

			string path = imageUtils_getReadFilePath_DNItem () + "/panel_character/panel_character_" + imageUtils_CardIdToString(cardId) + ".png";
			
			WWWITEM.Instance.imageUtils_getTextureByPath(path, obj);
		}

		//--------------------------------------------------------------
		public void imageUtils_getSmallCharacterTexture(int cardId, GameObject obj)
		{
			cardId %= 10000;

			string path = imageUtils_getReadFilePath_DNItem () + "/small_character/small_character_" + imageUtils_CardIdToString(cardId) + ".png";
			
			WWWITEM.Instance.imageUtils_getTextureByPath(path, obj);
		}
		
		//--------------------------------------------------------------
		public void imageUtils_getEventBannerTexture(int  eventID, GameObject obj)
		{
			// The event ID is not padded: ID 3 gives EventBanner_E3.png.
			string path = imageUtils_getReadFilePath_DNItem () + "/eventBanner/EventBanner_E" + eventID + ".png";
			
			WWWITEM.Instance.imageUtils_getTextureByPath(path, obj);
		}
		
		//--------------------------------------------------------------
		public static string imageUtils_FilePath()
		{
			// Root storage folder: Android persistent data, or streaming assets under the test
			// flag; the iOS temporary cache; and Resources under the data path on every other
			// platform.
			if (Application.platform == RuntimePlatform.Android)
			{
				if (!isMelsatixTest)
					return Application.persistentDataPath;
				else
					return Application.streamingAssetsPath;
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				return Application.temporaryCachePath;
			}
			else{
				String streamPath = Application.dataPath + "/Resources";
				return streamPath;
			}
		}

		//--------------------------------------------------------------
		public string imageUtils_getReadFilePath_DNItem()
		{
			
			if (Application.platform == RuntimePlatform.Android)
			{
				if (!isMelsatixTest)
					return "file://" + imageUtils_FilePath() + "/DownloadItems";
				else
					return imageUtils_FilePath() + "/DownloadItems";
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return "file://" + imageUtils_FilePath() + "/DownloadItems";
			}
			else
			{
				string s = Application.streamingAssetsPath;
				// Maps the StreamingAssets folder to a sibling folder, so .../StreamingAssets
				// becomes .../BundleItem/DownloadItems.
				s = s.Replace("StreamingAssets", "BundleItem/DownloadItems");
				
				return "file://" + s;
			}
		}

		//--------------------------------------------------------------
		/**
		*
		* 	web에 올라온 image를 읽을때 사용하는 path
		*
 		**/
		public string imageUtils_getReadFilePath_ForWWW()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				return "file://" + imageUtils_FilePath(); 
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return imageUtils_FilePath();
			}
			else{
				return "file://" + imageUtils_FilePath(); 
			}
			
		}
		
		//--------------------------------------------------------------
		/**
		*
		* 	AssestBundle을 읽을때 사용하는 path
		* 
		**/
		public string imageUtils_PathForAssestBundle(string bundleName)
		{

			// Android and iOS return plain file paths with no URL scheme. iOS bundles carry an
			// _IOS suffix, so bundle "x" becomes .../AssetBundle/x_IOS.unity3d.
			if (Application.platform == RuntimePlatform.Android)
			{
				return imageUtils_FilePath() + "/AssetBundle/" + bundleName + ".unity3d"; 
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Debug.Log(imageUtils_FilePath() + "/AssetBundle/" + bundleName + "_IOS.unity3d");
				return imageUtils_FilePath() + "/AssetBundle/" + bundleName + "_IOS.unity3d";
			}
			else{
				string s = Application.streamingAssetsPath;
				s = s.Replace("StreamingAssets", "BundleItem/AssetBundle_Prefab/");
				
				return s + bundleName + ".unity3d";
				
			}
		}

		//--------------------------------------------------------------
		// Texture Util
		//--------------------------------------------------------------
		public void imageUtils_getUserToolTexture(int toolID, GameObject _go)
		{
			string path = imageUtils_getReadFilePath_DNItem () + "/UserTool/userTool_" + toolID + ".png";
			
			WWWITEM.Instance.imageUtils_getTextureByPath(path, _go);
		}
		
		//--------------------------------------------------------------
		// Character Sprite create method
		//--------------------------------------------------------------
		public Sprite imageUtils_createSpriteWithTexture2D(Texture2D texture)
		{
			try{
				// Uses the whole texture with a centered pivot. Any exception, including the
				// NullReferenceException from a null texture's width, is rethrown to the caller.
				return Sprite.Create (texture, new 		Rect(0,0,texture.width, texture.height), new Vector2(0.5f ,0.5f));
			}catch(Exception err) {
				
				throw err;
			}
		}
		
		//--------------------------------------------------------------
		public Sprite imageUtils_createCountryFlagSprite(string countryCode)
		{
			// Country codes are lowercased, so "KR" loads Resources/CountryFlag/kr. If no
			// Texture2D is there, the cast yields null.
			string path = "CountryFlag/" + countryCode.ToLower ();
			
			Texture2D textureRef = Resources.Load (path)as Texture2D;
			
			return imageUtils_createSpriteWithTexture2D (textureRef);
		}
		
		//--------------------------------------------------------------
		public Sprite imageUtils_createBarSpriteWithTexture2D(Texture2D texture)
		{
			// Pivot at the left middle, so scaling along x grows the bar rightward from its left
			// end.
			return Sprite.Create (texture, new 		Rect(0,0,texture.width, texture.height), new Vector2(0, 0.5f));
		}
		
		//--------------------------------------------------------------
		public Sprite imageUtils_createBarSpriteWithTexture2D_Along_Y(Texture2D texture)
		{
			// Pivot at the bottom center, so the bar grows upward when y is scaled.
			return Sprite.Create (texture, new 		Rect(0,0,texture.width, texture.height), new Vector2(0.5f, 0));
		}
		
		//--------------------------------------------------------------
		public Sprite imageUtils_createBarSpriteWithTexture2D_for_powerBar(Texture2D texture)
		{
			return Sprite.Create (texture, new 		Rect(0,0,texture.width, texture.height), new Vector2(1, 0));
		}

		//--------------------------------------------------------------
		public void parseImageTo2DObject(GameObject targetObject, string texture)
		{			
			// The texture string is appended directly to the download-items path, so it needs its
			// own leading slash.
			this.getUITexture(texture, targetObject);
		}
	
		//---------------------------------------------
		public void getUITexture(string texture, GameObject obj)
		{
			WWWITEM.Instance.getUITexture (texture, obj);
		}
		
		//--------------------------------------------------------------
		public AudioClip fileUtils_ReadMusicFile(string musicFilePath)
		{
			return WWWITEM.Instance.fileUtils_ReadMusicFile (musicFilePath);
		}
		
		//--------------------------------------------------------------
		public string TxtFilePath(string txtFile)
		{
			// Resolves through the shared StaticHelper instance; for example, "help" gives
			// .../DownloadItems/txt/help.txt.
			return StaticHelper.getInstance ().imageUtils.imageUtils_getReadFilePath_DNItem () + "/txt/" + txtFile + ".txt";
		}
	}
}

/*
 * A lazily created MonoBehaviour singleton that runs WWW loads as coroutines, which plain classes
 * such as ImageFileUtils cannot start. Texture loads fetch a URL, wrap the texture in a centered
 * sprite, assign it to the target's SpriteRenderer, and dispose of the request. Music files are
 * read synchronously instead, by polling until the request completes.
 */
using UnityEngine;
using System.Collections;

namespace HelperMethods
{
	public class WWWITEM : MonoBehaviour
	{
		//--------------------------------------------------------------------
		// for www load
		private static bool 	isWwwDling 			= false;

		//---------------------------------------------
		public delegate void DispatchAfterDelegate();
		
		//---------------------------------------------
		private static string _controllersHolder = "Controllers";
		private static WWWITEM _instance;
		
		//---------------------------------------------
		public static WWWITEM Instance
		{
			get
			{
				// The first access creates a GameObject named WWWITEM with this component, and
				// parents it under a GameObject named Controllers if one exists.
				if(_instance == null)
				{
					GameObject go = new GameObject();
					_instance = go.AddComponent<WWWITEM>();
					go.name = "WWWITEM";
					if(!string.IsNullOrEmpty(_controllersHolder))
					{
						GameObject controllersGo = GameObject.Find(_controllersHolder);
						if(controllersGo != null)
						{
							go.transform.parent = controllersGo.transform;
						}
					}
				}
				return _instance;		
			}
		}
		
		//---------------------------------------------------------
		private IEnumerator WwwGetItem(string path)
		{
			// The static isWwwDling flag is true only while this request is in flight.
			isWwwDling = true;
			WWW www = new WWW (path);
			yield return www;
			
			isWwwDling = false;
				
			www.Dispose ();
		}
		
		//---------------------------------------------------------
		private IEnumerator WwwGetTexture(string path, GameObject obj)
		{
			WWW www = new WWW (path);
			yield return www;
			
			// This runs only after the request finishes, so the target must still have a
			// SpriteRenderer by then.
			obj.GetComponent<SpriteRenderer> ().sprite = StaticHelper.getInstance().imageUtils.imageUtils_createSpriteWithTexture2D(www.texture);
			
			www.Dispose ();
		}
	
		//---------------------------------------------------------
		private IEnumerator WwwGetTextureWithCache(int cardId, string path, GameObject obj)
		{
			WWW www = new WWW (path);
			yield return www;
			
			obj.GetComponent<SpriteRenderer> ().sprite = StaticHelper.getInstance().imageUtils.imageUtils_createSpriteWithTexture2D(www.texture);
			
			www.Dispose ();
		}
		
		//---------------------------------------------------------
		public void imageUtils_getTextureByPath(string path, GameObject obj)
		{
			StartCoroutine(WwwGetTexture(path, obj));
		}
		
		//---------------------------------------------------------
		public void imageUtils_getTextureByPathWithCache(int cardId, string path, GameObject obj)
		{
			StartCoroutine(WwwGetTextureWithCache(cardId, path, obj));
		}
		
		//--------------------------------------------------------------
		public void getUITexture(string texture, GameObject obj)
		{
			// The texture string is appended with no separator; for example, "/ui/a.png" gives
			// .../DownloadItems/ui/a.png.
			string path = StaticHelper.getInstance().imageUtils.imageUtils_getReadFilePath_DNItem () + texture;

			StartCoroutine (WwwGetTexture (path, obj));
		}
		
		//--------------------------------------------------------------
		public AudioClip fileUtils_ReadMusicFile(string musicFilePath)
		{
			// The request waits here until the file at musicFilePath has been read.
			WWW www = new WWW (musicFilePath);
			// The empty loop polls isDone on the calling thread and holds the caller until the
			// request has finished.
			while (!www.isDone)
			{
			}
			
			AudioClip clip = www.audioClip;
			www.Dispose ();
			return clip;
		}
	}
}

/*
 * Loads a prefab from Resources on a coroutine of the requester, checking every 0.1 s until the
 * load is done. It then instantiates the prefab, passes the instance to the callback and unloads
 * unused assets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class ResourceManager
	{
		public delegate void OnLoadCallBack(GameObject objectToUse);

		OnLoadCallBack callback;

		public ResourceManager ()
		{
		}
		public void LoadAsync(MonoBehaviour requester, string path, OnLoadCallBack followAction){
			try{
				requester.StartCoroutine (CreateAsync (path, followAction));
			}
			catch ( System.Exception e ){
				Debug.LogError(e.ToString ());
			}
		}


		IEnumerator CreateAsync( string path, OnLoadCallBack action){
			ResourceRequest rr = Resources.LoadAsync ( path );
			
			while (!rr.isDone) {
				yield return new WaitForSeconds(0.1f);
			}
			GameObject model = GameObject.Instantiate ( rr.asset ) as GameObject;
			action ( model );
			Resources.UnloadUnusedAssets();
		}


	}
}

using UnityEngine;

/// <summary>
/// Receives the object that StaticHelper.instantiateGameObjectFromBundle built from an asset
/// bundle (or from the fallback asset when the bundle has none).
/// </summary>
public interface ILoadedAssetListener
{
	void OnLoadedAsset (GameObject loadedObject);
}

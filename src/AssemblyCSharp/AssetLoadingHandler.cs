/*
 * Holds the bundle name, asset name, fallback name and listener for a single asset load request.
 */
using UnityEngine;
using AssemblyCSharp;

namespace AssemblyCSharp {
	public class AssetLoadingHandler{
		public string bundleName;
		public string assetName;
		public string defaultName = string.Empty;
		public ILoadedAssetListener listener;
	}
}

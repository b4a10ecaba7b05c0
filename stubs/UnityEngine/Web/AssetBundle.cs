// Stand-in for Unity's AssetBundle and AssetBundleRequest (UnityEngine): a bundle file that exists on
// disk opens (once at a time, as in Unity); its assets are blank placeholders of the asked type,
// named after the asset. Loads finish at once.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AssetBundleRequest : AsyncOperation
	{
		internal AssetBundleRequest(Object asset)
		{
			this.asset = asset;
			m_done = true;
		}

		public Object asset { get; private set; }
	}

	public class AssetBundle : Object
	{
		private static readonly HashSet<string> open = new HashSet<string>();
		private string path;

		static AssetBundle() { Engine.OnReset += () => open.Clear(); }

		// null when the file is missing or the same bundle is open already.
		public static AssetBundle LoadFromFile(string path)
		{
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			string full = Path.GetFullPath(path);
			if (open.Contains(full))
			{
				Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
				return null;
			}
			open.Add(full);
			AssetBundle bundle = new AssetBundle();
			bundle.path = full;
			bundle.name = Path.GetFileName(path);
			return bundle;
		}

		public static AssetBundle CreateFromFile(string path) { return LoadFromFile(path); }

		public Object LoadAsset(string name, Type type)
		{
			if (path == null)
				return null;
			return Engine.Placeholder(type == typeof(Object) ? typeof(GameObject) : type, name);
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(LoadAsset(name, type)); }

		// The bundle closes; the assets already loaded stay.
		public void Unload(bool unloadAllLoadedObjects)
		{
			if (path != null)
				open.Remove(path);
			path = null;
		}
	}
}

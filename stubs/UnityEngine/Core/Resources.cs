// Stand-in for Unity's Resources and TextAsset (UnityEngine): loads from the Resources folder (Engine.ResourcesFolder, else
// <AppContext.BaseDirectory>/Resources). <path>.txt/.bytes/.json/.xml gives a TextAsset, <path>.prefab a GameObject built
// from the view file (ViewLoader), and any other path is art: a blank placeholder of the asked type named after the path.
// Paths match files without regard to case, as Unity's do. Loaded assets are cached per path and type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string m_text;
		byte[] m_bytes;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_text = text ?? ""; }
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }

		public string text => m_text ??= DecodeText(m_bytes);
		public override string ToString() => text;

		static string DecodeText(byte[] b)
		{
			using var reader = new StreamReader(new MemoryStream(b), Encoding.UTF8, true);
			return reader.ReadToEnd();
		}
	}

	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".bytes", ".json", ".xml" };
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static string Folder => Engine.ResourcesFolder ?? Path.Combine(AppContext.BaseDirectory, "Resources");

		internal static void ClearCache() { lock (cache) cache.Clear(); }

		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = type.FullName + "|" + path.ToLowerInvariant();
			lock (cache)
			{
				if (cache.TryGetValue(key, out Object hit) && hit) return hit;
				Object loaded = LoadUncached(path, type);
				cache[key] = loaded;
				return loaded;
			}
		}

		/// <summary>
		/// Unity's Resources.Load returns null when no asset exists at the path; here a missing
		/// path still gives a named placeholder for most asked types, while a TextAsset request
		/// without a text file gives null.
		/// </summary>
		static Object LoadUncached(string path, Type type)
		{
			string view = FindFile(path, ".prefab");
			string text = view == null ? FindFile(path, TextExtensions) : null;
			if (type == typeof(TextAsset) || (type == typeof(Object) && text != null))
				return text == null ? null : new TextAsset(File.ReadAllBytes(text)) { name = LastPart(path) };
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject prefab = Prefab(path, view);
				if (!typeof(Component).IsAssignableFrom(type)) return prefab;
				Component c = prefab.GetComponent(type);
				if (c == null && view == null && !type.IsAbstract) c = prefab.AddComponent(type);
				return c;
			}
			return Engine.Placeholder(type, LastPart(path));
		}

		static GameObject Prefab(string path, string view)
		{
			string key = "prefab|" + path.ToLowerInvariant();
			if (cache.TryGetValue(key, out Object hit) && hit) return (GameObject)hit;
			GameObject prefab = view != null ? ViewLoader.Load(view) : null;
			if (prefab == null) prefab = (GameObject)Engine.Placeholder(typeof(GameObject), LastPart(path));
			cache[key] = prefab;
			return prefab;
		}

		static string LastPart(string path) => path.Substring(path.LastIndexOf('/') + 1);

		// The file <Folder>/<path><ext>, matching each part of the path without regard to case.
		static string FindFile(string path, params string[] extensions)
		{
			string dir = Folder;
			string[] parts = path.Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || !Directory.Exists(dir)) return null;
			for (int i = 0; i < parts.Length - 1; i++)
			{
				dir = Match(Directory.GetDirectories(dir), parts[i]);
				if (dir == null) return null;
			}
			string[] files = Directory.GetFiles(dir);
			foreach (string ext in extensions)
			{
				string f = Match(files, parts[parts.Length - 1] + ext);
				if (f != null) return f;
			}
			return null;
		}

		static string Match(string[] entries, string name)
		{
			string loose = null;
			foreach (string e in entries)
			{
				string n = Path.GetFileName(e);
				if (n == name) return e;
				if (loose == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) loose = e;
			}
			return loose;
		}

		public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
		public static ResourceRequest LoadAsync(string path, Type type) =>
			new ResourceRequest { m_asset = Load(path, type), m_done = true };

		/// <summary>
		/// Unloads nothing and keeps the cache, whereas Unity frees assets that nothing references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => AsyncOperation.Finished();
	}
}

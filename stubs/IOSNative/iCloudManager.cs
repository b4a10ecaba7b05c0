// Stand-in for Stan's iOS Native iCloudManager and iCloudData (global namespace): iCloud key-value
// storage. Each key's bytes are kept in a file in iCloud/ under Application.persistentDataPath, so
// data set under a key can be requested back. init succeeds; answers come on the next frame.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class iCloudData
{
	public string key;
	public byte[] bytesValue;

	public iCloudData(string key, byte[] bytes)
	{
		this.key = key;
		bytesValue = bytes;
	}

	public bool IsEmpty { get { return bytesValue == null || bytesValue.Length == 0; } }
}

public class iCloudManager : ISN_Singleton<iCloudManager>
{
	public static Action<ISN_Result> OnCloundInitAction = delegate { };
	public static Action<iCloudData> OnCloudDataReceivedAction = delegate { };

	public static string Folder
	{
		get { return Path.Combine(Application.persistentDataPath, "iCloud"); }
	}

	public void init()
	{
		Engine.RunOnMainThread(() => OnCloundInitAction(new ISN_Result(true)));
	}

	public void setData(string key, byte[] val)
	{
		Directory.CreateDirectory(Folder);
		File.WriteAllBytes(FileFor(key), val ?? new byte[0]);
	}

	public void requestDataForKey(string key)
	{
		string file = FileFor(key);
		byte[] bytes = File.Exists(file) ? File.ReadAllBytes(file) : null;
		Engine.RunOnMainThread(() => OnCloudDataReceivedAction(new iCloudData(key, bytes)));
	}

	private static string FileFor(string key)
	{
		string safe = key ?? string.Empty;
		foreach (char c in Path.GetInvalidFileNameChars())
			safe = safe.Replace(c, '_');
		return Path.Combine(Folder, safe + ".bin");
	}
}

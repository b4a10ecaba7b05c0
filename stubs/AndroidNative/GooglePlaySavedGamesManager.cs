// Stand-in for Stan's Android Native GooglePlaySavedGamesManager (global namespace): Google Play
// saved games ("snapshots"). Each snapshot is kept in GooglePlaySavedGames/ under
// Application.persistentDataPath (<name>.bin for the data, <name>.meta for title, description,
// time stamp and played time), so a saved snapshot loads back. Answers come on the next frame and
// fail when the player is not connected by then.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class GP_SnapshotMeta
{
	public string Title;
	public string Description;
	public string CoverImageUrl = string.Empty;
	/// <summary>Milliseconds since 1970 (UTC) of the last save.</summary>
	public long LastModifiedTimestamp;
	public long TotalPlayedTime;
}

public class GP_Snapshot
{
	public GP_SnapshotMeta meta = new GP_SnapshotMeta();
	public byte[] bytes = new byte[0];
}

public class GP_SpanshotLoadResult : GooglePlayResult
{
	public GP_Snapshot Snapshot;

	public GP_SpanshotLoadResult(bool isSuccess, string message, GP_Snapshot snapshot) : base(isSuccess, message)
	{
		Snapshot = snapshot;
	}
}

public class GP_SnapshotConflict
{
	public GP_Snapshot Snapshot;
	public GP_Snapshot ConflictingSnapshot;

	/// <summary>Keeps the chosen snapshot as the saved one.</summary>
	public void Resolve(GP_Snapshot snapshot)
	{
		// Writes the chosen snapshot and raises ActionGameSaveResult before returning, whereas the
		// plug-in sends the choice to Google Play and reports the result later.
		GooglePlaySavedGamesManager.Write(snapshot);
		GooglePlaySavedGamesManager.ActionGameSaveResult(new GP_SpanshotLoadResult(true, "Conflict resolved", snapshot));
	}
}

public class GooglePlaySavedGamesManager : SA_Singleton<GooglePlaySavedGamesManager>
{
	public static Action<GooglePlayResult> ActionAvailableGameSavesLoaded = delegate { };
	public static Action<GP_SpanshotLoadResult> ActionGameSaveLoaded = delegate { };
	public static Action<GP_SpanshotLoadResult> ActionGameSaveResult = delegate { };
	/// <summary>
	/// This class never raises it, while Google Play reports a conflict when one snapshot was
	/// changed on two devices.
	/// </summary>
	public static Action<GP_SnapshotConflict> ActionConflict = delegate { };
	public static Action ActionNewGameSaveRequest = delegate { };

	public List<GP_SnapshotMeta> AvailableGameSaves = new List<GP_SnapshotMeta>();

	public static string Folder
	{
		get { return Path.Combine(Application.persistentDataPath, "GooglePlaySavedGames"); }
	}

	private static bool Connected
	{
		get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; }
	}

	/// <summary>
	/// coverImage is ignored, so CoverImageUrl stays empty, whereas Google Play keeps the cover
	/// image with the snapshot.
	/// </summary>
	public void CreateNewSnapshot(string name, string description, Texture2D coverImage, byte[] data, long PlayedTime)
	{
		GP_Snapshot snap = new GP_Snapshot();
		snap.meta.Title = name;
		snap.meta.Description = description;
		snap.meta.TotalPlayedTime = PlayedTime;
		snap.bytes = data == null ? new byte[0] : (byte[])data.Clone();
		Engine.RunOnMainThread(() =>
		{
			if (!Connected)
			{
				ActionGameSaveResult(new GP_SpanshotLoadResult(false, "Not connected", null));
				return;
			}
			snap.meta.LastModifiedTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			Write(snap);
			ActionGameSaveResult(new GP_SpanshotLoadResult(true, "Snapshot saved", snap));
		});
	}

	public void LoadAvailableSavedGames()
	{
		Engine.RunOnMainThread(() =>
		{
			if (!Connected)
			{
				ActionAvailableGameSavesLoaded(new GooglePlayResult(false, "Not connected"));
				return;
			}
			List<GP_SnapshotMeta> list = new List<GP_SnapshotMeta>();
			if (Directory.Exists(Folder))
			{
				foreach (string file in Directory.GetFiles(Folder, "*.meta"))
				{
					GP_SnapshotMeta meta = ReadMeta(file);
					if (meta != null)
						list.Add(meta);
				}
			}
			list.Sort((a, b) => b.LastModifiedTimestamp.CompareTo(a.LastModifiedTimestamp));
			AvailableGameSaves = list;
			ActionAvailableGameSavesLoaded(new GooglePlayResult(true, "Loaded " + list.Count + " saves"));
		});
	}

	public void LoadSpanshotByName(string name)
	{
		Engine.RunOnMainThread(() =>
		{
			if (!Connected)
			{
				ActionGameSaveLoaded(new GP_SpanshotLoadResult(false, "Not connected", null));
				return;
			}
			string bin = FileFor(name, ".bin");
			GP_SnapshotMeta meta = ReadMeta(FileFor(name, ".meta"));
			if (meta == null || !File.Exists(bin))
			{
				ActionGameSaveLoaded(new GP_SpanshotLoadResult(false, "No snapshot named " + name, null));
				return;
			}
			GP_Snapshot snap = new GP_Snapshot();
			snap.meta = meta;
			snap.bytes = File.ReadAllBytes(bin);
			ActionGameSaveLoaded(new GP_SpanshotLoadResult(true, "Snapshot loaded", snap));
		});
	}

	/// <summary>
	/// Characters not allowed in file names become '_', so the names "a/b" and "a_b" share one pair
	/// of files here, unlike Google Play, where each unique name is its own snapshot.
	/// </summary>
	private static string FileFor(string name, string ext)
	{
		string safe = name ?? string.Empty;
		foreach (char c in Path.GetInvalidFileNameChars())
			safe = safe.Replace(c, '_');
		return Path.Combine(Folder, safe + ext);
	}

	internal static void Write(GP_Snapshot snap)
	{
		Directory.CreateDirectory(Folder);
		File.WriteAllBytes(FileFor(snap.meta.Title, ".bin"), snap.bytes ?? new byte[0]);
		File.WriteAllLines(FileFor(snap.meta.Title, ".meta"), new[]
		{
			snap.meta.Title ?? string.Empty,
			(snap.meta.Description ?? string.Empty).Replace('\n', ' '),
			snap.meta.LastModifiedTimestamp.ToString(CultureInfo.InvariantCulture),
			snap.meta.TotalPlayedTime.ToString(CultureInfo.InvariantCulture)
		});
	}

	private static GP_SnapshotMeta ReadMeta(string file)
	{
		if (!File.Exists(file))
			return null;
		string[] lines = File.ReadAllLines(file);
		if (lines.Length < 4)
			return null;
		GP_SnapshotMeta meta = new GP_SnapshotMeta();
		meta.Title = lines[0];
		meta.Description = lines[1];
		long.TryParse(lines[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out meta.LastModifiedTimestamp);
		long.TryParse(lines[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out meta.TotalPlayedTime);
		return meta;
	}
}

// Stand-in for Easy Save 2 (class ES2 and namespace ES2Types): saves byte[] and string values to
// files. A path is "file?tag=value&..."; the part before '?' is the file (relative paths go under
// Application.persistentDataPath). With encrypt=true the bytes are XOR-ed with the password, so the
// file does not hold plain text and reads back with the same password.
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace ES2Types { internal static class NamespaceMarker { } }

public class ES2 {
	static readonly object fileLock = new object();

	public static void Save<T>(T data, string identifier) {
		string password;
		string file = ParsePath(identifier, out password);
		byte[] bytes = ToBytes(data);
		if (password != null) {
			bytes = Scramble(bytes, password);
		}
		lock (fileLock) {
			// The game saves on a worker thread, where Unity logs an exception and plays on; .NET
			// would end the process, so a failed write is logged here instead.
			try {
				string dir = Path.GetDirectoryName(file);
				if (!string.IsNullOrEmpty(dir)) {
					Directory.CreateDirectory(dir);
				}
				string temp = file + ".tmp";
				File.WriteAllBytes(temp, bytes);
				File.Move(temp, file, true);
			} catch (IOException e) {
				Debug.LogError("ES2: could not save " + file + ": " + e.Message);
			}
		}
	}

	public static T Load<T>(string identifier) {
		string password;
		string file = ParsePath(identifier, out password);
		byte[] bytes;
		lock (fileLock) {
			if (!File.Exists(file)) {
				throw new FileNotFoundException("ES2: no saved data at " + file, file);
			}
			bytes = File.ReadAllBytes(file);
		}
		if (password != null) {
			bytes = Scramble(bytes, password);
		}
		return FromBytes<T>(bytes);
	}

	public static bool Exists(string identifier) {
		string password;
		string file = ParsePath(identifier, out password);
		lock (fileLock) {
			return File.Exists(file);
		}
	}

	/// <summary>
	/// Splits "file?tag=value&..." into the full file path and the password (null unless
	/// encrypt=true).
	/// </summary>
	static string ParsePath(string identifier, out string password) {
		password = null;
		string file = identifier;
		int q = identifier.IndexOf('?');
		if (q >= 0) {
			file = identifier.Substring(0, q);
			bool encrypt = false;
			string pass = string.Empty;
			foreach (string option in identifier.Substring(q + 1).Split('&')) {
				int eq = option.IndexOf('=');
				string tag = eq >= 0 ? option.Substring(0, eq) : option;
				string value = eq >= 0 ? option.Substring(eq + 1) : string.Empty;
				if (tag == "encrypt") {
					encrypt = value.ToLowerInvariant() == "true";
				} else if (tag == "password") {
					pass = value;
				}
			}
			if (encrypt) {
				password = pass;
			}
		}
		if (!Path.IsPathRooted(file)) {
			file = Path.Combine(Application.persistentDataPath, file);
		}
		return file;
	}

	static byte[] ToBytes<T>(T data) {
		object o = data;
		if (o is byte[]) {
			return (byte[])((byte[])o).Clone();
		}
		if (o is string) {
			return Encoding.UTF8.GetBytes((string)o);
		}
		throw new NotSupportedException("ES2 stand-in saves byte[] and string only, not " + typeof(T).Name);
	}

	static T FromBytes<T>(byte[] bytes) {
		if (typeof(T) == typeof(byte[])) {
			return (T)(object)bytes;
		}
		if (typeof(T) == typeof(string)) {
			return (T)(object)Encoding.UTF8.GetString(bytes);
		}
		throw new NotSupportedException("ES2 stand-in loads byte[] and string only, not " + typeof(T).Name);
	}

	/// <summary>
	/// XOR with the password's bytes and the position: applying it twice gives the input back.
	/// </summary>
	static byte[] Scramble(byte[] input, string password) {
		byte[] key = Encoding.UTF8.GetBytes(password.Length > 0 ? password : "ES2");
		byte[] output = new byte[input.Length];
		for (int i = 0; i < input.Length; i++) {
			output[i] = (byte)(input[i] ^ key[i % key.Length] ^ (byte)(i * 31));
		}
		return output;
	}
}

// Stand-in for Unity's WWW (UnityEngine): a file:// URL is read from the local disk at once; the
// headless player has no network, so any other URL fails at once. Waiting on it in a coroutine ends
// when it is done.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private readonly string localPath;
		private Texture2D m_Texture;
		private AudioClip m_AudioClip;
		private AssetBundle m_AssetBundle;

		public string url { get; private set; }
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public override bool keepWaiting { get { return !isDone; } }

		public WWW(string url)
		{
			this.url = url;
			bytes = new byte[0];
			if (string.IsNullOrEmpty(url))
				error = "<url> malformed";
			else if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				localPath = Uri.UnescapeDataString(url.Substring("file://".Length));
				if (File.Exists(localPath))
					bytes = File.ReadAllBytes(localPath);
				else
					error = "Couldn't open file " + localPath;
			}
			else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				error = "no network";
			else
				error = "<url> malformed";
			isDone = true;
		}

		private string AssetName { get { return localPath != null ? Path.GetFileNameWithoutExtension(localPath) : string.Empty; } }

		// The image file's size is read from a PNG header; the pixels stay blank.
		public Texture2D texture
		{
			get
			{
				if (m_Texture == null)
				{
					int w = 8, h = 8;
					if (bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
					{
						w = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
						h = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
					}
					m_Texture = new Texture2D(w, h);
					m_Texture.name = AssetName;
				}
				return m_Texture;
			}
		}

		// A clip named after the file; null when nothing was read.
		public AudioClip audioClip
		{
			get
			{
				if (m_AudioClip == null && error == null)
				{
					m_AudioClip = new AudioClip();
					m_AudioClip.name = AssetName;
				}
				return m_AudioClip;
			}
		}

		public void Dispose()
		{
			bytes = new byte[0];
		}
	}
}

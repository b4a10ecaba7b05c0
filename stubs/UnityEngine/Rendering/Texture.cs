// Stand-in for Unity's Texture, Texture2D and TextureFormat (UnityEngine): an image held as an array
// of colours. ReadPixels reads a screen that has nothing drawn on it (black).
using System;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		private Color[] pixels;

		public TextureFormat format { get; private set; }

		// A blank placeholder (Resources.Load of art): 1x1.
		public Texture2D() : this(1, 1) { }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			Resize(width, height);
			this.format = format;
		}

		private void Resize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
				pixels[y * width + x] = color;
		}

		// Row by row from the bottom-left corner, as Unity orders pixels.
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
				throw new ArgumentException("Texture rectangle is out of bounds");
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
				Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != pixels.Length)
				throw new ArgumentException("Array size must be at least width*height");
			Array.Copy(colors, pixels, pixels.Length);
		}

		// The headless screen is black: the read area becomes opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int row = 0; row < (int)source.height; row++)
				for (int col = 0; col < (int)source.width; col++)
					SetPixel(destX + col, destY + row, Color.black);
		}

		public void Apply() { }
	}
}

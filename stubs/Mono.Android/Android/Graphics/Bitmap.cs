// Stand-in for Android's Bitmap (Mono.Android; no Android here): real ARGB_8888 pixels, one int per pixel.
using System;

namespace Android.Graphics
{
	public sealed class Bitmap : Java.Lang.Object
	{
		readonly int[] pixels;

		Bitmap(int width, int height)
		{
			Width = width;
			Height = height;
			pixels = new int[width * height];
		}

		public int Width { get; }
		public int Height { get; }

		/// <summary>
		/// The config is ignored in this stub, so every bitmap here stores ARGB_8888.
		/// </summary>
		public static Bitmap CreateBitmap(int width, int height, Config config)
		{
			if (width <= 0 || height <= 0)
				throw new ArgumentException("width and height must be > 0");
			return new Bitmap(width, height);
		}

		public int GetPixel(int x, int y) => pixels[Index(x, y)];
		public void SetPixel(int x, int y, int color) => pixels[Index(x, y)] = color;
		int Index(int x, int y) => (uint)x < (uint)Width && (uint)y < (uint)Height ? y * Width + x : throw new ArgumentException("x, y outside the bitmap");

		public sealed class Config : Java.Lang.Object
		{
			Config() { }
			public static Config Argb8888 { get; } = new Config();
		}
	}
}

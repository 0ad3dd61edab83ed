// Stand-in for the Java library com.devs.sketchimage (no jar here): the Java-side classes, run by Mono.Android's JVM stand-in.
using System;
using Android.Content;
using Android.Graphics;

namespace com.devs.sketchimage
{
	public class SketchImage
	{
		public const int ORIGINAL_TO_GRAY = 0, ORIGINAL_TO_SKETCH = 1, ORIGINAL_TO_COLORED_SKETCH = 2, ORIGINAL_TO_SOFT_SKETCH = 3,
			ORIGINAL_TO_SOFT_COLOR_SKETCH = 4, GRAY_TO_SKETCH = 5, GRAY_TO_COLORED_SKETCH = 6, GRAY_TO_SOFT_SKETCH = 7,
			GRAY_TO_SOFT_COLOR_SKETCH = 8, SKETCH_TO_COLOR_SKETCH = 9;

		readonly Bitmap bitmap;

		SketchImage(Builder builder) { bitmap = builder.bitmap; }

		/// <summary>
		/// ORIGINAL_TO_*: lines from the colour channels (colour edges count); GRAY_TO_*: lines from the luminance.
		/// Sketch = colour dodge of a layer with its inverted copy, box-blurred with radius value/10 (value 0..100).
		/// COLORED = the gray sketch multiplied by the original colours; SKETCH_TO_COLOR = the gray sketch plus the
		/// original's chroma (colour minus its luminance); SOFT = halfway to white. ORIGINAL_TO_GRAY ignores value.
		/// </summary>
		public Bitmap getImageAs(int type, int value)
		{
			int w = bitmap.Width, h = bitmap.Height, n = w * h, r = Math.Max(0, Math.Min(100, value)) / 10;
			var argb = new int[n];
			for (int i = 0; i < n; i++)
				argb[i] = bitmap.GetPixel(i % w, i / w);
			int[][] rgb = { new int[n], new int[n], new int[n] };
			var gray = new int[n];
			for (int i = 0; i < n; i++)
			{
				for (int c = 0; c < 3; c++)
					rgb[c][i] = (argb[i] >> (16 - 8 * c)) & 255;
				gray[i] = Luminance(rgb[0][i], rgb[1][i], rgb[2][i]);
			}
			int[][] o;
			if (type == ORIGINAL_TO_GRAY)
				o = new[] { gray, gray, gray };
			else if (type == ORIGINAL_TO_SKETCH || type == ORIGINAL_TO_SOFT_SKETCH || type == ORIGINAL_TO_COLORED_SKETCH || type == ORIGINAL_TO_SOFT_COLOR_SKETCH)
			{
				o = new[] { Sketch(rgb[0], w, h, r), Sketch(rgb[1], w, h, r), Sketch(rgb[2], w, h, r) };
				if (type == ORIGINAL_TO_SKETCH || type == ORIGINAL_TO_SOFT_SKETCH)
				{
					var s = new int[n];
					for (int i = 0; i < n; i++)
						s[i] = Luminance(o[0][i], o[1][i], o[2][i]);
					o = new[] { s, s, s };
				}
			}
			else if (type >= GRAY_TO_SKETCH && type <= SKETCH_TO_COLOR_SKETCH)
			{
				var s = Sketch(gray, w, h, r);
				o = new[] { s, s, s };
				if (type == GRAY_TO_COLORED_SKETCH || type == GRAY_TO_SOFT_COLOR_SKETCH || type == SKETCH_TO_COLOR_SKETCH)
				{
					o = new[] { new int[n], new int[n], new int[n] };
					for (int c = 0; c < 3; c++)
						for (int i = 0; i < n; i++)
							o[c][i] = type == SKETCH_TO_COLOR_SKETCH ? Clamp(s[i] + rgb[c][i] - gray[i]) : s[i] * rgb[c][i] / 255;
				}
			}
			else
				throw new ArgumentException("unknown type " + type);
			bool soft = type == ORIGINAL_TO_SOFT_SKETCH || type == ORIGINAL_TO_SOFT_COLOR_SKETCH || type == GRAY_TO_SOFT_SKETCH || type == GRAY_TO_SOFT_COLOR_SKETCH;
			var result = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);
			for (int i = 0; i < n; i++)
			{
				int px = argb[i] & unchecked((int)0xFF000000);
				for (int c = 0; c < 3; c++)
					px |= (soft ? (o[c][i] + 255) / 2 : o[c][i]) << (16 - 8 * c);
				result.SetPixel(i % w, i / w, px);
			}
			return result;
		}

		/// <summary>Per channel: source + (dodge(source, layer) - source) * value/100, dodge(s, l) = min(255, s*255/(255-l)); source alpha.</summary>
		public Bitmap colorDodgeBlend(Bitmap source, Bitmap layer, float value)
		{
			int w = source.Width, h = source.Height;
			if (layer.Width != w || layer.Height != h)
				throw new ArgumentException("source and layer differ in size");
			float f = Math.Max(0, Math.Min(100, value)) / 100;
			var result = Bitmap.CreateBitmap(w, h, Bitmap.Config.Argb8888);
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int s = source.GetPixel(x, y), l = layer.GetPixel(x, y), px = s & unchecked((int)0xFF000000);
					for (int shift = 0; shift < 24; shift += 8)
					{
						int a = (s >> shift) & 255;
						px |= (a + (int)((Dodge(a, (l >> shift) & 255) - a) * f)) << shift;
					}
					result.SetPixel(x, y, px);
				}
			return result;
		}

		static int Luminance(int r, int g, int b) => (299 * r + 587 * g + 114 * b + 500) / 1000;
		static int Clamp(int v) => Math.Max(0, Math.Min(255, v));
		static int Dodge(int s, int l) => l >= 255 ? 255 : Math.Min(255, s * 255 / (255 - l));

		static int[] Sketch(int[] layer, int w, int h, int r)
		{
			var inverted = new int[layer.Length];
			for (int i = 0; i < layer.Length; i++)
				inverted[i] = 255 - layer[i];
			var blurred = Blur(inverted, w, h, r);
			for (int i = 0; i < layer.Length; i++)
				blurred[i] = Dodge(layer[i], blurred[i]);
			return blurred;
		}

		// Box blur, horizontal then vertical, edges clamped, rounded.
		static int[] Blur(int[] p, int w, int h, int r)
		{
			for (int pass = 0; pass < 2; pass++)
			{
				var q = new int[p.Length];
				for (int y = 0; y < h; y++)
					for (int x = 0; x < w; x++)
					{
						int sum = 0;
						for (int k = -r; k <= r; k++)
							sum += pass == 0 ? p[y * w + Math.Max(0, Math.Min(w - 1, x + k))] : p[Math.Max(0, Math.Min(h - 1, y + k)) * w + x];
						q[y * w + x] = (sum + r) / (2 * r + 1);
					}
				p = q;
			}
			return p;
		}

		public class Builder
		{
			internal readonly Bitmap bitmap;

			// The context is not needed to compute the images.
			public Builder(Context context, Bitmap bitmap) { this.bitmap = bitmap ?? throw new ArgumentNullException(nameof(bitmap)); }

			public SketchImage build() => new SketchImage(this);
		}
	}
}

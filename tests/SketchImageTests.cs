using Android.App;
using Android.Graphics;
using Devs.SketchImageLib;
using Xunit;

public class SketchImageTests
{
	static Bitmap Filled(int color)
	{
		// A 3x3 bitmap gives the centre pixel (1,1) a full ring of eight neighbours. Here i % 3 is
		// the column and i / 3 the row.
		var b = Bitmap.CreateBitmap(3, 3, Bitmap.Config.Argb8888);
		for (int i = 0; i < 9; i++)
			b.SetPixel(i % 3, i / 3, color);
		return b;
	}

	[Fact]
	public void GetImageAsComputesGrayAndSketch()
	{
		// unchecked is needed because a literal from 0xFF000000 up exceeds int.MaxValue.
		var bitmap = Filled(unchecked((int)0xFF0AC81E)); // (10, 200, 30): luminance 124 = 0x7C
		bitmap.SetPixel(1, 1, unchecked((int)0xFF000000));
		var image = new SketchImage.Builder(Application.Context, bitmap).Build();

		var gray = image.GetImageAs(SketchImage.OriginalToGray, 50);
		Assert.Equal(unchecked((int)0xFF7C7C7C), gray.GetPixel(0, 0));
		var sketch = image.GetImageAs(SketchImage.GrayToSketch, 10);
		Assert.Equal(unchecked((int)0xFFFFFFFF), sketch.GetPixel(0, 0)); // flat area turns white
		Assert.Equal(unchecked((int)0xFF000000), sketch.GetPixel(1, 1)); // the dark spot stays a line
	}

	[Fact]
	public void ColorDodgeBlendAppliesTheDodgeFormula()
	{
		var image = new SketchImage.Builder(Application.Context, Filled(0)).Build();
		// Every pixel of the source and the layer is the same, so any position can be checked.
		var source = Filled(unchecked((int)0xFF3C6400)); // (60, 100, 0)
		var layer = Filled(unchecked((int)0xFF809BFF)); // (128, 155, 255)

		// 60*255/127 = 120, 100*255/100 = 255, layer 255 gives 255; at 50% halfway from the source.
		Assert.Equal(unchecked((int)0xFF78FFFF), image.ColorDodgeBlend(source, layer, 100).GetPixel(2, 1));
		// Halfway values round down: (60+120)/2 = 90 = 0x5A, (100+255)/2 = 177.5 gives 0xB1, and
		// (0+255)/2 = 127.5 gives 0x7F.
		Assert.Equal(unchecked((int)0xFF5AB17F), image.ColorDodgeBlend(source, layer, 50).GetPixel(0, 0));
	}
}

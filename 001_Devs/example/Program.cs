using Android.Graphics;
using Devs.SketchImageLib;

// A 4x4 gradient: red grows with x, green with y, blue fixed at 60.
var bitmap = Bitmap.CreateBitmap(4, 4, Bitmap.Config.Argb8888);
for (int y = 0; y < 4; y++)
	for (int x = 0; x < 4; x++)
		bitmap.SetPixel(x, y, unchecked((int)0xFF00003C) | x * 80 << 16 | y * 80 << 8);

var image = new SketchImage.Builder(Android.App.Application.Context, bitmap).Build();
Show("gray", image.GetImageAs(SketchImage.OriginalToGray, 50));
Show("sketch", image.GetImageAs(SketchImage.GrayToSketch, 10));
Show("dodge", image.ColorDodgeBlend(bitmap, bitmap, 100));

static void Show(string name, Bitmap b) =>
	System.Console.WriteLine($"{name}: {b.Width}x{b.Height} (0,0)={b.GetPixel(0, 0):X8} (3,0)={b.GetPixel(3, 0):X8} (3,3)={b.GetPixel(3, 3):X8}");

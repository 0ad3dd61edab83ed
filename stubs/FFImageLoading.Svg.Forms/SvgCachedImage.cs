// Stand-in for FFImageLoading.Svg.Forms (not served here): an image view that loads its SVG from an embedded
// resource:// source; nothing is drawn.
using System;
using System.IO;
using System.Linq;
using Xamarin.Forms;

namespace FFImageLoading.Svg.Forms
{
	public class SvgCachedImage : View
	{
		public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(SvgCachedImage),
			propertyChanged: (b, o, n) => ((SvgCachedImage)b).Load());

		public ImageSource Source
		{
			get => (ImageSource)GetValue(SourceProperty);
			set => SetValue(SourceProperty, value);
		}

		/// <summary>The SVG text of the source, null until loaded.</summary>
		public string Svg { get; private set; }

		void Load()
		{
			var name = (Source as UriImageSource)?.Uri is Uri uri && uri.Scheme == "resource" ? uri.OriginalString.Substring("resource://".Length) : null;
			var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Contains(name))
				?? throw new FileNotFoundException("Embedded resource not found: " + name);
			using (var reader = new StreamReader(assembly.GetManifestResourceStream(name)))
				Svg = reader.ReadToEnd();
		}
	}
}

namespace FFImageLoading.Forms.Platform
{
	public static class CachedImageRenderer
	{
		public static void Init(bool? enableFastRenderer) { }
	}
}

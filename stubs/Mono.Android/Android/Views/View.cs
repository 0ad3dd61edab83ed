// Stand-in for Android's views, layout inflater and window (Mono.Android; no Android here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;

namespace Android.Views
{
	public class View : Java.Lang.Object
	{
		public int Id { get; set; }
		public StatusBarVisibility SystemUiVisibility { get; set; }

		public virtual View FindViewById(int id) => Id == id ? this : null;
	}

	public class ViewGroup : View
	{
		public List<View> Children { get; } = new List<View>();

		public void AddView(View child) => Children.Add(child);

		public override View FindViewById(int id) =>
			base.FindViewById(id) ?? Children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
	}

	public class LayoutInflater : Java.Lang.Object
	{
		static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

		/// <summary>
		/// The context is ignored in this stub, while Android's inflater creates its views with it.
		/// </summary>
		public static LayoutInflater From(Context context) => new LayoutInflater();

		/// <summary>Builds the views of res/layout/NAME.xml, NAME being the app's Resource.Layout field of that id.</summary>
		public View Inflate(int resource, ViewGroup root)
		{
			var name = ResourceName("Layout", f => (int)f.GetValue(null) == resource)?.Name
				?? throw new Content.Res.Resources.NotFoundException("Resource ID #0x" + resource.ToString("x"));
			var view = Build(XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml")).Root);
			root?.AddView(view);
			return root ?? view;
		}

		View Build(XElement element)
		{
			var view = element.HasElements || element.Name.LocalName.EndsWith("Layout") ? new ViewGroup() : new View();
			var id = (string)element.Attribute(AndroidNs + "id");
			if (id != null)
				view.Id = (int)ResourceName("Id", f => f.Name == id.Substring(id.IndexOf('/') + 1)).GetValue(null);
			foreach (var child in element.Elements())
				((ViewGroup)view).AddView(Build(child));
			return view;
		}

		static FieldInfo ResourceName(string kind, Func<FieldInfo, bool> match) =>
			AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
				.Where(t => t.Name == kind && t.DeclaringType?.Name == "Resource")
				.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).FirstOrDefault(match);
	}

	public class Window : Java.Lang.Object
	{
		float _screenBrightness = WindowManagerLayoutParams.BrightnessOverrideNone;

		/// <summary>A copy of the window's parameters: a change takes effect when they are set back.</summary>
		public WindowManagerLayoutParams Attributes
		{
			get => new WindowManagerLayoutParams { ScreenBrightness = _screenBrightness };
			set => _screenBrightness = value.ScreenBrightness;
		}

		public WindowManagerFlags Flags { get; private set; }
		public View DecorView { get; } = new View();

		public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
		public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
	}

	public class WindowManagerLayoutParams : Java.Lang.Object
	{
		public const float BrightnessOverrideNone = -1f;
		public float ScreenBrightness { get; set; }
	}

	[Flags]
	public enum WindowManagerFlags { Fullscreen = 0x400 }

	[Flags]
	public enum SystemUiFlags { Visible = 0, HideNavigation = 2, Fullscreen = 4, ImmersiveSticky = 0x1000 }

	public enum StatusBarVisibility { Visible = 0 }

	[Flags]
	public enum SoftInput { AdjustResize = 0x10 }
}

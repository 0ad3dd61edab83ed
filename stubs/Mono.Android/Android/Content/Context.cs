// Stand-in for Android's Context, Intent and Resources (Mono.Android; no Android here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public const string PowerService = "power";
		public const string SensorService = "sensor";

		static string _packageName;

		// The package name is read from the installed app's manifest, as Android does.
		public string PackageName => _packageName ?? (_packageName = (string)XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root.Attribute("package"));
		public ContentResolver ContentResolver { get; } = new ContentResolver();
		public Res.Resources Resources { get; } = new Res.Resources();

		/// <summary>Starts an activity from outside of one (a service or a receiver): only in a new task, as Android asks.</summary>
		public virtual void StartActivity(Intent intent)
		{
			if ((intent.Flags & ActivityFlags.NewTask) == 0)
				throw new Util.AndroidRuntimeException("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag.");
			App.SystemServer.Launch(intent);
		}

		public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
		{
			App.SystemServer.Register(this, receiver, filter);
			// Always null in this stub, while Android returns the matching sticky broadcast if
			// there is one.
			return null;
		}

		public Java.Lang.Object GetSystemService(string name) =>
			name == PowerService ? new OS.PowerManager() : name == SensorService ? (Java.Lang.Object)Hardware.SensorManager.Default : null;
	}

	public class ContentResolver : Java.Lang.Object { }

	public class Intent : Java.Lang.Object
	{
		readonly Dictionary<string, string> _extras = new Dictionary<string, string>();

		public const string ActionScreenOff = "android.intent.action.SCREEN_OFF";

		public Intent() { }
		/// <summary>
		/// The context is ignored in this stub, while Android takes the component's package from
		/// it.
		/// </summary>
		public Intent(Context packageContext, Type type) { Component = type; }
		public Intent(string action) { Action = action; }
		public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }

		public string Action { get; set; }
		public Net.Uri Data { get; set; }
		public Type Component { get; }
		public ActivityFlags Flags { get; private set; }
		public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
		public Intent PutExtra(string name, string value) { _extras[name] = value; return this; }
		public string GetStringExtra(string name) => _extras.TryGetValue(name, out var v) ? v : null;
	}
}

namespace Android.Util
{
	public class AndroidRuntimeException : Exception { public AndroidRuntimeException(string message) : base(message) { } }
}

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags { NewTask = 0x10000000 }
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }
}

namespace Android.Content.Res
{
	public class Resources : Java.Lang.Object
	{
		// The system dimensions of a phone with a 2.625 density (24 dp status bar, 48 dp navigation bar).
		static readonly string[] Dimens = { "status_bar_height", "navigation_bar_height" };
		static readonly int[] Pixels = { 63, 126 };

		public int GetIdentifier(string name, string defType, string defPackage) =>
			defType == "dimen" && defPackage == "android" ? Array.IndexOf(Dimens, name) + 1 : 0;

		public int GetDimensionPixelSize(int id)
		{
			if (id < 1 || id > Pixels.Length)
				throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
			return Pixels[id - 1];
		}

		public class NotFoundException : Exception { public NotFoundException(string message) : base(message) { } }
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		public string Text { get; private set; }
		public static Uri Parse(string uriString) => new Uri { Text = uriString };
		public override string ToString() => Text;
	}
}

// Stand-in for Android's system settings (Mono.Android; no Android here): what the user granted, kept in the phone's
// data folder (PHONE_DATA), and the system screens that the app opens with an intent, answered by the user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionManageOverlayPermission = "android.settings.action.MANAGE_OVERLAY_PERMISSION";
		public const string ActionRequestIgnoreBatteryOptimizations = "android.settings.REQUEST_IGNORE_BATTERY_OPTIMIZATIONS";
		public const string ActionAccessibilitySettings = "android.settings.ACCESSIBILITY_SETTINGS";
		public const string ActionNotificationListenerSettings = "android.settings.ACTION_NOTIFICATION_LISTENER_SETTINGS";

		// The setting that each system screen grants, and what it lists: the app's package, or the app's service that
		// the system binds for an action, declared with the permission that the system asks of it.
		static readonly Dictionary<string, (string Key, string Service, string Permission)> Screens = new Dictionary<string, (string, string, string)>
		{
			[ActionManageOverlayPermission] = ("overlay_packages", null, null),
			[ActionRequestIgnoreBatteryOptimizations] = ("battery_optimization_whitelist", null, null),
			[ActionAccessibilitySettings] = (Secure.EnabledAccessibilityServices, "android.accessibilityservice.AccessibilityService", "android.permission.BIND_ACCESSIBILITY_SERVICE"),
			[ActionNotificationListenerSettings] = ("enabled_notification_listeners", "android.service.notification.NotificationListenerService", "android.permission.BIND_NOTIFICATION_LISTENER_SERVICE"),
		};

		/// <summary>The settings that enable a service of the app, with the action and permission that it is declared with.</summary>
		internal static IEnumerable<(string Key, string Service, string Permission)> BoundServices => Screens.Values.Where(s => s.Service != null);

		static Activity _opener;

		/// <summary>The system screen on top of the app, or null.</summary>
		public static Intent ScreenShown { get; private set; }

		public static string DataFolder
		{
			get
			{
				var folder = Environment.GetEnvironmentVariable("PHONE_DATA") ?? Path.Combine(Path.GetTempPath(), "phone");
				Directory.CreateDirectory(folder);
				return folder;
			}
		}

		static string SettingsFile => Path.Combine(DataFolder, "system_settings.txt");

		internal static string Get(string key) =>
			File.Exists(SettingsFile) ? File.ReadLines(SettingsFile).Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).LastOrDefault() : null;

		static void Put(string key, string value) => File.AppendAllLines(SettingsFile, new[] { key + "=" + value });

		internal static bool Contains(string key, string value) => (Get(key) ?? "").Split(':').Contains(value);

		internal static void Open(Intent intent, Activity opener)
		{
			if (!Screens.ContainsKey(intent.Action ?? ""))
				throw new ActivityNotFoundException("No Activity found to handle Intent { act=" + intent.Action + " }");
			ScreenShown = intent;
			_opener = opener;
		}

		/// <summary>What the system screen shown lists of the app: its package or its service's component, else null.</summary>
		public static string ScreenEntry
		{
			get
			{
				var (_, service, permission) = Screens[ScreenShown.Action];
				return service == null ? Application.Context.PackageName : SystemServer.Declared(service, permission).Select(SystemServer.ComponentName).FirstOrDefault();
			}
		}

		/// <summary>The user's answer on the system screen shown: allow adds the app's entry to the setting, deny takes it out;
		/// a service is connected or dropped as it is.</summary>
		public static void Answer(bool allow)
		{
			var key = Screens[ScreenShown.Action].Key;
			var entry = ScreenEntry;
			if (entry == null)
				return;
			var entries = (Get(key) ?? "").Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries).Where(e => e != entry).ToList();
			if (allow)
				entries.Add(entry);
			Put(key, string.Join(":", entries));
			SystemServer.ConnectServices();
		}

		/// <summary>Back on the system screen: it closes and the app that opened it comes to the front again.</summary>
		public static void Close()
		{
			ScreenShown = null;
			var opener = _opener;
			_opener = null;
			if (opener != null && !opener.IsFinishing)
				opener.PerformResume();
		}

		public static bool CanDrawOverlays(Context context) => Contains("overlay_packages", context.PackageName);

		public static class Secure
		{
			public const string EnabledAccessibilityServices = "enabled_accessibility_services";

			public static string GetString(ContentResolver resolver, string name) => Get(name);
		}
	}
}

namespace Android.Content
{
	public class ActivityNotFoundException : Exception { public ActivityNotFoundException(string message) : base(message) { } }
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, string> _values = new Dictionary<string, string>();

		public void PutString(string key, string value) => _values[key] = value;
		public string GetCharSequence(string key) => _values.TryGetValue(key, out var value) ? value : null;
	}

	public class PowerManager : Java.Lang.Object
	{
		public bool IsIgnoringBatteryOptimizations(string packageName) => Provider.Settings.Contains("battery_optimization_whitelist", packageName);
	}
}

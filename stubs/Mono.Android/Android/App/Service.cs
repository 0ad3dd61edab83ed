// Stand-in for Android's services and broadcasts (Mono.Android; no Android here): the services that the app declares,
// the receivers that it registers, and the system side that starts activities, connects services and sends broadcasts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.AccessibilityServices;
using Android.Content;
using Android.Provider;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute
	{
		public string Permission { get; set; }
	}

	/// <summary>The system side of the phone: the installed app, the activity on the screen, the connected services
	/// and the receivers that the app registered.</summary>
	public static class SystemServer
	{
		internal const string AccessibilityInterface = "android.accessibilityservice.AccessibilityService";
		internal const string BindAccessibilityService = "android.permission.BIND_ACCESSIBILITY_SERVICE";

		static readonly List<AccessibilityService> Connected = new List<AccessibilityService>();
		static readonly List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> Receivers = new List<(Context, BroadcastReceiver, IntentFilter)>();
		static Assembly _app;

		/// <summary>The activity on the screen.</summary>
		public static Activity Foreground { get; private set; }

		/// <summary>The phone starts with APP installed, and connects its accessibility service if it is enabled.</summary>
		public static void Boot(Assembly app)
		{
			_app = app;
			Foreground = null;
			Connected.Clear();
			Receivers.Clear();
			ConnectServices();
		}

		/// <summary>The app's services that the system binds for ACTION, declared with the PERMISSION that it needs.</summary>
		internal static IEnumerable<Type> Declared(string action, string permission) =>
			_app.GetTypes().Where(t => t.GetCustomAttribute<ServiceAttribute>()?.Permission == permission
				&& t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(action)));

		internal static string ComponentName(Type type) => Application.Context.PackageName + "/" + type.FullName;

		/// <summary>Creates the intent's activity and shows it in place of the one before.</summary>
		public static void Launch(Intent intent)
		{
			var activity = (Activity)Activator.CreateInstance(intent.Component);
			activity.Intent = intent;
			Foreground = activity;
			activity.PerformCreate(null);
		}

		/// <summary>Connects each enabled accessibility service of the app, and drops a disabled one with its receivers.</summary>
		internal static void ConnectServices()
		{
			foreach (var type in Declared(AccessibilityInterface, BindAccessibilityService))
			{
				var enabled = Settings.Contains(Settings.Secure.EnabledAccessibilityServices, ComponentName(type));
				var service = Connected.FirstOrDefault(s => s.GetType() == type);
				if (enabled && service == null)
				{
					Connected.Add(service = (AccessibilityService)Activator.CreateInstance(type));
					service.Connect();
				}
				else if (!enabled && service != null)
				{
					Connected.Remove(service);
					Receivers.RemoveAll(r => r.Context == service);
				}
			}
		}

		internal static void Register(Context context, BroadcastReceiver receiver, IntentFilter filter) => Receivers.Add((context, receiver, filter));

		/// <summary>Sends INTENT to each receiver registered for its action, and tells how many it reached.</summary>
		public static int Broadcast(Intent intent)
		{
			var reached = Receivers.Where(r => r.Filter.Action == intent.Action).ToList();
			reached.ForEach(r => r.Receiver.OnReceive(r.Context, intent));
			return reached.Count;
		}
	}
}

namespace Android.Content
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute(string[] actions) { Actions = actions; }
		public string[] Actions { get; }
	}

	public class IntentFilter : Java.Lang.Object
	{
		public IntentFilter(string action) { Action = action; }
		public string Action { get; }
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}
}

namespace Android.AccessibilityServices
{
	public abstract class AccessibilityService : Context
	{
		protected virtual void OnServiceConnected() { }
		public abstract void OnAccessibilityEvent(Views.Accessibility.AccessibilityEvent e);
		public abstract void OnInterrupt();

		internal void Connect() => OnServiceConnected();
	}
}

namespace Android.Views.Accessibility
{
	public class AccessibilityEvent : Java.Lang.Object { }
}

namespace Android.Service.Notification
{
	public abstract class NotificationListenerService : Content.Context { }
}
